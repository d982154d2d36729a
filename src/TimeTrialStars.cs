/*
 * Lights the time trial stars one at a time. Awake stores the instance and sets the count to zero,
 * AddStar lights the next star and Reset dims them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeTrialStars : MonoBehaviour
{
    public static TimeTrialStars timeTrialStars;

    public static int numStars;
    
    public GameObject[] stars;
    public Sprite activeStar;
    public Sprite inActiveStar;

    private void Awake()
    {
        timeTrialStars = this;
        numStars = 0;
    }

    private void Update()
    {

    }

    public static void AddStar()
    {
        // Lights the star at the current count and then advances, so calls light index 0, 1, 2 and
        // so on. A call past the last star throws.
        timeTrialStars.stars[numStars].GetComponent<Image>().sprite = timeTrialStars.activeStar;
        numStars++;
    }

    public static void Reset()
    {
        for (int i = 0; i < timeTrialStars.stars.Length; i++)
        {
            timeTrialStars.stars[i].GetComponent<Image>().sprite = timeTrialStars.inActiveStar;
        }

        numStars = 0;
    }
}
