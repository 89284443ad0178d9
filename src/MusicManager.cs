/*
 * Plays a given AudioSource only when the saved sound preference is on.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

    public AudioClip atmCardOut;

    public static void playSound(AudioSource source)
    {
        if(PlayerPrefs.GetInt("isSoundEnable", 1) == 1)
        source.Play();
    }
}
