using System;
using System.IO;
using System.Linq;
using InstLife;
using UIWidgets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started through the example's scene, with a seed and a PlayerPrefs folder of its own;
/// Run types commands and returns what the program printed.
/// </summary>
public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly GameConsole game = new GameConsole();

    public string Started { get; }

    public Play(int seed = 1, string prefs = null)
    {
        Engine.Reset();
        Application.persistentDataPath = prefs ?? Directory.CreateTempSubdirectory("prefs").FullName;
        UnityEngine.Random.InitState(seed);
        Console.SetOut(output);
        game.Start();
        Started = Take();
        Answer();
    }

    public You Player
    {
        get { return GameObject.Find("Player").GetComponent<You>(); }
    }

    /// <summary>Presses the age button until the player is the given age (or has died), answering each dialog.</summary>
    public string AgeTo(int age, bool hurried = false)
    {
        string printed = "";
        while (Player.alive && Player.age < age)
        {
            int before = Player.age;
            printed += Run("AgeHandler.Age") + Answer(hurried);
            Assert.True(Player.age > before || !Player.alive, printed);
        }
        return printed;
    }

    /// <summary>
    /// Answers the open dialogs until none is open: with their last button, as a cautious player, or
    /// when hurried with their first.
    /// </summary>
    public string Answer(bool hurried = false)
    {
        string printed = "";
        for (int i = 0; i < 20 && Dialog.Newest != null; i++)
        {
            printed += Run("press " + (hurried ? Dialog.Newest.actions.First() : Dialog.Newest.actions.Last()).Key);
        }
        return printed;
    }

    public static T Get<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Last();
    }

    public string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            game.Execute(command);
        }
        return Take();
    }

    string Take()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Exception[] errors = Engine.Errors.ToArray();
        Engine.Reset();
        Assert.Empty(errors);
    }
}
