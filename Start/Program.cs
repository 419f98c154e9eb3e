// The start: plays the host's part that Unity plays. It loads the first scene (or the one named by
// the argument), runs the engine stand-in's frame loop and feeds it the input typed on standard
// input, one step a line, then prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the host process. Main loads a scene, then turns each input line into either a
/// button press or a span of game time with inputs held, and after every step prints one status
/// line built from whatever objects the current scene holds.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Play runs one frame before returning, so the first status line already shows the built
        // scene.
        Scenes.Play(args.Length > 0 ? args[0] : "Disclaimer");
        Console.WriteLine(Status());
        string line;
        // The loop ends at the end of standard input or as soon as Engine.quit is set, checked
        // before each read.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Splitting drops runs of spaces, so blank lines and lines starting with # are skipped
            // without advancing time or printing a status line.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            // Clearing before each step means the "sounds:" part of the status lists only what
            // this step played.
            Engine.sounds.Clear();
            if (words[0] == "click")
            {
                // Buttons holds only the current scene's actions; for an unknown name the known
                // ones are listed, and one frame still runs either way.
                if (words.Length > 1 && Scenes.Buttons.TryGetValue(words[1], out var press)) press();
                else Console.WriteLine("no such button here: " + string.Join(", ", Scenes.Buttons.Keys));
                Engine.Frame();
            }
            else if (Number(words[0], out float seconds) && words.Skip(1).Select(w => w.Split('=')).ToList() is var held
                && held.All(p => p.Length == 2 && Number(p[1], out _)))
            {
                // This parse cannot fail, because Number has already accepted the same text with
                // the same culture.
                foreach (var p in held) Hold(p[0], float.Parse(p[1], CultureInfo.InvariantCulture));
                Engine.Run(seconds);
                // The pointer stays where the line put it; the rest is let go.
                foreach (var p in held.Where(p => !p[0].StartsWith("Mouse"))) Hold(p[0], 0);
            }
            else Console.WriteLine("a line is: SECONDS [Name=value ...]  or  click NAME");
            Console.WriteLine(Status());
        }
    }

    // Where a thing is on the sea, given as the boat's place is.
    static string Place(GameObject go) => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", go.transform.position.x, go.transform.position.z);

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any machine; NumberStyles.Float allows a
    /// sign, a decimal point and an exponent.
    /// </summary>
    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>
    /// MouseX and MouseY set components of Input.mousePosition directly; every other name goes to
    /// Input.Set as that input's value.
    /// </summary>
    static void Hold(string name, float value)
    {
        if (name == "MouseX") Input.mousePosition.x = value;
        else if (name == "MouseY") Input.mousePosition.y = value;
        else Input.Set(name, value);
    }

    /// <summary>
    /// Only time, scene, volume, cursor, window, labels and sounds are always present; every other
    /// part appears only when its object is found, so the line's shape depends on the scene.
    /// </summary>
    static string Status()
    {
        string s = string.Format(CultureInfo.InvariantCulture, "t={0:F1}s scene={1}", Time.time, SceneManager.GetActiveScene().name);
        var boat = GameObject.Find("Boat");
        if (boat != null)
            s += string.Format(CultureInfo.InvariantCulture, " boat={0} heading={1:F0} speed={2:F1}",
                Place(boat), boat.transform.eulerAngles.y, boat.GetComponent<Rigidbody>().velocity.magnitude);
        var rig = GameObject.Find("Camera Rig");
        if (rig != null)
            s += " camera=" + (GameObject.Find("Main Camera").transform.position - boat.transform.position)
                + string.Format(CultureInfo.InvariantCulture, " yaw={0:F0} pitch={1:F0}", rig.transform.eulerAngles.y, (rig.transform.eulerAngles.x + 180) % 360 - 180);
        // Butterflies are ordered by distance to the boat; FirstOrDefault gives null when none
        // carry the tag, and then nothing is added.
        var nearest = GameObject.FindGameObjectsWithTag("Butterfly").OrderBy(b => Vector3.Distance(b.transform.position, boat.transform.position)).FirstOrDefault();
        if (nearest != null) s += " nearest-butterfly=" + Place(nearest);
        foreach (var name in new[] { "Tree", "Chime", "Waypoint", "Maze" })
            if (GameObject.Find(name + " Butterfly") is GameObject special) s += " " + name.ToLower() + "-butterfly=" + Place(special);
        foreach (var name in new[] { "Sister", "Sister Fly", "Big Fly" })
            if (GameObject.Find(name) is GameObject one) s += " " + name.ToLower().Replace(' ', '-') + "=" + one.transform.position;
        var count = GameObject.Find("Butterflies Text");
        if (count != null) s += " butterflies=" + count.GetComponent<Text>().text;
        // A sticker counts as earned only when its alpha is exactly 1; a missing sticker yields
        // null, which never equals 1.
        var stickers = new[] { "Tree", "Chime", "Maze", "Waypoint" }.Where(n => GameObject.Find(n + " Sticker")?.GetComponent<Image>().color.a == 1);
        if (count != null) s += " stickers=[" + string.Join(",", stickers) + "]";
        var girly = GameObject.Find("Girly");
        if (girly != null) s += " girl=\"" + girly.GetComponent<Animator>().state + "\"";
        if (girly?.GetComponent<Catching>() is Catching catching)
            s += " face=" + catching.faceMaterial.GetTexture("_MainTex")?.name + " journal=" + (GameObject.Find("Journal") != null ? "open" : "closed");
        if (girly?.GetComponent<PlayerController>() is PlayerController nets)
            s += " nets=[" + string.Join(",", new[] { nets.leftNet, nets.rightNet, nets.aboveNet }.Where(n => n.activeSelf).Select(n => n.name)) + "]";
        foreach (var trailer in Enumerable.Range(1, 3).Select(i => GameObject.Find("Trailer Butterfly " + i)).Where(t => t != null))
            s += " trailer-butterfly-" + trailer.name.Last() + "=" + trailer.transform.position;
        var fly = GameObject.Find("Follower");
        if (fly != null) s += " follower=" + fly.transform.position;
        var credits = GameObject.Find("Credits Text");
        if (credits != null)
            s += " credits-text=" + credits.GetComponent<RectTransform>().anchoredPosition
                + string.Format(CultureInfo.InvariantCulture, " buttons-alpha={0:F2}", GameObject.Find("Buttons").GetComponent<Image>().color.a)
                + " song=" + (GameObject.Find("Song") != null ? "on" : "off");
        var white = GameObject.Find("White Screen");
        if (white != null) s += string.Format(CultureInfo.InvariantCulture, " white={0:F2}", white.GetComponent<Image>().color.a);
        var ocean = GameObject.Find("OceanSounds");
        if (ocean != null) s += string.Format(CultureInfo.InvariantCulture, " ocean={0:F3}", ocean.GetComponent<AudioSource>().volume);
        s += string.Format(CultureInfo.InvariantCulture, " volume={0:F2} cursor={1} window={2}", AudioListener.volume, Cursor.visible ? "shown" : "hidden", Screen.fullScreen ? "full-screen" : "windowed");
        foreach (var label in GUILayout.labels) s += " label=\"" + label + "\"";
        // Distinct lists a sound played several times within one step only once.
        if (Engine.sounds.Count > 0) s += " sounds: " + string.Join(", ", Engine.sounds.Distinct());
        return s;
    }
}
