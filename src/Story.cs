/*
 * Leaves the story scene for ChooseMap after 11.5 seconds, unless ChooseMap is already loaded.
 */
using UnityEngine;

public class Story : MonoBehaviour {

    public GameObject slider;

	void Start () {
        Invoke("GoToScene", 11.5f);
	}

    void Update () {
    }

    void Move() {
    }

    private void GoToScene() {
        if (Application.loadedLevelName != "ChooseMap")
        {
            Application.LoadLevel("ChooseMap");
        }
    }
}
