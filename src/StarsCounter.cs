/*
 * Shows the current user's star total and, on update, counts up to the new total at one star per
 * 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StarsCounter : MonoBehaviour {

    public GameObject text;
    int numStars;
    float animValue;

    public static StarsCounter counter;

	void Start () {
        InitCounter();
	}

    /// <summary>
    /// Sets the static counter and shows the total at once, without animation.
    /// </summary>
    public void InitCounter() {
        counter = this;
        numStars = SaveLoad.savedUser.GetNumStars();
        text.GetComponent<Text>().text = numStars.ToString();
    }

    public void UpdateCounter () {
        animValue = SaveLoad.savedUser.GetNumStars();
        StartCoroutine(CounterAnimation());
    }

    IEnumerator CounterAnimation() {
        // Going from 12 to 15 takes three steps, about 0.3 seconds.
        while(numStars != animValue) {
            numStars++;
            text.GetComponent<Text>().text = numStars.ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }
}
