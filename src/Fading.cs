/*
 * Fades the splash out. EndFade starts lowering the alpha of the Image on this object to 0 and
 * returns how many seconds that takes, so the splash can wait for it before the menu loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fading : MonoBehaviour {

    public float fadeSpeed = 0.8f;
    bool fading;

    public float EndFade () {
        fading = true;
        return 1 / fadeSpeed;
    }

    void Update () {
        if (fading) {
            Color color = GetComponent<Image>().color;
            color.a = Mathf.MoveTowards(color.a, 0, fadeSpeed * Time.deltaTime);
            GetComponent<Image>().color = color;
        }
    }
}
