/*
 * Collects one line of end text from each player in turn while the game is in CharSelect. onSubmit
 * copies the input field's text and raises didSubmit; the next Update consumes that flag, appends
 * the text to textForEnd, clears the field and moves playerTurn on. After the last player, by
 * GameManager's player count, the list goes to GameManager and GetReady is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{
    public InputField nameField;
    public Text whatPlayerisTyping1;
    public Text whatPlayerisTyping2;
    public Text whatPlayerisTyping3;
    public Text whatPlayerisTyping4;
    public string play1Text;
    public string endText;

    //List for Players End statments
    public List<string> textForEnd = new List<string>();


    /// <summary>
    /// Current 1-based player whose text is awaited; it selects which block in Update reacts to a
    /// submit.
    /// </summary>
    public int playerTurn = 1;

    /// <summary>
    /// Set by onSubmit and cleared by the block that consumes it, so each submit is stored once.
    /// </summary>
    bool didSubmit = false;

    // Update is called once per frame
    void Update()
    {

        if (GameManager.GM.GetState() == GS.CharSelect)
        {
            //tell player 1 to input text
            //store the input
            if (playerTurn == 1)
            {
                whatPlayerisTyping1.text = "Player One Type your Text";
                if (didSubmit == true)
                {
                    didSubmit = false;
                    textForEnd.Add(play1Text);
                    nameField.text = "";
                    // The turn-2 block below runs in this same frame, but didSubmit is already
                    // false, so it only updates its prompt.
                    playerTurn += 1;
                }
            }
            // repeat the above for all players until # players is met
            if (playerTurn == 2)
            {
                whatPlayerisTyping2.text = "Player Two Type your Text";
                if (didSubmit == true)
                {
                    didSubmit = false;
                    textForEnd.Add(play1Text);
                    nameField.text = "";
                    // With two players this is false, so player two's text ends entry; with three
                    // or four the turn moves on.
                    if (GameManager.GM.GetNumPlayers() > 2)
                    {
                        playerTurn += 1;
                    }
                    else
                    {
                        // The list is handed over before GetReady, so it already holds every
                        // player's text in turn order.
                        GameManager.GM.getDatafromList(textForEnd);
                        GameManager.GM.GetReady();
                    }
                }
            }
            if (playerTurn == 3)
            {
                whatPlayerisTyping3.text = "Player Three Type your Text";
                if (didSubmit == true)
                {
                    didSubmit = false;
                    textForEnd.Add(play1Text);
                    nameField.text = "";
                    if (GameManager.GM.GetNumPlayers() > 3)
                    {
                        playerTurn += 1;
                    }
                    else
                    {
                        GameManager.GM.getDatafromList(textForEnd);
                        GameManager.GM.GetReady();
                    }
                }
            }
            if (playerTurn == 4)
            {
                whatPlayerisTyping4.text = "Player Four Type your Text";
                if (didSubmit == true)
                {
                    didSubmit = false;
                    textForEnd.Add(play1Text);
                    nameField.text = "";
                    GameManager.GM.getDatafromList(textForEnd);
                    GameManager.GM.GetReady();

                }
            }

        }
    }
    //gets the input and stores it in Play1Text
    public void onSubmit()
    {
        // Update, not this method, stores the text, so the submit is processed on the next frame.
        didSubmit = true;
        play1Text = nameField.text;
        Debug.Log("player " + playerTurn + " text" + play1Text);
    }
    //loads the scene
    public void LoadScene(int level)
    {
        Application.LoadLevel(level);
    }
}
