// The engine's part: builds the scenes in code, runs the frame loop and passes typed commands to
// the game. Usage: dotnet run --project example [-- --save DIR] [--lang NAME] < commands
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Sets the paths and language from the arguments, shows the first scene, then feeds standard
    /// input to Commands line by line.
    /// </summary>
    public static void Main(string[] args)
    {
        string save = "save";
        SystemLanguage language = SystemLanguage.English;
        // Options come in name-value pairs; a last option with no value is not read, since i + 1 <
        // args.Length ends the loop.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--save")
                save = args[i + 1];
            else if (args[i] == "--lang")
                language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1], true);
            else
                throw new ArgumentException("unknown option " + args[i]);
        }
        // Creating an existing directory does nothing, so a kept save folder is reused; the game
        // then sees its full path.
        Directory.CreateDirectory(save);
        Application.persistentDataPath = Path.GetFullPath(save);
        Application.systemLanguage = language;

        // Registration comes before the first load by name; Step then runs the first frame before
        // any command is read.
        Scenes.RegisterAll();
        SceneManager.LoadScene("GDPRScene");
        Host.Step();

        string line;
        // HasQuit is checked before reading, so no line is consumed after the game quits; end of
        // input also ends the loop.
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}

public static class Commands
{
    // Runs one command line; tap and drag step one frame afterwards, swipe, touch and back step as
    // they say, wait steps its frames, look only reads.
    public static void Run(string line)
    {
        // Extra spaces are dropped: "tap   Btn_Yes" gives the two words tap and Btn_Yes.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without being echoed.
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        Host.Output.WriteLine("> " + line.Trim());
        GameObject go;
        switch (w[0])
        {
            case "tap":
                // Find reports a missing object, and a tap that nothing takes is reported here; a
                // frame is stepped in every case.
                if ((go = Find(w[1])) != null && !Host.Tap(go))
                    Host.Output.WriteLine("nothing takes a tap on " + w[1]);
                Host.Step();
                break;
            case "wait":
                Host.Wait(float.Parse(w[1]));
                break;
            case "drag":
                if ((go = Find(w[1])) != null)
                    Host.BeginDrag(go, new Vector2(0, float.Parse(w[2])));
                Host.Step();
                break;
            case "swipe":
                if ((go = Find(w[1])) != null)
                {
                    // swipe NAME 100 400 touches down at x 100 and lifts at x 400, both at y 0,
                    // stepping a frame after each; a missing object steps nothing.
                    Host.SetTouch(new Vector2(float.Parse(w[2]), 0), TouchPhase.Began);
                    Host.PointerDown(go);
                    Host.Step();
                    Host.SetTouch(new Vector2(float.Parse(w[3]), 0), TouchPhase.Ended);
                    Host.PointerUp(go);
                    Host.Step();
                }
                break;
            case "touch":
                Host.SetTouch(new Vector2(float.Parse(w[1]), float.Parse(w[2])), TouchPhase.Began);
                Host.Step();
                break;
            case "back":
                Host.PressBack();
                Host.Step();
                break;
            case "look":
                foreach (string shown in Look())
                    Host.Output.WriteLine(shown);
                break;
            default:
                Host.Output.WriteLine("unknown command " + w[0]);
                break;
        }
    }

    // The first active object of that name.
    public static GameObject Find(string name)
    {
        // Objects are searched in Host.Objects order; inactive objects of that name are passed
        // over.
        GameObject go = Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (go == null)
            Host.Output.WriteLine("no active object " + name);
        return go;
    }

    // The scene's name, then each active object showing a text, a sprite or a button, or that a
    // tap reaches through its collider, with its local position and z rotation when not zero.
    public static List<string> Look()
    {
        List<string> lines = new List<string> { "[" + SceneManager.GetActiveScene().name + "]" };
        // A copied list of the objects active at this moment.
        foreach (GameObject go in Host.Objects.Where(o => o.activeInHierarchy).ToList())
        {
            string shown = "";
            Text text = go.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text))
                shown += " \"" + text.text + "\"";
            Image image = go.GetComponent<Image>();
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            // An Image's sprite takes precedence; the renderer's sprite shows only if the Image is
            // missing, disabled or without a sprite.
            if (image != null && image.enabled && image.sprite != null)
                shown += " sprite=" + image.sprite.name;
            else if (renderer != null && renderer.enabled && renderer.sprite != null)
                shown += " sprite=" + renderer.sprite.name;
            Button button = go.GetComponent<Button>();
            if (button != null)
                shown += button.interactable ? " [button]" : " [button, not interactable]";
            Collider2D collider = go.GetComponent<Collider2D>();
            if (collider != null && collider.enabled)
                shown += " [tappable]";
            Vector3 at = go.transform.localPosition;
            // Position and turn are added only to objects already showing something, so Stage_02
            // reads at=(0, -197).
            if (shown.Length > 0 && (at.x != 0 || at.y != 0))
                shown += " at=(" + at.x + ", " + at.y + ")";
            float turned = go.transform.localEulerAngles.z;
            if (shown.Length > 0 && turned != 0)
                shown += " z=" + turned;
            // Objects showing nothing are left out of the list.
            if (shown.Length > 0)
                lines.Add("  " + go.name + shown);
        }
        return lines;
    }
}
