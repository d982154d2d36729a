using UnityEngine;

public class MenuSounds : MonoBehaviour {
    public static MenuSounds sounds;
    public AudioClip buttonClick;
    // Use this for initialization
	void Awake () {
        sounds = this;
	}
	
	// Update is called once per frame
	void Update () {

	}

    public static void ClickSound(){
        sounds.GetComponent<AudioSource>().PlayOneShot(sounds.buttonClick);
    }



}
