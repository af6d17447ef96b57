// The start: it does the engine's part, building the scenes in code as the editor would,
// running about 30 frames a second and handing the game one typed line a frame.
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    public static int numPlayers = 2;
    static SceneLoader loader;
    static Controller controller;

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            numPlayers = Math.Clamp(int.Parse(args[0]), 2, 4);
        }
        //standard input is read on its own thread so that frames go on while nobody types
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        Load(0);
        while (!Application.quitRequested && !lines.IsCompleted)
        {
            lines.TryTake(out string line);
            Step(1f / 30, line);
            Thread.Sleep(33);
        }
    }

    //one frame with the line typed in it, then the scene it asked for
    public static void Step(float deltaTime, string line)
    {
        string button = null;
        if (line != null && Regex.IsMatch(line, "^P[1-4] [AB]$"))
        {
            button = line;
        }
        else if (loader != null && line == "Play")
        {
            loader.LoadScene(1);
        }
        else if (loader != null && line == "Quit")
        {
            loader.Quit();
        }
        else if (controller != null && line == "Menu")
        {
            controller.LoadScene(0);
        }
        else if (controller != null && line != null)
        {
            controller.nameField.text = line;
            controller.onSubmit();
        }
        Engine.Frame(deltaTime, button);
        if (Application.levelToLoad >= 0)
        {
            Load(Application.levelToLoad);
        }
    }

    //drops the current scene and builds scene 0, the title, or scene 1, the stage
    public static void Load(int level)
    {
        Engine.Clear();
        loader = null;
        controller = null;
        if (level == 0)
        {
            loader = new GameObject("Title").AddComponent<SceneLoader>();
            Label("Title").text = "Type Play to start or Quit to leave";
            return;
        }
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.numPlayers = numPlayers;
        gm.winText = Label("Winner");

        AudioController ac = new GameObject("Audio").AddComponent<AudioController>();
        ac.source = ac.gameObject.AddComponent<AudioSource>();
        ac.death = new AudioClip("death");

        StageManager sm = new GameObject("Stage").AddComponent<StageManager>();
        sm.stage = sm.gameObject;
        sm.cam = new GameObject("Camera").AddComponent<Camera>();
        sm.cam.transform.position = new Vector3(-10, 0, -10);
        sm.readyText = Label("Ready");
        sm.p1 = Player(1);
        sm.p2 = Player(2);
        sm.p3 = Player(3);
        sm.p4 = Player(4);

        controller = new GameObject("Controller").AddComponent<Controller>();
        controller.nameField = new GameObject("Name").AddComponent<InputField>();
        controller.whatPlayerisTyping1 = Label("Prompt");
        controller.whatPlayerisTyping2 = Label("Prompt");
        controller.whatPlayerisTyping3 = Label("Prompt");
        controller.whatPlayerisTyping4 = Label("Prompt");

        new GameObject("GetInput").AddComponent<GetInput>();
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    //seats spread along x, inside the camera's view at x = 0
    static GameObject Player(int seat)
    {
        GameObject p = new GameObject("P" + seat);
        p.tag = "Player";
        p.transform.position = new Vector3(4 * seat - 10, 0, 0);
        return p;
    }
}
