using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does: its scenes, the stand-in's frames, taps and button calls.
/// </summary>
static class Play
{
    public static void Load(string scene)
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Advertisement.ReadyAnswer = true;
        Advertisement.ShowAnswer = ShowResult.Finished;
        UnityEngine.Random.InitState(0);
        Open(scene);
    }

    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Wait(0.1f);
    }

    public static void Do(string command)
    {
        Program.Run(command.Split(' '));
    }

    public static void Wait(float seconds)
    {
        Engine.Run(seconds, 0.02f);
    }

    public static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static Planet Planet(string name)
    {
        return Object.FindObjectsOfType<Planet>().First(p => p.name == name);
    }

    public static PlayerLevel Level(Globals.Player player)
    {
        return Object.FindObjectsOfType<PlayerLevel>().First(l => Owner(l) == player);
    }

    public static Globals.Player Owner(Component c)
    {
        return c.GetComponent<MyGameObject>().Player;
    }

    public static GameController.GameState State
    {
        get { return Find<GameController>().CurrentGameState; }
    }

    // Waits for the panel, taps through every message and lets the panel slide out.
    public static void PassBriefing()
    {
        Wait(1.2f);
        TextCanvasController text = Find<TextCanvasController>();
        while (text.TextAndIcons.Count > 0)
            Do("click TextCanvasController.ShowNextMessage true");
        Do("click TextCanvasController.ShowNextMessage true");
        Wait(1.2f);
    }

    // A level from its first preparation on, the briefing read.
    public static void StartPlaying(string scene = "Level_1")
    {
        Load(scene);
        PassBriefing();
    }

    public static void Attack(string planet, string target)
    {
        Do("tap " + planet);
        Do("click UIController.AttackContextMenu");
        Do("tap " + target);
    }

    // Runs the action and lets the units fly, land and the turn end.
    public static void Turn(float seconds = 10f)
    {
        Do("click UIController.RunActionMenu");
        Wait(seconds);
    }
}
