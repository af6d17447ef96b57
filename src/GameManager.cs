using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the game's state and the players' end statements; the winner's statement is shown on winText.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager GM;
    public int numPlayers = 2;
    public Text winText;

    //players end statements, in seat order
    public List<string> endStatements = new List<string>();

    // The title is a scene of its own, so the stage starts at CharSelect.
    private GS state = GS.CharSelect;

    void Awake()
    {
        GM = this;
    }

    public GS GetState()
    {
        return state;
    }

    public int GetNumPlayers()
    {
        return numPlayers;
    }

    //stores the players text
    public void getDatafromList(List<string> list)
    {
        endStatements = new List<string>(list);
    }

    //ready-up, after the camera slides back to the start
    public void GetReady()
    {
        state = GS.Ready;
        StartCoroutine(StageManager.SM.SlideCamToStart());
    }

    public void StartPlay()
    {
        state = GS.Playing;
    }

    //shows the winning seat's statement
    public void Win(GameObject player, bool fail)
    {
        state = fail ? GS.Fail : GS.Win;
        GameObject[] seats = { StageManager.SM.p1, StageManager.SM.p2, StageManager.SM.p3, StageManager.SM.p4 };
        winText.text = endStatements[System.Array.IndexOf(seats, player)];
    }
}
