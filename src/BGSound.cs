/*
 * Keeps one set of audio sources alive across scene loads as a singleton, with simple play and
 * stop calls for the background, play-area and button sounds.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{

    public AudioSource BackGroundSound;
    public AudioSource BTSound;
    public AudioSource Playarea;
    public AudioSource CheckPoint;
    public AudioSource StarSound;
    public AudioSource Victory;

    private static BGSound instance = null;

    public static BGSound Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // A second copy, such as one in a reloaded scene, destroys its whole GameObject so that
        // Instance keeps pointing to the first.
        if (null != instance && instance != this)
        {

            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void bgPlay()
    {
        BackGroundSound.Play();
    }

    public void bgStop()
    {
        BackGroundSound.Stop();
    }

    public void playAreaPlay()
    {
        Playarea.Play();
    }

    public void playAreaStop()
    {
        Playarea.Stop();
    }

    public void BTEffect()
    {
        BTSound.Play();
    }

}
