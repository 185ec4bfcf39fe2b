/*
 * Drives the game's scenes frame by frame through SceneManager.Frame, with no console or clock,
 * and checks the labels, objects and stored best score that result. Run sets the axis before each
 * frame because Frame clears input after one. Load rebuilds the builders and runs one frame, so
 * the scene's Awake and Start have happened. Click calls a button's action directly and runs one
 * frame so the scene change it asks for takes effect. Every test begins by loading a scene, which
 * clears the objects and pending calls that earlier tests left in the static engine.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the tests share the engine, so they run in turn.
public class GameTests
{
    static void Run(int frames, float axis = 0)
    {
        for (int i = 0; i < frames; i++)
        {
            Input.horizontal = axis;
            SceneManager.Frame();
        }
    }

    static void Load(string scene)
    {
        Program.Build();
        SceneManager.LoadScene(scene);
        Run(1);
    }

    static void Click(char key)
    {
        Program.buttons[key]();
        Run(1);
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshPro>().text;

    static GameObject[] All(string name) => SceneManager.objects.Where(o => o.name == name).ToArray();

    /// <summary>
    /// Trial division from 2 to n - 1: for 9, Range(2, 7) gives 2 to 8, and 9 % 3 is 0, so it
    /// returns false; n below 2 throws, so it is given only ball numbers.
    /// </summary>
    static bool IsPrime(int n) => Enumerable.Range(2, n - 2).All(d => n % d != 0);

    [Fact]
    public void StartLeadsToTheRoundWhoseTimeTicksAfterTheCountdown()
    {
        Load("Menu");
        Click('S');
        // This is 240 frames after the click's frame: the countdown shows 2, 1 and 0 a second
        // apart, and the fourth second takes TIME from 100 to 99.
        Run(4 * 60);
        Assert.Equal(("Game", "TIME: 99"), (SceneManager.current, Text("TIME")));
    }

    [Fact]
    public void PagesLeadToEachOtherAndTheMenuResetsTheBestScore()
    {
        PlayerPrefs.SetInt("maxScore", 7);
        Load("Menu");
        Assert.Equal(0, PlayerPrefs.GetInt("maxScore"));
        Click('I');
        Assert.Equal("Instructions", SceneManager.current);
        Click('M');
        Assert.Equal("Menu", SceneManager.current);
    }

    [Fact]
    public void RoundStartsWithTheCountdownThenTimeTicks()
    {
        Load("Game");
        Assert.Equal(("SCORE: 0", "TIME: 100", "5"), (Text("SCORE"), Text("TIME"), Text("gameManager")));
        foreach (var (countdown, time) in new[] { ("2", 100), ("1", 100), ("0", 100), ("", 99), ("", 98) })
        {
            Run(60);
            Assert.Equal((countdown, "TIME: " + time), (Text("countdown"), Text("TIME")));
        }
    }

    [Fact]
    public void BallsFallFromTheTopCarryingOddNumbersTaggedByPrimality()
    {
        Load("Game");
        // The first ball appears on frame 240 after loading; 120 frames later, one spawnInterval
        // of 2 s, a second ball exists and the first has fallen to 4.6.
        Run(4 * 60 - 1);
        Assert.Empty(All("ball"));
        Run(1);
        var first = All("ball").Single();
        var start = first.transform.position;
        Run(2 * 60);
        Assert.True(start.y == 7 && Math.Abs(start.x) <= 7.7f && All("ball").Length == 2);
        Assert.Equal(4.6f, first.transform.position.y, 0.001f);
        // Balls not yet tagged are skipped; the first ball, falling 0.02 a frame from 7, has to
        // drop below -6 and leave the scene within these 3600 frames.
        for (int i = 0; i < 60 * 60; i++, Run(1))
        {
            foreach (var ball in All("ball").Where(b => b.tag != null))
            {
                int number = int.Parse(ball.GetComponent<TextMeshPro>().text);
                Assert.True(number % 2 == 1 && number >= 3 && number <= 97 && ball.transform.position.y >= -6);
                Assert.Equal(IsPrime(number) ? "prime" : "notPrime", ball.tag);
            }
        }
        Assert.DoesNotContain(first, SceneManager.objects);
    }

    [Fact]
    public void CannonMovesWithTheAxisAndStopsAtItsLimits()
    {
        Load("Game");
        var cannon = GameObject.Find("cannon").transform;
        // One frame at axis 1 moves the cannon 0.15; 120 more frames would pass 7.7 but stop
        // there, and 120 frames at -1 cover the 15.4 down to -7.7.
        foreach (var (axis, frames, x) in new[] { (1, 1, 0.15f), (1, 120, 7.7f), (-1, 120, -7.7f) })
        {
            Run(frames, axis);
            Assert.Equal((x, -4f), (cannon.position.x, cannon.position.y));
        }
    }

    [Fact]
    public void SpaceFiresAShotFromTheCannonThatRisesAndVanishes()
    {
        Load("Game");
        Run(10, 1);
        // This is set once because Frame clears it after one frame; the shot starts at the
        // cannon's x, 1.5 after ten frames, and at shotY.
        Input.space = true;
        Run(1);
        var shot = All("shot").Single().transform;
        Assert.Equal((GameObject.Find("cannon").transform.position.x, -3.5f), (shot.position.x, shot.position.y));
        Run(85);
        Assert.Single(All("shot"));
        Run(1);
        Assert.Empty(All("shot"));
    }

    [Fact]
    public void ShotScoresAPrimeAndCostsAnyOtherOnceABall()
    {
        // Whole rounds with fresh random balls repeat until seen has bit 1, from a prime hit, and
        // bit 2, from a non-prime hit.
        for (int seen = 0; seen != 3;)
        {
            Input.space = seen > 0;
            Load("Game");
            var ball = MonoBehaviour.Instantiate(GameObject.Find("GameController").GetComponent<gameController>().ball, new Vector3(0, 0, 0), Quaternion.identity);
            Run(1);
            bool prime = IsPrime(int.Parse(ball.GetComponent<TextMeshPro>().text));
            for (int shot = 0; shot < 2; shot++)
            {
                // The first round fires in the first of the 40 frames, and later rounds fire in
                // Load's frame. The second shot meets a ball already hit, so score, colour and
                // sounds stay the same and that shot is still there.
                Input.space = shot > 0 || seen == 0;
                Run(40);
                var colour = ball.GetComponent<SpriteRenderer>().color;
                Assert.Equal((prime ? "SCORE: 1" : "SCORE: -1", prime ? 128 / 255f : 0, prime ? 0 : 1), (Text("SCORE"), colour.g, colour.r));
                Assert.Equal(new[] { !prime, prime }, ball.components.OfType<AudioSource>().Select(s => s.played));
                Assert.Equal(shot, All("shot").Length);
            }
            seen |= prime ? 1 : 2;
        }
    }

    [Fact]
    public void RoundEndsOnTheHundredthSecondAndGameOverKeepsTheBestScore()
    {
        Load("Menu");
        Click('S');
        foreach (var (points, max) in new[] { (2, 2), (1, 2) })
        {
            Assert.Equal("SCORE: 0", Text("SCORE"));
            for (int i = 0; i < points; i++) GameObject.Find("GameController").GetComponent<gameController>().getPoints();
            // From the click, TIME 99 comes at frame 240 and TIME 0 at 240 + 99 × 60 = 6180, which
            // is 103 × 60; the next frame shows gameOver. The first round scores 2 with a best of
            // 2; the second scores 1 and the best stays 2.
            Run(103 * 60);
            Assert.Equal(("Game", "TIME: 0"), (SceneManager.current, Text("TIME")));
            Run(1);
            Assert.Equal($"gameOver SCORE: {points}\r\n\r\nMAX SCORE: {max}", SceneManager.current + " " + Text("gameOver"));
            Click('R');
        }
    }
}
