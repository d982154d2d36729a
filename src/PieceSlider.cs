/*
 * Shows progress toward the next unlocked piece. The handle shows the current piece and the target
 * shows the next one. Awake stores the instance and sets the slider straight to the saved percent.
 * UpdateSlider sets the new target, swaps the sprites if the piece number changed, and then
 * animates the slider toward the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PieceSlider : MonoBehaviour
{
    public GameObject sliderObject;
    public GameObject handle;
    public GameObject target;
    public Sprite[] pieces;

    public static PieceSlider slider;

    private float animValue;
    private int numPiece;

    private void Awake()
    {
        InitSlider();
    }

	private void InitSlider() {
        slider = this;
        UpdateSprites();
        sliderObject.GetComponent<Slider>().value = SaveLoad.savedUser.GetPercentToNextPiece();
    }

    public void UpdateSlider()
    {
        animValue = SaveLoad.savedUser.GetPercentToNextPiece();
        UpdateSprites();
        StartCoroutine(SliderAnimation());
    }

    public void UpdateSprites()
    {
        // numPiece starts at 0, so when the saved piece is 0 the first call changes nothing and
        // the scene's sprites stay as they are.
        if (numPiece != SaveLoad.savedUser.GetNumPiece())
        {
            // A new piece restarts the bar at 0, so the animation fills it from empty toward the
            // new percent.
            sliderObject.GetComponent<Slider>().value = 0;
            numPiece = SaveLoad.savedUser.GetNumPiece();
            handle.GetComponent<Image>().sprite = pieces[numPiece];
            // Piece 5 has no next piece, so the target is hidden. Below that, pieces must hold
            // numPiece + 1.
            if (numPiece != 5)
            {
                target.SetActive(true);
                target.GetComponent<Image>().sprite = pieces[numPiece + 1];
            }
            else
            {
                target.SetActive(false);
            }
        }
    }

    private IEnumerator SliderAnimation()
    {
        while (sliderObject.GetComponent<Slider>().value != animValue)
        {

            // 0.1 slider units per second, so moving from 0 to 0.5 takes 5 seconds.
            float speed = 0.1f;
            float step = speed * Time.deltaTime;
            sliderObject.GetComponent<Slider>().value =
                Mathf.MoveTowards(sliderObject.GetComponent<Slider>().value, animValue, step);

            yield return null;
        }
    }
}
