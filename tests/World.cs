/*
 * Resets shared game state, loads the menu or a game location, then finds, clicks and reads UI by
 * label or object name; Location builds on Menu, which builds on Start, and loads and clicks run
 * frames before returning.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Starts the game as the example does, on a fresh stand-in world, and reads what it shows.</summary>
public static class World
{
    public static void Start(string culture = "en-US")
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        EngineLoop.Reset();
        // Both singletons are cleared so no instance from an earlier test carries into the next
        // scene load.
        GameControllers.instance = null;
        GameManager.instance = null;
        Scenes.RegisterAll();
    }

    public static void Menu(string culture = "en-US")
    {
        Start(culture);
        SceneManager.LoadScene("MainMenuScene");
        EngineLoop.RunFrames(5);
    }

    public static void Location(string name, string subName = "")
    {
        Menu();
        GameControllers.instance.LoadGameScene(name, subName);
        EngineLoop.RunFrames(5);
    }

    public static GameControllers Game => GameControllers.instance;

    public static Button Button(string label)
    {
        // Matches the text of a child Text or the button's own name; First throws when nothing
        // matches, and the earliest match wins among duplicates.
        return Program.Buttons().First(b => b.GetComponentInChildren<Text>()?.text == label || b.name == label);
    }

    public static void Click(string label)
    {
        Button(label).onClick.Invoke();
        EngineLoop.RunFrames(2);
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }
}
