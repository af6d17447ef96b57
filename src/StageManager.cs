/*
 * Runs the ready-up, countdown and side-scrolling phases, keyed on GameManager's state.
 * SlideCamToStart eases the camera back to x 0 around calls to GetReady, which activates the right
 * number of players and shows instructions. In Ready, each player's A or B button sets a flag,
 * absent players count as ready, and once all four flags hold a countdown moves GameManager to
 * playing. In Playing, the camera scrolls right, players left behind or fallen below it are
 * deactivated with a death sound, and with three or more out the remaining active player wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageManager : MonoBehaviour
{
    public static StageManager SM;
    public GameObject stage;
    public Camera cam;
    private GS state;
    public Text readyText;
    /// <summary>
    /// Keeps the countdown from being started again on later frames while all ready flags stay
    /// true; GetReady clears it.
    /// </summary>
    public bool starting = false;
    /// <summary>
    /// Gates ready-up polling in Update; SlideCamToStart sets it true after the camera slide.
    /// </summary>
    private bool interactable = true;
    private bool move;
    private float rightBound;
    private int segment;
    public float speed = 3f;

    //ready-up bools
    private bool p1ready = false;
    private bool p2ready = false;
    private bool p3ready = false;
    private bool p4ready = false;

   
    //player objects
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;

    // Use this for initialization
    void Start()
    {
        // Other scripts reach this instance through the static SM; the last instance to run Start
        // is the one kept.
        SM = this;
        string[] inputNames = Input.GetJoystickNames();
        Debug.Log(inputNames);
        for (int i = 0; i < inputNames.Length; i++)
        {
            Debug.Log(i + "\t" + inputNames[i]);
        }
        segment = 0;
        move = false;
        readyText.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        rightBound = cam.transform.position.x;
        if (GameManager.GM.GetState() == GS.Ready && interactable)
        {
            Debug.Log("ready?");
            #region ready up
            if (Input.GetButtonDown("P1 B")|| Input.GetButtonDown("P1 A"))
            {
                p1ready = true;
                Debug.Log("P1 ready!");
            }
            if (Input.GetButtonDown("P2 B") || Input.GetButtonDown("P2 A"))
            {
                p2ready = true;
                Debug.Log("P2 ready!");
            }
            // Slots beyond the player count are marked ready every frame; with two players, for
            // example, only P1 and P2 need to press a button.
            if (Input.GetButtonDown("P3 B") || Input.GetButtonDown("P3 A") || GameManager.GM.numPlayers<3)
            {
                p3ready = true;
                Debug.Log("P3 ready!");
            }
            if (Input.GetButtonDown("P4 B") || Input.GetButtonDown("P4 A") || GameManager.GM.numPlayers<4)
            {
                p4ready = true;
                Debug.Log("P4 ready!");
            }
            #endregion
            //will start game after readying up
            if (p1ready && p2ready && p3ready && p4ready && !starting)
            {
                StartCoroutine(countdown());
                starting = true;
            }
        }

        //if the game is currently in the play state
        if (GameManager.GM.GetState() == GS.Playing)
        {
            
            //continuously scroll the camera
            if (cam.transform.position.x < 235)
                cam.transform.Translate(Vector3.right * speed * Time.deltaTime);

            // if player 1 is active:
            if (p1.activeSelf)
            {
                // if they're not on the screen: take them out of the game
                if (!checkBounds(p1))
                {
                    AudioController.AC.playDeath();
                    p1.SetActive(false);
                   
                }
            }
            // player 2
            if (p2.activeSelf)
            {
                if (!checkBounds(p2))
                {
                    AudioController.AC.playDeath();
                    p2.SetActive(false);
                }
            }
            // player 3
            if (p3.activeSelf)
            {
                if (!checkBounds(p3))
                {
                    AudioController.AC.playDeath();
                    p3.SetActive(false);
                  
                }
            }

            // player 4
            if (p4.activeSelf)
            {
                if (!checkBounds(p4))
                {
                    AudioController.AC.playDeath();
                    p4.SetActive(false);
                }
            }
            // get a list of all players
            GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
            
            int playersOut = 0;

            //adding up all players out of the game
            if (!p1.activeInHierarchy)
            { playersOut++; }

            if (!p2.activeInHierarchy)
            { playersOut++; }

            if (!p3.activeInHierarchy)
            { playersOut++; }

            if (!p4.activeInHierarchy)
            { playersOut++; }

            //if three players are out, the remaining active is the winner
            if (playersOut >= 3)
            {
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i].activeSelf)
                    {
                   
                        GameManager.GM.Win(players[i], false);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Clears all four ready flags and the starting guard, enables P1 and P2 always and P3 and P4
    /// only when the count reaches three or four, and shows the instructions.
    /// </summary>
    private void GetReady()
    {
        state = GameManager.GM.GetState();
        Debug.Log(GameManager.GM.GetNumPlayers());

        //reset readyUp bools
        p1ready = false;
        p2ready = false;
        p3ready = false;
        p4ready = false;
        //activate only the necessary players
        p1.SetActive(true);
        p2.SetActive(true);
        p3.SetActive(GameManager.GM.GetNumPlayers()>=3);
        p4.SetActive(GameManager.GM.GetNumPlayers()>=4);

        //activate the text (announce instructions)
        readyText.text = "All players must jump or punch to continue!";
        readyText.enabled = true;

        starting = false;
    }

    /// <summary>
    /// Counts down in one-second steps; StartPlay is called as Go! appears, so scrolling begins
    /// while Go! is still shown, and the text hides a second later.
    /// </summary>
    IEnumerator countdown()
    {
        readyText.text = "3";
        yield return new WaitForSeconds(1);
        readyText.text = "2";
        yield return new WaitForSeconds(1);
        readyText.text = "1";
        yield return new WaitForSeconds(1);
        readyText.text = "Go!";
        GameManager.GM.StartPlay();
        yield return new WaitForSeconds(1);
        readyText.enabled = false;
        yield break;
    }

    // given a player "player", will return false if this player is offscreen
    //slight leeway built into both x and y axis

    private bool checkBounds(GameObject player)
    {
        // A player is out only when more than 10 units left of the camera center or more than 6
        // below it; being ahead of or above the camera never removes them.
        if (player.transform.position.x < cam.transform.position.x -10 ||
            player.transform.position.y < cam.transform.position.y -6)
        {
            return false;
        }
        
        return true; 
    }

    private void GenerateObstacles()
    {

    }

    /// <summary>
    /// Calls GetReady before and after the slide, so player objects and instructions appear at once
    /// and any ready flag set during the slide is cleared.
    /// </summary>
    public IEnumerator SlideCamToStart()
    {
        GetReady();
        float startTime = Time.time;
        float velocity = 0.0F;
        float result;
        // Cameras left or right of 0 slide back; one already at 0 skips the slide.
        while ((cam.transform.position.x != 0) && (Time.time - startTime < 5))
        {
            // Smooth time of 1 second; because SmoothDamp approaches 0 gradually, the 5-second
            // limit ends the loop if x never becomes exactly 0.
            result = Mathf.SmoothDamp(cam.transform.position.x, 0, ref velocity, 1f);
            cam.transform.position = new Vector3(result,
                cam.transform.position.y, cam.transform.position.z);
            yield return null;
        }
        interactable = true;
        GetReady();
        yield break;
    }
}
