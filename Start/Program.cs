// The start: plays the host's part that Unity plays. It loads the first scene (or the one named by
// the argument), runs the engine stand-in's frame loop and feeds it the input typed on standard
// input, one step a line, then prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Play(args.Length > 0 ? args[0] : "Disclaimer");
        Console.WriteLine(Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Engine.sounds.Clear();
            if (words[0] == "click")
            {
                if (words.Length > 1 && Scenes.Buttons.TryGetValue(words[1], out var press)) press();
                else Console.WriteLine("no such button here: " + string.Join(", ", Scenes.Buttons.Keys));
                Engine.Frame();
            }
            else if (float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                var held = words.Skip(1).Select(w => w.Split('=')).Where(p => p.Length == 2).ToList();
                foreach (var p in held) Hold(p[0], float.Parse(p[1], CultureInfo.InvariantCulture));
                Engine.Run(seconds);
                foreach (var p in held) Hold(p[0], 0);
            }
            else Console.WriteLine("a line is: SECONDS [Name=value ...]  or  click NAME");
            Console.WriteLine(Status());
        }
    }

    static void Hold(string name, float value)
    {
        if (name == "MouseX") Input.mousePosition.x = value;
        else if (name == "MouseY") Input.mousePosition.y = value;
        else Input.Set(name, value);
    }

    static string Status()
    {
        string s = string.Format(CultureInfo.InvariantCulture, "t={0:F1}s scene={1}", Time.time, SceneManager.GetActiveScene().name);
        var boat = GameObject.Find("Boat");
        if (boat != null)
            s += string.Format(CultureInfo.InvariantCulture, " boat=({0:F1}, {1:F1}) heading={2:F0} speed={3:F1}",
                boat.transform.position.x, boat.transform.position.z, boat.transform.eulerAngles.y, boat.GetComponent<Rigidbody>().velocity.magnitude);
        var count = GameObject.Find("Butterflies Text");
        if (count != null) s += " butterflies=" + count.GetComponent<Text>().text;
        var stickers = new[] { "Tree", "Chime", "Maze", "Waypoint" }.Where(n => GameObject.Find(n + " Sticker")?.GetComponent<Image>().color.a == 1);
        if (count != null) s += " stickers=[" + string.Join(",", stickers) + "]";
        var girly = GameObject.Find("Girly");
        if (girly != null)
            s += " girl=\"" + girly.GetComponent<Animator>().state + "\" face=" + girly.GetComponent<Catching>().faceMaterial.GetTexture("_MainTex")?.name
                + " journal=" + (GameObject.Find("Journal") != null ? "open" : "closed");
        var fly = GameObject.Find("Follower");
        if (fly != null) s += " follower=" + fly.transform.position;
        var credits = GameObject.Find("Credits Text");
        if (credits != null)
            s += " credits-text=" + credits.GetComponent<RectTransform>().anchoredPosition
                + string.Format(CultureInfo.InvariantCulture, " buttons-alpha={0:F2}", GameObject.Find("Buttons").GetComponent<Image>().color.a)
                + " song=" + (GameObject.Find("Song") != null ? "on" : "off");
        var white = GameObject.Find("White Screen");
        if (white != null) s += string.Format(CultureInfo.InvariantCulture, " white={0:F2}", white.GetComponent<Image>().color.a);
        s += string.Format(CultureInfo.InvariantCulture, " volume={0:F2} cursor={1}", AudioListener.volume, Cursor.visible ? "shown" : "hidden");
        foreach (var label in GUILayout.labels) s += " label=\"" + label + "\"";
        if (Engine.sounds.Count > 0) s += " sounds: " + string.Join(", ", Engine.sounds.Distinct());
        return s;
    }
}
