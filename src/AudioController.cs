/*
 * Awake publishes the instance as AC, through which callers play the death clip once.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController AC;
    public AudioSource source;
    public AudioClip death;

    void Awake()
    {
        AC = this;
    }

    //plays the death sound once
    public void playDeath()
    {
        source.PlayOneShot(death);
    }
}
