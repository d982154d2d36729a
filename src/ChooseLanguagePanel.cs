/*
 * Runs the first-launch language picker. Each toggle stores a language index on the saved user,
 * redraws every tagged text and saves. OK logs the choice, opens the name panel through
 * MenuScript, then closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class ChooseLanguagePanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Clearing remove on start keeps the panel from showing in its closing state.
        GetComponent<Animator>().SetBool("remove", false);
        Globals.LoadAllText();
	}
	
	// Update is called once per frame
	void Update () {


	}

    public void ChooseLanguageToggle(int num){
        SaveLoad.savedUser.language = num;

        Globals.LoadAllText();
        SaveLoad.Save();
    }

    public void ChooseLanguageOkButton() {
        GameAnalytics.NewDesignEvent("Settings:SetLanguage", SaveLoad.savedUser.language);
        MenuScript.instance.enterNamePanel.SetActive(true);
        ChooseLanguageClose();
    }

    public void ChooseLanguageClose() {
        GetComponent<Animator>().SetBool("remove", true);
        Invoke("ChooseLanguageCloseDelay", 0.2f);
    }

    public void ChooseLanguageCloseDelay() {
        gameObject.SetActive(false);
    }
}
