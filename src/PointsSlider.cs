/*
 * Animates a points bar and lights stars as it fills. Reset sets the speed, value, max and the
 * stars lit for the start value. UpdateSlider then animates toward a new point total.
 * UpdateMaxSlider changes the max and recounts the lit stars. During the animation, stars are
 * added as Globals.CalculateStars of the filled fraction rises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointsSlider : MonoBehaviour
{
    public GameObject sliderObject;
    public GameObject handle;

    public static PointsSlider slider;

    private float value;
    public float maxValue;

    public GameObject[] stars;
    public Sprite activeStar;
    public Sprite inActiveStar;

    /// <summary>
    /// Set only by Reset, so Reset must run before any animation or the step stays 0.
    /// </summary>
    private float speed;
    /// <summary>
    /// The number of stars lit so far. SliderAnimation lights only the stars above it.
    /// </summary>
    private int numStars;

    private void Awake()
    {
        InitSlider();
    }

    private void InitSlider()
    {
        slider = this;
        UpdateSprites();
        sliderObject.GetComponent<Slider>().value = SaveLoad.savedUser.GetPercentToNextPiece();
    }

    public void UpdateSlider(int num)
    {
        value = num;
        UpdateSprites();
        StartCoroutine(SliderAnimation());
    }

    public void UpdateMaxSlider(int num)
    {
        maxValue = num;
        sliderObject.GetComponent<Slider>().maxValue = maxValue;

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].GetComponent<Image>().sprite = inActiveStar;
        }
        // Unlit stars are reset first and then the first numStars are lit, so lowering the max can
        // both add and remove stars.
        numStars = Globals.CalculateStars(value / maxValue);
        for (int i = 0; i < numStars; i++)
        {
            AddStar(i);
        }

        StartCoroutine(SliderAnimation());
    }

    public void AddStar(int numStar)
    {
        stars[numStar].GetComponent<Image>().sprite = activeStar;
    }

    public void UpdateSprites()
    {

    }

    private IEnumerator SliderAnimation()
    {

        // MoveTowards clamps, so the bar ends exactly on value and the loop stops.
        while (sliderObject.GetComponent<Slider>().value != value)
        {
            float step = speed * Time.deltaTime;
            sliderObject.GetComponent<Slider>().value =
                Mathf.MoveTowards(sliderObject.GetComponent<Slider>().value, value, step);

            int newNumStars = Globals.CalculateStars(sliderObject.GetComponent<Slider>().value / maxValue);
            // Lights each star between the old count and the new one, e.g. from 1 to 3 it lights
            // stars 1 and 2.
            for (int i = numStars; i < newNumStars; i++)
            {
                AddStar(i);
                numStars = newNumStars;
            }

            yield return null;
        }
    }

    public void Reset(int value, int maxValue, float speed=5f)
    {
        this.speed = speed;
        this.value = value;

        numStars = 0;

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].GetComponent<Image>().sprite = inActiveStar;
        }
        // Both values are ints, so the float cast keeps the fraction. Without it, 3 of 10 would
        // give 0.
        int resetStars = Globals.CalculateStars((float)value / maxValue);
        for (int i = 0; i < resetStars; i++)
        {
            AddStar(i);
        }

        this.maxValue = maxValue;
        sliderObject.GetComponent<Slider>().value = value;
        sliderObject.GetComponent<Slider>().maxValue = maxValue;
    }
}
