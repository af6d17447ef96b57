using UnityEngine;
using UnityEngine.UI;

public class GetInput : MonoBehaviour
{

    public string pl1 = "Player One";
    public string pl2 = "Player Two";
    public string pl3 = "Player Three";
    public string pl4 = "Player Four";


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 100, 90), pl1 + "Please Enter Your Text");
        print("working");
    }
}
