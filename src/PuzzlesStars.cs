/*
 * Shows the puzzle stars still left. Awake stores the instance, RemoveStar dims the last lit star
 * and Reset lights all of them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzlesStars : MonoBehaviour
{
    public static PuzzlesStars puzzlesStars;

    public static int numStars = 3;

    public GameObject[] stars;
    public Sprite activeStar;
    public Sprite inActiveStar;

    private void Awake()
    {
        puzzlesStars = this;
    }

    public static void RemoveStar()
    {
        // Decrementing first gives the index of the last lit star, e.g. 3 stars left dims index 2.
        numStars--;
        puzzlesStars.stars[numStars].GetComponent<Image>().sprite = puzzlesStars.inActiveStar;
    }

    public static void Reset()
    {
        for (int i = 0; i < puzzlesStars.stars.Length; i++)
        {
            puzzlesStars.stars[i].GetComponent<Image>().sprite = puzzlesStars.activeStar;
        }

        // Reset lights every star but sets the count to 3, so the stars array is expected to hold
        // 3.
        numStars = 3;
    }
}
