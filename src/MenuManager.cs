using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Every visit to the menu resets the best score, so it only survives across rounds played
        // without returning here.
        PlayerPrefs.SetInt("maxScore", 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Button handlers loading scenes by name; names must match the build settings.
    /// </summary>
    public void startGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void showInstructions()
    {
        SceneManager.LoadScene("Instructions");
    }
}
