using UnityEngine;

public class BGSoundSingleton : MonoBehaviour
{

   private static BGSoundSingleton instance = null;
   void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    // Use this for initialization
    void Awake()
    {
        // The first instance plays the music; copies from reloaded scenes destroy themselves so
        // the music never doubles.
        if (instance == null)
        {
            instance = this;
         GetComponent<AudioSource>().Play();
        } else if (instance != this) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// Stop the BG music.
    /// </summary>
    public void stopBGMusic()
    {
        GetComponent<AudioSource>().Stop();
    }


    public void playBGSound()
    {
        GetComponent<AudioSource>().Play();
    }

}
