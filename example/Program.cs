using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine host's part. It loads Level1, reads input lines from the terminal,
/// runs frames and prints a line of what the screen would show after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// The length of one frame, in seconds.
    /// </summary>
    public const float Frame = 0.02f;

    static readonly string[] Buttons =
    {
        "LeftButtonTop1", "LeftButtonTop2", "LeftButtonBottom1", "LeftButtonBottom2", "LeftButtonBottom3",
        "RightButtonTop1", "RightButtonTop2", "RightButtonBottom1", "RightButtonBottom2", "RightButtonBottom3",
        "LeftMenuButton", "RightMenuButton"
    };

    static GameController shown;

    static void Main()
    {
        Level1.Load();
        Show();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float value = 0f;
            bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            bool running = true;

            if (words.Length == 1 && Buttons.Contains(words[0]))
            {
                Input.PressButton(words[0]);
                running = Run(Frame);
            }
            else if (number && (words[0] == "VerticalWS" || words[0] == "VerticalUPDOWN"))
            {
                Input.SetAxis(words[0], value);
            }
            else if (number && words[0] == "wait")
            {
                running = Run(value);
            }
            else
            {
                Console.WriteLine("unknown input");
                continue;
            }

            if (!running)
            {
                Console.WriteLine("The game has quit.");
                return;
            }
            Show();
        }
    }

    /// <summary>
    /// Runs frames for the given seconds. Returns false once the game has quit.
    /// </summary>
    public static bool Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
        {
            if (!Engine.Step(Frame)) return false;
        }
        return true;
    }

    /// <summary>
    /// The obstacles on screen, both halves.
    /// </summary>
    public static GameObject[] Obstacles()
    {
        return new[] { "Dirt", "Stone", "Flower", "Slime" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();
    }

    /// <summary>
    /// Prints the status line. A scene just loaded shows after its first frame, as on screen.
    /// </summary>
    static void Show()
    {
        GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
        if (game != shown) Run(Frame);
        shown = game;
        Console.WriteLine(Status(game));
    }

    static string Status(GameController game)
    {
        Player1Controller player1 = game.Player1.GetComponent<Player1Controller>();
        Player2Controller player2 = game.Player2.GetComponent<Player2Controller>();
        string[] texts = { game.scoreText.text, game.scoreText1.text, game.blocksBrokenTextP1.text, game.blocksBrokenTextP11.text, game.blocksBrokenTextP2.text, game.blocksBrokenTextP21.text };
        string obstacles = string.Join(" ", Obstacles().Select(o => FormattableString.Invariant($"{o.tag}({o.transform.position.x:0.00}, {o.transform.position.y:0.00})")));

        return FormattableString.Invariant($"t={Time.time:0.00} | P1 lane {player1.gridSpace}, hearts {Hearts(game.P1Hearts)}, holds {Held(player1.attack)}{(game.P1Lost ? ", LOST" : "")}")
            + $" | P2 lane {player2.gridSpace}, hearts {Hearts(game.P2Hearts)}, holds {Held(player2.attack)}{(game.P2Lost ? ", LOST" : "")}"
            + $" | slots {Icon(game.tools1)} {Icon(game.tools2)} {Icon(game.tools3)} {Icon(game.tools4)}"
            + $" | {string.Join(", ", texts)} | {obstacles}";
    }

    static int Hearts(GameObject[] hearts)
    {
        return hearts.Count(heart => heart.activeSelf);
    }

    static string Held(GameObject attack)
    {
        return attack == null ? "-" : attack.tag;
    }

    static string Icon(GameObject[] icons)
    {
        return icons.FirstOrDefault(icon => icon.activeSelf)?.name ?? "-";
    }
}
