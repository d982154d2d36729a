/*
 * Shows and applies per-user settings. Opening pauses the game and sets every toggle from the
 * current user. Each toggle handler writes its value into that user, applies it at once and saves
 * the profiles. Closing unpauses the game and deactivates the panel after the 0.2 second "remove"
 * animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

class SettingsPanel : MonoBehaviour {

    public GameObject[] piecesToggles;
    public GameObject[] languageToggles;

    public GameObject soundToggle;
    public GameObject musicToggle;
    public GameObject autoToggle;

    public void SettingsLoad() {
        gameObject.SetActive(true);
        Game.paused = true;
        GetComponent<Animator>().SetBool("remove", false);

        // The stored piece style and language are used directly as array indices, so each must be
        // below its toggle count.
        piecesToggles[SaveLoad.savedUser.pieces].GetComponent<Toggle>().isOn = true;
        languageToggles[SaveLoad.savedUser.language].GetComponent<Toggle>().isOn = true;

        soundToggle.GetComponent<Toggle>().isOn = SaveLoad.savedUser.soundOn;
        musicToggle.GetComponent<Toggle>().isOn = SaveLoad.savedUser.musicOn;
        autoToggle.GetComponent<Toggle>().isOn = SaveLoad.savedUser.autoOn;

        // Texts are reloaded so the panel shows them in the saved language.
        Globals.LoadAllText();
    }

    public void SettingsClose() {
        Game.paused = false;
        GetComponent<Animator>().SetBool("remove", true);
        Invoke("SettingsCloseDelay", 0.2f);
    }

    public void SettingsCloseDelay() {
        gameObject.SetActive(false);
    }

    public void PiecesToggle(int num) {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Settings:ChangePieces" + num.ToString());

        SaveLoad.savedUser.pieces = num;
        CellObject.ChangeSprites();
        SaveLoad.Save();
    }

    public void LanguagesToggle(int num) {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Settings:ChangeLanguage" + num.ToString());

        SaveLoad.savedUser.language = num;
        Globals.LoadAllText();
        SaveLoad.Save();
    }

    public void MusicToggle() {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Settings:musicOn");

        SaveLoad.savedUser.musicOn = musicToggle.GetComponent<Toggle>().isOn;
        SaveLoad.Save();

        // The music is faded in or out on the persistent music source, which the sound setting's
        // listener volume leaves alone.
        if (SaveLoad.savedUser.musicOn) {
            MyUnitySingleton.Play();
        }
        else {
            MyUnitySingleton.Pause();
        }
    }

    public void SoundToggle() {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Settings:soundOn");

        SaveLoad.savedUser.soundOn = soundToggle.GetComponent<Toggle>().isOn;
        AudioListener.volume = Convert.ToInt32(SaveLoad.savedUser.soundOn);

        SaveLoad.Save();
    }

    public void AutoToggle() {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Settings:autoOn");

        SaveLoad.savedUser.autoOn = autoToggle.GetComponent<Toggle>().isOn;
        SaveLoad.Save();
    }
}
