/*
 * Loads the game texts and shows the splash for three seconds. It then waits for the fade-out
 * length that EndFade returns and loads scene index 1.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

    IEnumerator Start()
    {
        if (Globals.debug) {
            Globals.Debug();
        }

        Globals.LoadAllText();

        yield return new WaitForSeconds(3);
        float fadeTime = GetComponent<Fading>().EndFade();
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel(1);
    }
}
