// The start: plays Unity's part for the game's scripts. Each typed line is a frame (or several), then one status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each played frame advances the game by this many seconds, so "wait 2" becomes Round(2 / 0.1)
    /// = 20 frames and "wait 0.6" becomes 6.
    /// </summary>
    public const float FrameTime = 0.1f;

    public static void Main()
    {
        // The first status line shows the menu before any input is read.
        Start();
        Console.WriteLine(Status());
        string line;
        // Reading stops once a script sets Engine.quit (a Quit button, for example) or when input
        // runs out.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Only these four exception types are caught: their message is printed in place of the
            // frame and the loop goes on to the next line. Any other exception ends Main.
            try
            {
                Play(line);
            }
            catch (Exception e) when (e is ArgumentException or FormatException or OverflowException or InvalidOperationException)
            {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // LoadScene only records scene 0 as pending, and a load replaces the objects after a
        // frame. This zero-length step runs that frame without moving time, mouse or keys.
        Engine.Step(0f, 0f, 0f);
    }

    // "[N*] KEY… [MouseX=v] [MouseY=v]" holds those keys for N frames; "wait S" lets S seconds pass;
    // "click NAME" clicks a button shown; "slider V" moves the slider shown.
    public static void Play(string line)
    {
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (words.Count > 0 && words[0].EndsWith("*"))
        {
            // "3*" gives 3 frames; a bare "*" or a non-number throws FormatException, which Main
            // prints.
            frames = int.Parse(words[0].TrimEnd('*'));
            words.RemoveAt(0);
        }
        if (words.Count == 2 && words[0] == "wait")
        {
            // The words are cleared so that nothing is held while the time passes.
            frames = (int)Math.Round(Number(words[1]) / FrameTime);
            words.Clear();
        }
        else if (words.Count == 2 && words[0] == "click")
        {
            // Only active buttons are searched. An unknown name clicks nothing because of the
            // null-conditional call. The click runs at once, before the frame that follows.
            Shown<Button>().FirstOrDefault(b => b.name == words[1])?.onClick();
            words.Clear();
        }
        else if (words.Count == 2 && words[0] == "slider")
        {
            // Throws InvalidOperationException ("Sequence contains no elements") when no slider is
            // shown. The slider is looked up before the number is parsed.
            Shown<Slider>().First().value = Number(words[1]);
            words.Clear();
        }
        // Substring(7) drops the "MouseX=" prefix; a missing word means no movement.
        float mouseX = Number(words.Find(w => w.StartsWith("MouseX="))?.Substring(7) ?? "0");
        float mouseY = Number(words.Find(w => w.StartsWith("MouseY="))?.Substring(7) ?? "0");
        // Every word without '=' must name a KeyCode, or Enum.Parse throws ArgumentException. An
        // empty line holds no keys and still plays one frame.
        KeyCode[] keys = words.Where(w => !w.Contains('=')).Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Step(FrameTime, mouseX, mouseY, keys);
        }
    }

    // What the screen shows: scene, player, time, cursor, weapon, crosshair, bars, enemies, animations and texts.
    public static string Status()
    {
        List<string> parts = new List<string> { SceneManager.GetActiveScene().name };
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            Vector3 facing = player.transform.forward, look = Camera.main.transform.forward;
            parts.Add($"pos {player.transform.position} yaw {Angle(Math.Atan2(facing.x, facing.z))} pitch {Angle(Math.Asin(look.y))}"
                + $" height {Format(player.GetComponent<CharacterController>().height)} hp {Format(player.GetComponent<PlayerHealthbar>().currentHealth)}");
            // Only the active weapon has an active gun, so the first shown gun is the one held.
            parts.Add("weapon " + Shown<gun>().FirstOrDefault()?.name);
        }
        parts.Add((Time.timeScale == 0 ? "paused" : "running") + " cursor " + Cursor.lockState + (Cursor.visible ? "" : " hidden"));
        parts.AddRange(Shown<Image>().Select(i => $"{i.name} {(i.color == Color.red ? "red" : "white")}"));
        parts.AddRange(Shown<Slider>().Select(s => $"{s.name} {Format(s.value)}"));
        parts.AddRange(Shown<Target>().Select(t => $"{t.name} {Format(t.health)}"));
        // Objects come from Engine.objects rather than Shown, so inactive ones are included. A
        // renderer counts as hidden when it is disabled or its object is inactive.
        parts.AddRange(Engine.objects.Where(o => o.GetComponent<SkinnedMeshRenderer>() is SkinnedMeshRenderer r && !(r.enabled && o.activeInHierarchy))
            .Select(o => o.name + " hidden"));
        foreach (Animator animator in Shown<Animator>())
        {
            // The animator's state comes first, then each bool that is true; a null state is
            // dropped. An animator with nothing to show adds null, which the final join filters
            // out.
            string played = string.Join(" ", animator.bools.Where(b => b.Value).Select(b => b.Key).Prepend(animator.state).Where(s => s != null));
            parts.Add(played == "" ? null : animator.name + " " + played);
        }
        parts.AddRange(Shown<Text>().Where(t => t.enabled && t.text != "").Select(t => $"{t.name} \"{t.text}\""));
        string buttons = string.Join(" ", Shown<Button>().Select(b => b.name));
        parts.Add(buttons == "" ? null : "buttons " + buttons);
        // Parts are separated by " | ". Tests search for these exact fragments, so a change to
        // spacing or order changes what they match.
        return string.Join(" | ", parts.Where(p => p != null));
    }

    public static IEnumerable<T> Shown<T>() where T : Component =>
        Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static string Format(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
    /// <summary>
    /// Angles are rounded to whole degrees. Adding 0f turns a rounded -0 into +0, so a tiny
    /// negative angle prints "0" rather than "-0".
    /// </summary>
    static string Angle(double radians) => Format((float)Math.Round(radians * Mathf.Rad2Deg) + 0f);
}
