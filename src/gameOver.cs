/*
 * Shows the last round's score and the best score, raising the stored "maxScore" when the new
 * score beats it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class gameOver : MonoBehaviour
{
    public TextMeshPro txt;
    private int gamePoints;
    private int maxScore;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reading and comparing on every frame only writes once per new record, because afterwards
        // the stored max equals gamePoints.
        gamePoints = PlayerPrefs.GetInt("points");
        maxScore = PlayerPrefs.GetInt("maxScore");

        if (gamePoints > maxScore)
        {
            maxScore = gamePoints;
            PlayerPrefs.SetInt("maxScore", maxScore);
        }
        
        txt.text = "SCORE: " + gamePoints.ToString() + "\r\n\r\nMAX SCORE: " + maxScore.ToString();
    }

    public void restartGame()
    {
        SceneManager.LoadScene("Game");
    }
}
