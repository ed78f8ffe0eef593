// Shared start of the tests: a new save folder, the example's scenes, and a player's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly string save = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Host.Reset();
        Host.Output = TextWriter.Null;
        Directory.CreateDirectory(save);
        Application.persistentDataPath = save;
        Application.systemLanguage = SystemLanguage.English;
        BackButtonController.Init();
        Scenes.RegisterAll();
    }

    public void Dispose()
    {
        Directory.Delete(save, true);
        Assert.DoesNotContain(Host.Printed, line => line.StartsWith("exception:"));
    }

    // Loads a scene as the game does, through the title so that the saved data is loaded first.
    protected void Load(string scene)
    {
        SceneManager.LoadScene("TitleScene");
        Host.Step();
        SceneManager.LoadScene(scene);
        Host.Step();
    }

    // Enters a stage and plays through its start effect and story, up to the Play state.
    protected void EnterStage(string scene)
    {
        Load(scene);
        Host.Wait(1f);
        for (int i = 0; i < 50 && !GameController.instance.IsGameState(GameState.Play); i++)
        {
            Do("tap StoryBox");
            Host.Wait(0.1f);
        }
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Run(line);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    // The sprite an object shows: its UI image's or its renderer's when enabled, else null.
    protected static string Sprite(string name)
    {
        UnityEngine.UI.Image image = Obj(name).GetComponent<UnityEngine.UI.Image>();
        if (image != null)
            return image.enabled && image.sprite != null ? image.sprite.name : null;
        SpriteRenderer renderer = Obj(name).GetComponent<SpriteRenderer>();
        return renderer.enabled ? renderer.sprite.name : null;
    }

    protected static GameObject Obj(string name)
    {
        return Host.Find(name);
    }

    protected static string Text(string name)
    {
        return Obj(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static bool Shown(string name)
    {
        return Host.Objects.Any(o => o.name == name && o.activeInHierarchy);
    }

    protected static bool Printed(string line)
    {
        return Host.Printed.Contains(line);
    }
}
