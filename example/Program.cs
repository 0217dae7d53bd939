/*
 * Runs the game from the console. Main prints the first screen from Start, then passes each input
 * line to Command until input ends or Application.Quit is called. Command turns a line into host
 * input, a control use or a dropdown pick. It then runs frames through Run and returns the text
 * dump from Screen, or the usage text when the line cannot be read. Find searches the same active
 * tree that Print writes, so only what is on screen can be used. Start resets the static engine
 * state that every other call works on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the host's part for the game: loads the Menu, reads typed commands, runs frames of 0.02 s
/// and prints what the screen shows after each command.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame advances time by this much, so a wait of 1 second runs 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    private const string Usage = "usage: wait S | key Space|Escape | axis Horizontal|Vertical V | click [X Y] | button NAME | name TEXT | color N | second N | size N\n";
    private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Console.Write(Start());
        string line;
        // Checking quitCalled before reading stops the loop right after the command that called
        // Quit, without waiting for another line.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
            Console.Write(Command(line));
        if (Application.quitCalled)
            Console.WriteLine("quit");
    }

    /// <summary>
    /// A fresh world on the Menu, one frame in. The save file goes to Application.persistentDataPath.
    /// </summary>
    public static string Start()
    {
        SceneManager.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // No frame is running, so LoadScene built the Menu at once; this one frame gives its
        // behaviours Start and Update before the first screen is taken.
        return Run(1);
    }

    public static string Command(string line)
    {
        // Splitting on single spaces turns repeated spaces into empty words, so "key  Space" fails
        // the KeyCode parse and returns the usage text.
        var words = line.Trim().Split(' ');
        try
        {
            switch (words[0])
            {
                case "":
                case var comment when comment.StartsWith("#"):
                    return "";
                case "wait":
                    // The seconds are turned into a rounded frame count, so wait 0.1 runs 5
                    // frames; a negative wait runs none but still prints the screen.
                    return Run((int)Math.Round(float.Parse(words[1], Invariant) / FrameTime));
                case "key" when Enum.TryParse<KeyCode>(words[1], out var key):
                    Input.ReleaseKey(key);
                    return Run(1);
                case "axis" when words[1] == "Horizontal" || words[1] == "Vertical":
                    Input.SetAxis(words[1], float.Parse(words[2], Invariant));
                    // No frame runs here, so the axis acts only from the next command that runs
                    // frames, and it stays held until set again.
                    return Screen();
                case "click":
                    // Both coordinates are needed; with only one given, the default (400, 300) is
                    // used.
                    Input.mousePosition = words.Length > 2 ? new Vector3(float.Parse(words[1], Invariant), float.Parse(words[2], Invariant), 0) : new Vector3(400, 300, 0);
                    Input.ReleaseMouseButton(0);
                    return Run(1);
                case "button":
                    return Use(words[1], "");
                case "name":
                    // Cutting the first four characters of the trimmed line keeps inner spaces of
                    // the name, so "name  Tom Cat" gives "Tom Cat".
                    return Use("Name", line.Trim().Substring(4).Trim());
                case "color":
                    return Pick("Color", words[1], 6);
                case "second":
                    return Pick("SecondColor", words[1], 6);
                case "size":
                    return Pick("Size", words[1], (int)CatSize.Total);
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { }
        return Usage;
    }

    private static string Use(string name, string text)
    {
        var control = Find<Control>(name);
        if (control == null)
            return "no " + name + " on screen\n";
        control.onUse(text);
        return Run(1);
    }

    private static string Pick(string name, string entry, int entries)
    {
        var dropdown = Find<Dropdown>(name);
        // A non-number entry throws here, before the lookup, and so gives the usage text rather
        // than the missing-entry message.
        int picked = int.Parse(entry, Invariant);
        if (dropdown == null || picked < 0 || picked >= entries)
            return "no " + name + " entry " + entry + " on screen\n";
        dropdown.value = picked;
        return Run(1);
    }

    private static string Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            SceneManager.RunFrame(FrameTime);
        return Screen();
    }

    /// <summary>
    /// Searches the roots in creation order, each parent before its children, so when names repeat,
    /// the first shown match that has a T wins.
    /// </summary>
    private static T Find<T>(string name) where T : Component =>
        Shown(SceneManager.roots).Where(o => o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    private static IEnumerable<GameObject> Shown(IEnumerable<GameObject> objects) =>
        objects.Where(o => o.activeSelf).SelectMany(o => Shown(Children(o)).Prepend(o));

    private static IEnumerable<GameObject> Children(GameObject o) =>
        Enumerable.Range(0, o.transform.childCount).Select(i => o.transform.GetChild(i).gameObject);

    /// <summary>
    /// Each active object, children indented: its name and position, then what it shows.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder("-- scene " + SceneManager.sceneName + "\n");
        foreach (var o in SceneManager.roots)
            Print(o, "", screen);
        return screen.ToString();
    }

    private static void Print(GameObject o, string indent, StringBuilder screen)
    {
        if (!o.activeSelf)
            return;
        screen.Append(indent + o.name + " " + Format(o.transform.position));
        var text = o.GetComponent<Text>();
        if (text != null && text.enabled)
            screen.Append(" \"" + text.text.Replace("\n", " / ") + "\"");
        var slider = o.GetComponent<Slider>();
        if (slider != null)
            screen.Append(string.Format(Invariant, " {0:0.00}/{1:0.00}", slider.value, slider.maxValue));
        var renderer = o.GetComponent<Renderer>();
        if (renderer != null)
            screen.Append(" " + renderer.material?.name + " scale " + Format(o.transform.localScale));
        var source = o.GetComponent<AudioSource>();
        if (source != null)
            screen.Append(string.Format(Invariant, " {0} pitch {1:0.00} {2}", source.clip?.name, source.pitch, source.isPlaying ? "playing" : "silent"));
        screen.Append('\n');
        foreach (var child in Children(o))
            Print(child, indent + "  ", screen);
    }

    private static string Format(Vector3 v) => string.Format(Invariant, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);
}
