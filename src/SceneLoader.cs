using UnityEngine;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{

    //loads scene from level

    public void LoadScene(int level)
    {
        
        // level is a build index in the scene list.
        Application.LoadLevel(level); 
    }

    //quits game from menu
    public void Quit()
    {
        Application.Quit();
        Debug.Log ("ThisQuitApp");
    }
}
