/*
 * Runs the main menu. Start publishes the instance that the language and name panels use, then
 * checks the expiry date. Before expiry it applies the sound setting and shows either the current
 * user's name or, for a new save, the language picker. ResetGame reloads the saves and restarts
 * first-run setup.
 */
using UnityEngine;
using System;

using UnityEngine.UI;

public class MenuScript : MonoBehaviour {
    public static MenuScript instance;

    public GameObject chooseLanguagePanel;
    public GameObject enterNamePanel;
    public GameObject selectPlayerPanel;
    public GameObject BetaExpirePanel;
    public GameObject infoPanel;
    Vector2 selectPlayerTogglesSize;
    float selectPlayerTogglesHeight;
    public GameObject currentUserButtonText;
    public Sprite[] pieces;
    // Use this for initialization
    void Start () {
        instance = this;
        if (System.DateTime.Today < Globals.expireDate) {
            // The soundOn flag converts to 0 or 1, muting or restoring all audio.
            AudioListener.volume = System.Convert.ToInt32(SaveLoad.savedUser.soundOn);

            if (!SaveLoad.savedUsers.isNew) {
                LoadCurrentUserButtonText();
            }
            else {
                chooseLanguagePanel.SetActive(true);
            }
            Globals.LoadAllText();
        }
        else {
            BetaExpiredLoad();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // The Android back key closes the player selector if it is open and quits otherwise.
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyDown(KeyCode.Escape)) {
            if (selectPlayerPanel.activeSelf)
                selectPlayerPanel.GetComponent<SelectPlayerPanel>().SelectPlayerClose();
            else
                Application.Quit();
        }

    }

    public void ResetGame() {
        // Saving is switched off while the saves are reloaded, then switched back on.
        SaveLoad.isSaving = false;
        SaveLoad.savedUsers = SaveLoad.Load();
        SaveLoad.isSaving = true;
        chooseLanguagePanel.SetActive(true);
    }
    public void LoadCurrentUserButtonText() {
        currentUserButtonText.GetComponent<Text>().text = SaveLoad.savedUser.GetName();
    }

	public void PlayButton(){
		if (Application.loadedLevelName != "ChooseMap") 
			Application.LoadLevel("ChooseMap");
	}

    public void FacebookButton() {
        Application.OpenURL("https://www.facebook.com/ChessWorldApp"); 
    }
	

	public void BetaExpiredLoad(){
		BetaExpirePanel.SetActive (true);
	}
}
