/*
 * Counts down the moves left in a level, shows the count in a UI Text, plays a tick sound on the
 * last few moves and calls Game.instance.Lose() at zero. Reset is static but writes through the
 * instance stored in Start, so Start must run before any other call to Reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownMoves : MonoBehaviour {

    public static CountDownMoves countDown;
    public static int numMoves;
    public AudioClip soundTick;
    public static int ticked;
    public GameObject text;

    void Start()
    {
        countDown = this;
        Reset();
	}

    public static void Reset(int num = 10)
    {
        numMoves = num;
        ticked = 3;
        countDown.text.gameObject.GetComponent<Text>().text = numMoves.ToString();
    }

    public void Moved()
    {
        numMoves--;
        text.GetComponent<Text>().text = numMoves.ToString();
        // ticked starts at 3 and drops by one with each tick, so a tick sounds once each at 3, 2,
        // 1 and 0 moves left.
        if (numMoves <= ticked)
        {
            ticked--;
            Game.instance.GetComponent<AudioSource>().PlayOneShot(soundTick);
        }
        if (numMoves <= 0)
        {
            Game.instance.Lose();
        }
    }
}
