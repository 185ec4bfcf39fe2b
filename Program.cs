// The start: the part of the Unity player and of the scene files, which are not written. It builds the scenes from
// the scripts in src/, runs frames, takes keys and prints what would be drawn.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    // The current scene's buttons by their keys.
    public static Dictionary<char, Action> buttons = new();

    /// <summary>
    /// Each object made here goes into SceneManager.objects, so the frame loop sends it Awake,
    /// Start and Update, and GameObject.Find reaches it.
    /// </summary>
    static GameObject Make(string name)
    {
        var o = new GameObject(name);
        SceneManager.objects.Add(o);
        return o;
    }

    static TextMeshPro Label(string name, string text)
    {
        var label = Make(name).AddComponent<TextMeshPro>();
        label.text = text;
        return label;
    }

    static void Button(char key, string name, Action click)
    {
        Label(name, name);
        buttons[key] = click;
    }

    /// <summary>
    /// The builder runs inside SceneManager.Frame on the frame after LoadScene. Clearing the
    /// buttons first stops a key of the old scene from calling into objects that are gone.
    /// </summary>
    static void Scene(string name, Action build) => SceneManager.builders[name] = () =>
    {
        buttons.Clear();
        build();
    };

    public static void Build()
    {
        Scene("Menu", () =>
        {
            var menu = Make("MenuManager").AddComponent<MenuManager>();
            Button('S', "Start", menu.startGame);
            Button('I', "Instructions", menu.showInstructions);
        });
        Scene("Instructions", () =>
        {
            Label("howTo", "Arrows move the cannon, Space fires: a prime scores 1, others cost 1");
            Button('M', "Menu", Make("Instructions").AddComponent<Instructions>().showMenu);
        });
        Scene("Game", () =>
        {
            var cannon = Make("cannon").AddComponent<pencil>();
            (cannon.speed, cannon.xLimit, cannon.yPos) = (0.15f, 7.7f, -4);
            var game = Make("GameController").AddComponent<gameController>();
            (game.shotY, game.spawnInterval) = (-3.5f, 2);
            game.txt = Label("SCORE", "");
            game.txt2 = Label("TIME", "");
            game.txtCountdown = Label("countdown", "3");
            var managerLabel = Label("gameManager", "");
            managerLabel.gameObject.AddComponent<gameManager>().txt = managerLabel;

            // The ball and shot made with new GameObject stay out of SceneManager.objects, so they
            // get no frames or collisions. They serve only as originals that Instantiate copies,
            // cross references between their components included.
            game.ball = new GameObject("ball");
            game.ball.AddComponent<SpriteRenderer>();
            // The tests expect the first AudioSource to play on a non-prime hit and the second on
            // a prime hit, so swapping these two lines swaps the sounds.
            game.ball.AddComponent<AudioSource>(); // fail
            game.ball.AddComponent<AudioSource>(); // correct
            game.ball.AddComponent<CircleCollider2D>().radius = 0.5f;
            var falling = game.ball.AddComponent<ball>();
            (falling.speed, falling.yLimit, falling.txt) = (-0.02f, -6, game.ball.AddComponent<TextMeshPro>());
            game.shot = new GameObject("shot");
            game.shot.AddComponent<CircleCollider2D>().radius = 0.2f;
            game.shot.AddComponent<shot>();
        });
        Scene("gameOver", () =>
        {
            var over = Label("gameOver", "").gameObject.AddComponent<gameOver>();
            over.txt = over.GetComponent<TextMeshPro>();
            Button('R', "Restart", over.restartGame);
        });
    }

    // What would be drawn: the scene, then each object, its position, its label and the colour of a ball hit.
    static string Show() => SceneManager.current + string.Concat(SceneManager.objects.Select(o =>
        $" | {o.name} ({o.transform.position.x:0.0}, {o.transform.position.y:0.0}) {o.GetComponent<TextMeshPro>()?.text?.Replace("\r\n", " ")}"
        + (o.tag == "taken" ? (o.GetComponent<SpriteRenderer>().color.r == 1 ? " red" : " green") : "")));

    public static void Main()
    {
        Build();
        SceneManager.LoadScene("Menu");
        var clock = Stopwatch.StartNew();
        string shown = null;
        // Frame n ends no earlier than n × 1000 / 60 ms after start, so frame 60 waits until 1000
        // ms. A late frame skips its sleep, which keeps game time in step with the clock.
        for (long frame = 1; ; frame++)
        {
            while (Console.KeyAvailable)
            {
                // Keys only set Input for the coming Frame, which clears it afterwards, so the
                // cannon moves one frame per arrow key event. ConsoleKey letter values equal the
                // capital's character code, with ConsoleKey.S being 83, 'S', and that is how
                // letter keys find their buttons.
                var key = Console.ReadKey(true).Key;
                if (key == ConsoleKey.Escape) return;
                if (key == ConsoleKey.LeftArrow) Input.horizontal = -1;
                if (key == ConsoleKey.RightArrow) Input.horizontal = 1;
                Input.space |= key == ConsoleKey.Spacebar;
                buttons.GetValueOrDefault((char)key)?.Invoke();
            }
            SceneManager.Frame();
            // The view is rebuilt on every 15th frame, four times a second, and printed only when
            // it differs from the last one printed.
            string view = frame % 15 == 0 ? Show() : shown;
            if (view != shown) Console.WriteLine(shown = view);
            while (clock.ElapsedMilliseconds < frame * 1000 / 60) Thread.Sleep(1);
        }
    }
}
