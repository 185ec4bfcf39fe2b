/*
 * Runs one timed round of the shooting game. A countdown text ticks every second from the first
 * second, and at four seconds balls start spawning on a coroutine and a 100-second timer begins,
 * which loads the "gameOver" scene when it reaches zero. Pressing Space spawns a shot at the
 * cannon's x position. Shots report hits through getPoints or losePoints, which also store the
 * score under "points" for the game-over screen.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class gameController : MonoBehaviour
{
    public GameObject ball;
    public GameObject shot;
    public float shotY; 
    public TextMeshPro txt; 
    public TextMeshPro txt2;
    public TextMeshPro txtCountdown;
    private int points;
    private int timeSec;
    private int countdownSec;
    public float spawnInterval;

    private void Awake()
    {
        PlayerPrefs.DeleteKey("points");
    }

    // Start is called before the first frame update
    void Start()
    {
        points = 0;
        timeSec = 100;
        countdownSec = 3;
        txt.text = "SCORE: " + points.ToString();
        txt2.text = "TIME: " + timeSec;

        // countdownSec goes 3→2→1→0 at seconds 1–3, then -1 at second 4, which clears the text
        // just as spawning and the timer start.
        InvokeRepeating("Countdown", 1f, 1f);

        Invoke("startSpawningBalls", 4f);
        InvokeRepeating("timeCounter", 4f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)) shoot();
    }

    private void startSpawningBalls()
    {
        StartCoroutine(spawnBalls());
    }

    IEnumerator spawnBalls()
    {
        while (true)
        {
            Vector3 spawnV3 = new Vector3(Random.Range(-7.7f, 7.7f), 7f, 0); //-7.7 a 7.7
            Instantiate(ball, spawnV3, Quaternion.identity);
            // spawnInterval is read again on every pass, so the decreases made in timeCounter
            // shorten later gaps.
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    private void shoot()
    {
        // Uses the cannon's clamped xPos, looked up by object name on every shot.
        float pencilPos = GameObject.Find("cannon").GetComponent<pencil>().xPos;
        Vector3 shotV3 = new Vector3(pencilPos, shotY, 0);
        Instantiate(shot, shotV3, Quaternion.identity);
    }

    public void getPoints()
    {
        points++;
        txt.text = "SCORE: " + points.ToString();
        PlayerPrefs.SetInt("points", points);
    }

    public void losePoints()
    {
        points--;
        txt.text = "SCORE: " + points.ToString();
        PlayerPrefs.SetInt("points", points);
    }

    private void timeCounter()
    {
        timeSec--;
        txt2.text = "TIME: " + timeSec;
        // Over the 100 ticks the interval shrinks by 1.5 in total.
        spawnInterval -= 0.015f;

        if (timeSec == 0)
            SceneManager.LoadScene("gameOver");
    }

    private void Countdown()
    {
        countdownSec--;
        if (countdownSec >= 0)
            txtCountdown.text = countdownSec.ToString();
        else
            txtCountdown.text = "";
    }
}
