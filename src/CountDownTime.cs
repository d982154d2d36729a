/*
 * Runs a countdown timer each frame while the game is not paused, shows it with two decimals,
 * plays a tick over the last seconds and calls Game.instance.Lose() when it reaches zero. Reset is
 * static and writes through the instance stored in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownTime : MonoBehaviour
{

    public static CountDownTime countDown;
    public static float timer;
    public AudioClip soundTick;
    public static int ticked;
    public GameObject text;

    void Start()
    {
        countDown = this;
        Reset();
    }

    private void Update()
    {
        if (!Game.paused)
        {
            timer -= Time.deltaTime;
            text.GetComponent<Text>().text = timer.ToString("0.00");
            // ticked starts at 10 and follows the timer down, so ticks sound as it passes 10, 9, …
            // 0, with at most one tick per frame.
            if (timer <= ticked)
            {
                ticked--;
                Game.instance.GetComponent<AudioSource>().PlayOneShot(soundTick);
            }
            if (timer <= 0)
            {
                text.GetComponent<Text>().text = "0.00";
                Game.instance.Lose();
            }
        }
    }

    public static void Reset(float time = 60f)
    {
        timer = time;
        ticked = 10;
        countDown.text.GetComponent<Text>().text = timer.ToString("0.00");
    }

}
