using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Instructions : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void showMenu()
    {
        // Called from a button to return to the menu scene.
        SceneManager.LoadScene("Menu");
    }
}
