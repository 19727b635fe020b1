using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game and takes one command a line from standard input until it ends or the game quits:
/// walk left|right|up|down SECONDS, press left|right|up|down SECONDS, tap, click N, escape, wait SECONDS. After each
/// it prints the scene, the active texts and the active buttons, numbered. Quitting or the input's end writes PlayerPrefs.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.RegisterAll();
        Scenes.PlayIntro();
        Print();
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            Run(words);
            Print();
        }
        Application.Quit();
    }

    static void Run(string[] words)
    {
        float number = words.Length > 1 ? float.Parse(words.Last(), CultureInfo.InvariantCulture) : 0;
        switch (words[0])
        {
            case "walk":
                Walk(words[1], number);
                break;
            case "press":
                Press(words[1], number);
                break;
            case "tap":
                Tap();
                break;
            case "click":
                var buttons = Buttons();
                if (number >= 1 && number <= buttons.Length)
                    Click(buttons[(int)number - 1]);
                // Long enough for a scene load and its Init, and for a restart's ad and reload.
                EngineLoop.RunSeconds(0.25f);
                break;
            case "escape":
                EngineLoop.PressKey(KeyCode.Escape);
                EngineLoop.RunFrames(2);
                break;
            case "wait":
                EngineLoop.RunSeconds(number);
                break;
            default:
                Console.WriteLine("commands: walk|press left|right|up|down SECONDS, tap, click N, escape, wait SECONDS");
                break;
        }
    }

    /// <summary>Holds the direction's key (left, right, up or down) for that long.</summary>
    public static void Walk(string direction, float seconds)
    {
        string axis = IsHorizontal(direction) ? "Horizontal" : "Vertical";
        EngineLoop.SetAxis(axis, direction == "left" || direction == "down" ? -1 : 1);
        EngineLoop.RunSeconds(seconds);
        EngineLoop.SetAxis(axis, 0);
        EngineLoop.RunFrame();
    }

    /// <summary>Touches the direction's on-screen arrow for that long as a phone does, then releases the stick.</summary>
    public static void Press(string direction, float seconds)
    {
        var arrow = Buttons().FirstOrDefault(b => b.name.ToLowerInvariant() == direction);
        if (arrow == null)
            return;
        var player = UnityEngine.Object.FindObjectOfType<CharactersController>();
        player.mobile = true;
        Click(arrow);
        EngineLoop.RunSeconds(seconds);
        if (IsHorizontal(direction))
            GameManager.instance.MoveCharacterByX(0);
        else
            GameManager.instance.MoveCharacterByY(0);
        EngineLoop.RunFrame();
        player.mobile = false;
    }

    static bool IsHorizontal(string direction)
    {
        return direction == "left" || direction == "right";
    }

    /// <summary>Invokes a button's OnClick list; an exception in a listener is logged and the game goes on.</summary>
    static void Click(Button button)
    {
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception exception)
        {
            Debug.LogError(exception);
        }
    }

    /// <summary>A touch at the speech bubble's screen point, or at the screen's centre when there is none.</summary>
    public static void Tap()
    {
        var bubble = GameObject.FindGameObjectWithTag("Message");
        EngineLoop.Touch(bubble ? (Vector2)Camera.main.WorldToScreenPoint(bubble.transform.position) : new Vector2(Screen.width / 2f, Screen.height / 2f));
        EngineLoop.RunFrames(2);
    }

    public static Button[] Buttons()
    {
        return UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.enabled).ToArray();
    }

    static void Print()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != string.Empty && t.GetComponentInParent<Button>() == null))
            Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
        var buttons = Buttons();
        for (int i = 0; i < buttons.Length; i++)
        {
            var label = buttons[i].GetComponentInChildren<Text>();
            Console.WriteLine($"  [{i + 1}] {(label != null && label.text != string.Empty ? label.text : buttons[i].name)}");
        }
    }
}
