/*
 * Keeps one music player alive across scene loads and adds each frame's time to the current user's
 * play time. Its static methods fade the music on its AudioSource, either starting it or pausing
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyUnitySingleton : MonoBehaviour {

    private static MyUnitySingleton instance = null;

    void Awake() {
        // A copy that arrives with a later scene destroys itself, so only the first instance keeps
        // playing.
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        // The listener volume is the sound setting; the music has its own.
        GetComponent<AudioSource>().ignoreListenerVolume = true;
    }

	void Update () {
        SaveLoad.savedUser.timePlayed += Time.deltaTime;
	}

    /// <summary>
    /// Requires Awake to have run, since instance is null until then.
    /// </summary>
    public static void Pause() {
        instance.StartCoroutine(instance.PauseAnimation());
    }

    public static void Play() {
        instance.StartCoroutine(instance.PlayAnimation());
    }

    IEnumerator PauseAnimation() {
        while (gameObject.GetComponent<AudioSource>().volume != 0) {
            float speed = 0.5f;
            // At 0.5 volume per second, a full fade from 1 to 0 takes two seconds.
            float step = speed * Time.deltaTime;
            gameObject.GetComponent<AudioSource>().volume = Mathf.MoveTowards(gameObject.GetComponent<AudioSource>().volume, 0, step);
            yield return null;
        }
        gameObject.GetComponent<AudioSource>().Pause();
    }

    IEnumerator PlayAnimation() {
        if (!gameObject.GetComponent<AudioSource>().isPlaying) {
            gameObject.GetComponent<AudioSource>().Play();
            while (gameObject.GetComponent<AudioSource>().volume != 1) {
                float speed = 0.5f;
                float step = speed * Time.deltaTime;
                gameObject.GetComponent<AudioSource>().volume = Mathf.MoveTowards(gameObject.GetComponent<AudioSource>().volume, 1, step);
                yield return null;
            }
        }
    }
}
