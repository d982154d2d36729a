/*
 * Handles name entry after the language picker. Enabling the panel clears its label and refreshes
 * translations. OK stores the typed name, saves, closes and updates the menu's user label.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterNamePanel : MonoBehaviour {
    public Text enterNameText;
	// Use this for initialization
	void OnEnable () {
        GetComponent<Animator>().SetBool("remove", false);
        enterNameText.text = "";
        Globals.LoadAllText();
	}
	
	// Update is called once per frame
	void Update () {


	}

	public void EnterNameLoad(){

	}

	public void EnterNameOkButton(){
        SaveLoad.savedUser.name = enterNameText.GetComponent<Text>().text;


        // Clearing isNew before the save stops MenuScript.Start from reopening the language
        // picker.
        SaveLoad.savedUsers.isNew = false;
        SaveLoad.Save ();
        EnterNameClose();
        MenuScript.instance.LoadCurrentUserButtonText();
    }

    public void EnterNameClose() {
        GetComponent<Animator>().SetBool("remove", true);
        Invoke("EnterNameCloseDelay", 0.2f);
    }

    public void EnterNameCloseDelay() {
        gameObject.SetActive(false);
    }
}
