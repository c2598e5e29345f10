// The host's part: builds the scene the scripts expect, feeds the events read from standard input,
// runs a frame after each and prints what a player sees.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using Vuforia;

/// <summary>
/// Builds the scene the scripts look for by name and tag, then turns each input line into one host
/// event and one frame, and answers with a text report of the scene.
/// </summary>
public static class Example
{
    /// <summary>
    /// Set by Build so that "found" lines can deliver a cloud result without searching the scene.
    /// </summary>
    static CloudRecoBehaviour cloud;

    public static void Main()
    {
        Build();
        // The first frame runs every Start and the CloudRecoBehaviour's first Update, so scanning
        // is already on before any line is read.
        Engine.Frame();
        Console.Write(Seen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Step(line));
        }
    }

    public static void Build()
    {
        // Engine.Scene is static, so without this a repeated Build, which each test runs, would
        // add a second copy of every object.
        Engine.Scene.Clear();
        Application.platform = RuntimePlatform.Android;
        // With the camera at 640, 360 on a 1280 by 720 screen, a screen point maps to the same
        // world x and y, so "tap 200 200" casts from 200, 200. Engine.Frame also uses
        // Screen.height to flip tap y for the GUI.
        Screen.width = 1280;
        Screen.height = 720;
        // At z -10 the camera starts rays in front of boxes at z 0, and a box only blocks a ray
        // whose origin is not past its far face.
        Make("Main Camera", 640, 360, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(640, 360, -10);

        var dialogue = Make("Dialogue", 0, 0, "DIALOGUE", 300, 200);
        var textBox = Make("TextBox", 0, 0).AddComponent<TextMesh>();
        var page = Make("Page", 0, 0).AddComponent<TextMesh>();
        // Once removed, these three are reached only through the owl's fields, so Raycast,
        // FindObjectsOfType and Seen skip them, and the tests look for their "(Clone)" copies.
        Engine.Scene.RemoveAll(o => o == dialogue || o == textBox.gameObject || o == page.gameObject);
        Make("DIaloguePosition", 200, 450);
        Make("TextBoxPosition", 200, 450);
        Make("PagePosition", 200, 340);
        // The 200 by 200 box answers taps with x and y from 100 to 300.
        var owl = Make("Owl", 200, 200, "OWL", 200, 200).AddComponent<CsOwl>();
        owl.Dialogue = dialogue.transform;
        owl.TextBox = textBox.transform;
        owl.Page = page.transform;

        var target = Make("ImageTarget", 640, 360);
        var template = target.AddComponent<ImageTargetBehaviour>();
        target.AddComponent<CsTarget>();
        var recognition = Make("CloudRecognition", 0, 0);
        cloud = recognition.AddComponent<CloudRecoBehaviour>();
        recognition.AddComponent<CsCloud>().ImageTargetTemplate = template;

        Make("Switch", 1180, 620, "BUTTON1", 100, 100).AddComponent<CsButton>();
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", float width = 0, float height = 0)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        // A positive width adds a Renderer, so Seen prints a texture line, and a BoxCollider, so
        // Raycast can hit the object.
        if (width > 0)
        {
            made.AddComponent<Renderer>();
            made.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        }
        return made;
    }

    public static string Step(string line)
    {
        // Splitting into at most two parts keeps later spaces in rest, so "android hello there"
        // passes "hello there".
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        var point = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0;
        // A point is made only by exactly two numbers, read in invariant culture; "tap 1" falls to
        // the default answer.
        bool isPoint = point.Length == 2
            && float.TryParse(point[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(point[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        switch (words[0])
        {
            case "tap" when isPoint:
                Engine.Tap(x, y);
                break;
            case "found" when rest != "":
                cloud.Deliver(new TargetFinder.TargetSearchResult { MetaData = rest });
                break;
            // Enum.TryParse also accepts numbers, so "track 7" parses to an undefined value, which
            // IsDefined then rejects.
            case "track" when Enum.TryParse(rest, out TrackableBehaviour.Status status) && Enum.IsDefined(status):
                TrackerManager.Instance.GetTracker<ObjectTracker>().TargetFinder.Report(status);
                break;
            case "android" when rest != "":
                // Find matches the exact name, so the message goes to the first "ImageTarget" and
                // not to its clones.
                GameObject.Find("ImageTarget").SendMessage("receiveformAndroid", rest);
                break;
            default:
                // No frame runs for an unreadable line, so the scene stays as it was.
                return "can't read: " + line + " (tap X Y, found METADATA, track STATUS, android TEXT)\n";
        }
        Engine.Frame();
        return Seen();
    }

    /// <summary>
    /// Lists the scene in creation order. Each Renderer gives a line with its texture name, and
    /// each TextMesh gives its trimmed text with newlines shown as " | ", so "AB\nCD\n" gives "AB |
    /// CD". The GUI lines from the last repaint pass follow.
    /// </summary>
    public static string Seen()
    {
        var seen = new StringBuilder("-- seen --\n");
        foreach (var made in Engine.Scene)
        {
            var renderer = made.GetComponent<Renderer>();
            var mesh = made.GetComponent<TextMesh>();
            if (renderer)
            {
                seen.AppendLine(made.name + ": " + (renderer.material.mainTexture ? renderer.material.mainTexture.name : "no texture"));
            }
            if (mesh)
            {
                seen.AppendLine(made.name + ": " + mesh.text.TrimEnd().Replace("\n", " | "));
            }
        }
        foreach (var shown in Engine.Shown)
        {
            seen.AppendLine(shown);
        }
        return seen.ToString();
    }
}
