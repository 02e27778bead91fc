// The start: builds the scenes in code, plays the keyboard lines (see README) and prints the texts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Title scene: a StartGame script and a Text object that it refers to, whose text is set
        // in the same statement.
        SceneManager.Builders["Title"] = () => (Script<StartGame>("Title").PressAnyButton = Script<Text>("PressAnyButton")).text = "PRESS ANY BUTTON";
        SceneManager.Builders["Q"] = BuildRound;
        Engine.Load("Title");
        string line;
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
            Play(line);
    }

    /// <summary>
    /// A line is a frame count followed by words. A word written as Name=value sets an input axis
    /// for every frame of the line. A bare word is a key that is down for the first frame only,
    /// because Engine.Frame clears the pressed keys after each frame. For example, "40 Vertical=1"
    /// runs 40 frames of 0.02 s with Vertical at 1.
    /// </summary>
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Axes last only for this line, so a later line without them reads 0.
        Input.Axes.Clear();
        foreach (var word in words.Skip(1).Select(w => w.Split('=')))
            if (word.Length == 2)
                Input.Axes[word[0]] = float.Parse(word[1], CultureInfo.InvariantCulture);
            else
                Input.Down.Add(word[0]);
        for (int i = int.Parse(words[0]); i > 0 && !Application.HasQuit; i--)
            Engine.Frame(0.02f);
        // Disabled texts are left out, so hidden labels don't print.
        foreach (var text in Engine.Objects.Select(o => o.GetComponent<Text>()).Where(t => t?.enabled == true))
            Console.WriteLine(text.gameObject.name + ": " + text.text);
    }

    static void BuildRound()
    {
        Box("Ground", new Vector3(0, -1, 0), new Vector3(160, 2, 160), typeof(Collider));
        var move = Box("Player", new Vector3(0, 0.5f, 0), Vector3.one, typeof(MovePlayer), typeof(AudioSource), typeof(Collider)).GetComponent<MovePlayer>();
        move.gameObject.tag = "Player";
        move.Arm = new GameObject("Arm");
        move.Greetings = new[] { "Hi", "Hello", "Hey", "Howdy" }.Select(clip => new AudioClip { name = clip }).ToArray();
        var manager = Script<GameManager>("GameManager");
        manager.OriginalNPC = new GameObject("NPC", typeof(NPC), typeof(Renderer), typeof(Rigidbody), typeof(Collider));
        // Taking the NPC template out of Engine.Objects means it gets no Start or Update, never
        // falls under Rigidbody steps and is never found by overlaps or raycasts.
        Engine.Objects.Remove(manager.OriginalNPC);
        manager.txtTimer = Script<Text>("txtTimer");
        manager.txtWaves = Script<Text>("txtWaves");
        manager.txtFinal = Script<Text>("txtFinal");
        (manager.txtInstructions = Script<Text>("txtInstructions")).text = "ENTER: PLAY AGAIN, ESCAPE: QUIT";
        manager.txtInstructions.enabled = false;
        // Two walls at x 15 and x 25 on the z = 25 line, each 1 by 4 by 10, are handed to the shop
        // script.
        Script<ChangeShopColor>("Shop").ShopWalls = new[] { 15, 25 }.Select(x =>
            Box("ShopWall", new Vector3(x, 2, 25), new Vector3(1, 4, 10), typeof(Renderer), typeof(Collider))).ToArray();
    }

    static GameObject Box(string name, Vector3 position, Vector3 scale, params Type[] components)
    {
        var box = new GameObject(name, components);
        box.transform.position = position;
        box.transform.localScale = scale;
        return box;
    }

    /// <summary>
    /// Creates an object that holds only T and returns that component.
    /// </summary>
    static T Script<T>(string name) => new GameObject(name, typeof(T)).GetComponent<T>();
}
