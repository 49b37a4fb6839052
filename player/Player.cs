// The example that does the host's part, as Unity would: it builds each scene (Scenes.cs), runs
// the frames, and takes a person's input, one command a line:
//   wait SECONDS          run the game for that much time
//   tap PATH              tap the button at that path
//   drag PATH DY FINGERS  drag that scroll panel's content up by DY with that many fingers
//   load SCENE            load Splash, Main, Trivia, Puzzle or CopyObject
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public const float Step = 1 / 32f;

    public static void Main()
    {
        Host.BuildScene = Scenes.Build;
        Run("load Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait": Wait(Number(words[1])); break;
                case "tap": Tap(rest); break;
                case "drag": Drag(words[1], Number(words[2]), int.Parse(words[3]), 0.1f); break;
                case "load": SceneManager.LoadScene(rest); Host.Frame(0); break;
                case null: break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("usage: wait SECONDS | tap PATH | drag PATH DY FINGERS | load SCENE");
        }
        catch (Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
    }

    static void Tap(string path)
    {
        var button = GameObject.Find(path)?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no button at " + path);
            return;
        }
        button.onClick.Invoke();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step); i++)
        {
            Host.Frame(Step);
        }
    }

    /// <summary>
    /// Sends a drag to the panel's handlers as the EventSystem would, over the given time; the
    /// content moves only while the panel's ScrollRect is enabled.
    /// </summary>
    public static void Drag(string path, float dy, int fingers, float seconds)
    {
        var panel = GameObject.Find(path);
        var scrollRect = panel?.GetComponent<ScrollRect>();
        if (scrollRect == null)
        {
            Console.WriteLine("no scroll panel at " + path);
            return;
        }
        var eventData = new PointerEventData();
        int frames = Math.Max(1, (int)Math.Round(seconds / Step));
        Input.touchCount = fingers;
        Host.Frame(Step);
        foreach (var handler in panel.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(eventData);
        var start = scrollRect.content.anchoredPosition;
        for (int i = 1; i <= frames; i++)
        {
            foreach (var handler in panel.GetComponents<IDragHandler>()) handler.OnDrag(eventData);
            if (scrollRect.enabled)
            {
                scrollRect.content.anchoredPosition = start + new Vector2(0, dy * i / frames);
            }
            Host.Frame(Step);
        }
        foreach (var handler in panel.GetComponents<IEndDragHandler>()) handler.OnEndDrag(eventData);
        Input.touchCount = 0;
    }
}
