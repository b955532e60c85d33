/*
 * The start: does the engine's part on the stand-ins in stubs/. It registers the two scenes, loads
 * StartScene and plays it from commands read on standard input, printing the screen as text after
 * each one. At "quit" or the end of input it sends OnApplicationQuit, as Unity does on exit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const string Help = "commands: click X Y (screen pixels, 600 x 1000, 0 0 bottom left) | key S|P | press pause|resume|hsclear | run SECONDS | quit";

    /// <summary>The buttons that Unity's UI would click, by command, with the object that must show.</summary>
    static readonly Dictionary<string, (string shown, Action<ButtonManager> click)> buttons = new Dictionary<string, (string, Action<ButtonManager>)>
    {
        ["pause"] = ("PauseButton", b => b.PauseButton_Click()),
        ["resume"] = ("ReStartButton", b => b.ReStartButton_Click()),
        ["hsclear"] = ("HSClearButton", b => b.HSClearButton_Click()),
    };

    public static void Main()
    {
        Console.WriteLine(Help);
        Start();
        Console.WriteLine(Display());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0) Console.WriteLine(Execute(line));
        }
        EngineLoop.Quit();
    }

    /// <summary>Registers the scenes and loads StartScene: one frame builds it, the next runs its Start.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("StartScene");
        EngineLoop.Step();
        EngineLoop.Step();
    }

    /// <summary>Runs one command and returns the screen. Input is taken by the next frame, and one more frame runs the Start of what it made.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "click":
                    Input.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "key":
                    Input.Press(Enum.Parse<KeyCode>(words[1], true));
                    break;
                case "press":
                    if (!buttons.TryGetValue(words[1], out var button) || !GameObject.Find(button.shown))
                        return "no such button on the screen";
                    button.click(GameObject.Find("ButtonManager").GetComponent<ButtonManager>());
                    break;
                case "run":
                    EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return Display();
                default:
                    return Help;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return Help;
        }
        EngineLoop.Step();
        EngineLoop.Step();
        return Display();
    }

    /// <summary>The screen as text: scene, background, blocks and balls, the labels that show, the buttons and the sounds played.</summary>
    public static string Display()
    {
        var lines = new List<string>
        {
            $"[{SceneManager.GetActiveScene().name}] background #{ColorUtility.ToHtmlStringRGB(Camera.main.backgroundColor)}"
                + $", blocks {GameObject.FindGameObjectsWithTag("Block").Length}, balls {GameObject.FindGameObjectsWithTag("Ball").Length}"
                + (Time.timeScale == 0 ? ", time stopped" : string.Empty)
        };
        foreach (TMP_Text label in UnityEngine.Object.FindObjectsOfType<TMP_Text>().Where(l => l.text.Length > 0))
        {
            string color = ColorUtility.ToHtmlStringRGB(label.color);
            lines.Add($"  {label.gameObject.name}: {label.text.Replace("\n", "\\n")}" + (color == "FFFFFF" ? string.Empty : $"  (#{color})"));
        }
        lines.Add("  buttons: " + string.Join(" ", buttons.Where(b => GameObject.Find(b.Value.shown)).Select(b => b.Key)));
        if (AudioSource.played.Count > 0) lines.Add("  sounds: " + string.Join(" ", AudioSource.played));
        AudioSource.played.Clear();
        return string.Join(Environment.NewLine, lines);
    }
}
