/*
 * Holds the game's sound clips and plays them through this object's AudioSource. Awake stores the
 * instance so any script can call Sounds.instance.Play.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public static Sounds instance;

    public AudioClip winSound;

    public AudioClip smallExplosionSound;
    public AudioClip explosionSound;
    public AudioClip largeExplosionSound;

    public AudioClip timeTrialWinSound;

    public AudioClip checkSound;

    public AudioClip promotionSound;
    public AudioClip castlingSound;
    
    public AudioClip sound3;
    public AudioClip sound2;
    public AudioClip sound1;
    public AudioClip soundGo;


    private void Awake()
    {
        instance = this;
    }

    public void Play(AudioClip sound)
    {
        // PlayOneShot lets sounds overlap instead of cutting off one that is playing.
        GetComponent<AudioSource>().PlayOneShot(sound);
    }
}
