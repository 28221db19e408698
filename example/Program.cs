/*
 * Runs the game from the console. Main registers the scenes, loads the menu and prints it, then
 * hands each input line to Run until the engine's quit flag is set or input ends. Run turns a
 * command into engine frames, held keys or a mouse position, then prints the screen. Print writes
 * a header only when the scene differs from shownScene, then every active Text and GUI label.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the part of Unity's player: loads "Menu", runs frames on the commands read from standard input
/// and prints what the screen shows.
/// </summary>
public static class Program
{
    static string shownScene;

    public static void Main()
    {
        // Must come before Load, which looks the scene name up in Engine.scenes.
        Scenes.Register();
        Engine.Load("Menu");
        Print();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    const string Usage = "Commands: NewGame, Exit (on the menu), key K... [S] (K: Q, E, Z, X, C), mouse X Y, wait S";

    /// <summary>Runs one typed command, then prints what the screen shows.</summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        MenuManager menu = Object.FindObjectOfType<MenuManager>();
        switch (words.FirstOrDefault())
        {
            case "NewGame" when menu != null:
                menu.NewGame();
                Engine.Frame();
                break;
            case "Exit" when menu != null:
                menu.Exit();
                Engine.Frame();
                break;
            case "key" when words.Length > 1:
                // The last word counts as a duration only if it parses as a number: "key Q E 2"
                // holds Q and E for 120 frames, while "key Q" holds Q for one frame.
                bool timed = float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
                KeyCode[] keys = words.Skip(1).Take(words.Length - (timed ? 2 : 1)).Select(Enum.Parse<KeyCode>).ToArray();
                Engine.Run(timed ? Frames(seconds) : 1, keys);
                break;
            case "mouse" when words.Length == 3:
                Engine.mouse = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "wait" when words.Length == 2:
                Engine.Run(Frames(Number(words[1])));
                break;
            default:
                Console.WriteLine(Usage);
                return;
        }
        Print();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// At 1/60 s a frame, 0.5 s gives 30 frames.
    /// </summary>
    static int Frames(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

    static void Print()
    {
        if (Engine.scene != shownScene)
            Console.WriteLine("== " + (shownScene = Engine.scene));
        foreach (Text text in Object.FindObjectsOfType<Text>())
            Console.WriteLine(text.text);
        foreach (string label in GUI.labels)
            Console.WriteLine(label);
    }
}
