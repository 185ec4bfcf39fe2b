using UnityEngine;
using UnityEngine.SceneManagement;

public class sceneManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Button handlers; each loads a scene by its build-settings name.
    /// </summary>
    public void startGameScene()
    {
        SceneManager.LoadScene("Game");
    }

    public void showInstructions()
    {
        SceneManager.LoadScene("Instructions");
    }
}
