using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so these run one at a time, through the scenes that Play builds.
public class GameTests
{
    /// <summary>
    /// A quarter is exact in binary, so Run's float loop counts frames exactly: Run(s) steps ceil(s
    /// / 0.25) times, e.g. Run(5.25) gives 21 frames and Run(0.75) gives 3.
    /// </summary>
    const float Dt = 0.25f;
    readonly StringWriter screen = new StringWriter();

    /// <summary>
    /// Text labels, GUI.Box and AudioSource print through Console.Out, so redirecting it lets
    /// assertions read the screen; Debug.Log on standard error is discarded.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(screen);
        Console.SetError(TextWriter.Null);
    }

    static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Dt)
        {
            Play.Step(Dt, null);
        }
    }

    static void Stage(int players, params string[] statements)
    {
        // Play.Load reads the static numPlayers, so it is set before loading; the first null step
        // runs each new script's Start before any line is typed.
        Play.numPlayers = players;
        Play.Load(1);
        Play.Step(Dt, null);
        foreach (string s in statements)
        {
            Play.Step(Dt, s);
        }
    }

    static void ToPlaying(string[] statements)
    {
        Stage(statements.Length, statements);
        // The 21 frames let the camera finish sliding back before the presses; the 12 frames after
        // them cover the three-second countdown.
        Run(5.25f);
        for (int seat = 1; seat <= statements.Length; seat++)
        {
            Play.Step(Dt, "P" + seat + " A");
        }
        Run(3);
        Assert.Equal(GS.Playing, GameManager.GM.GetState());
    }

    string LastLine()
    {
        string[] lines = screen.ToString().Trim().Split('\n');
        return lines[lines.Length - 1].Trim();
    }

    [Fact]
    public void TitlePlayLoadsStageMenuGoesBackQuitAsks()
    {
        Application.quitRequested = false;
        Play.Load(0);
        // Step builds the requested scene after its frame, so the stage's scripts first run in the
        // following null step.
        Play.Step(Dt, "Play");
        Play.Step(Dt, null);
        Assert.Contains("Prompt: Player One Type your Text", screen.ToString());
        // On the stage there is no title loader, so Menu goes to the controller; rebuilding the
        // title prints its label last.
        Play.Step(Dt, "Menu");
        Assert.Equal("Title: Type Play to start or Quit to leave", LastLine());
        Play.Step(Dt, "Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PlayersSubmitInTurnThenTheListGoesToGameManager()
    {
        Stage(3, "first", "second");
        Assert.Equal(GS.CharSelect, GameManager.GM.GetState());
        Assert.Equal("Prompt: Player Three Type your Text", LastLine());
        Play.Step(Dt, "third");
        Assert.Equal(new[] { "first", "second", "third" }, GameManager.GM.endStatements);
        Assert.Equal(GS.Ready, GameManager.GM.GetState());

        // Loading again clears the engine and the new GameManager replaces GM, so this checks a
        // fresh list of two rather than the old three.
        Stage(2, "first", "second");
        Assert.Equal(new[] { "first", "second" }, GameManager.GM.endStatements);
        Assert.Equal(GS.Ready, GameManager.GM.GetState());
    }

    [Fact]
    public void CameraSlidesBackThenEverySeatReadiesAndCountsDown()
    {
        Stage(3, "a", "b", "c");
        StageManager sm = StageManager.SM;
        // Play places the camera at x = -10; after 4 frames it must be partway back, and after 21
        // in all within 0.1 of zero.
        Run(1);
        Assert.InRange(sm.cam.transform.position.x, -9f, -1f);
        Run(4.25f);
        Assert.InRange(sm.cam.transform.position.x, -0.1f, 0f);
        Assert.True(sm.p3.activeSelf);
        Assert.False(sm.p4.activeSelf);
        Assert.True(sm.readyText.enabled);
        Assert.Equal("All players must jump or punch to continue!", sm.readyText.text);

        // seat 3 is in the game, so it must press too
        Play.Step(Dt, "P1 A");
        Play.Step(Dt, "P2 B");
        Run(1);
        Assert.Equal("All players must jump or punch to continue!", sm.readyText.text);
        Play.Step(Dt, "P3 B");
        // Each number holds for three frames and changes on the fourth, one second per count,
        // while the state stays Ready until Go!.
        foreach (string n in new[] { "3", "2", "1" })
        {
            Assert.Equal(n, sm.readyText.text);
            Assert.Equal(GS.Ready, GameManager.GM.GetState());
            Run(0.75f);
            Assert.Equal(n, sm.readyText.text);
            Run(0.25f);
        }
        Assert.Equal("Go!", sm.readyText.text);
        Assert.Equal(GS.Playing, GameManager.GM.GetState());
        Run(0.75f);
        Assert.True(sm.readyText.enabled);
        Run(0.25f);
        Assert.False(sm.readyText.enabled);
    }

    [Fact]
    public void PressesBeforeReadyAreIgnoredAndMissingSeatsCountAsReady()
    {
        Stage(2, "a");
        // These presses arrive before the second statement, so the later assertion shows they did
        // not count.
        Play.Step(Dt, "P1 A");
        Play.Step(Dt, "P2 A");
        Play.Step(Dt, "b");
        Run(6);
        Assert.Equal("All players must jump or punch to continue!", StageManager.SM.readyText.text);
        Play.Step(Dt, "P1 B");
        // Only two seats play here, so seats 3 and 4 do not hold up the countdown.
        Play.Step(Dt, "P2 A");
        Assert.Equal("3", StageManager.SM.readyText.text);
    }

    [Fact]
    public void CameraLeavesPlayersBehindUntilOneWins()
    {
        ToPlaying(new[] { "a", "b", "c" });
        StageManager sm = StageManager.SM;
        Run(1.5f);
        Assert.False(sm.p1.activeSelf);
        Assert.True(sm.p2.activeSelf);
        Assert.Equal("death", LastLine());
        Assert.Equal(GS.Playing, GameManager.GM.GetState());
        Run(1.5f);
        Assert.False(sm.p2.activeSelf);
        Assert.True(sm.p3.activeSelf);
        Assert.Equal(GS.Win, GameManager.GM.GetState());
        Assert.Equal("Winner: c", LastLine());
        // Counting every occurrence in the whole output checks one death sound per eliminated seat
        // and none after p3 wins.
        Assert.Equal(2, screen.ToString().Split("death").Length - 1);

        // a ready-up after the round slides the camera back from the right
        GameManager.GM.GetReady();
        Run(5.25f);
        Assert.InRange(sm.cam.transform.position.x, 0f, 0.1f);
    }

    [Fact]
    public void OnlyPlayersLeftOfOrBelowTheCameraGoOut()
    {
        ToPlaying(new[] { "a", "b", "c", "d" });
        StageManager sm = StageManager.SM;
        Vector3 cam = sm.cam.transform.position;
        // p1 goes far right and p2 far up and both stay; p3 and p4 share the camera's x, so only
        // height decides that -6.5 is out and -5.5 is not.
        sm.p1.transform.position = new Vector3(cam.x + 100, 0, 0);
        sm.p2.transform.position = new Vector3(cam.x, 100, 0);
        sm.p3.transform.position = new Vector3(cam.x, -6.5f, 0);
        sm.p4.transform.position = new Vector3(cam.x, -5.5f, 0);
        Play.Step(Dt, null);
        Assert.True(sm.p1.activeSelf);
        Assert.True(sm.p2.activeSelf);
        Assert.False(sm.p3.activeSelf);
        Assert.True(sm.p4.activeSelf);
    }

    [Fact]
    public void StageFrameShowsTheInputBox()
    {
        Stage(2);
        // GUI.Box prints the text as given, so both parts of the request appear with no space
        // between them.
        Assert.Contains("Player OnePlease Enter Your Text", screen.ToString());
    }
}
