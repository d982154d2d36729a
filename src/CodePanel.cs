/*
 * Runs the unlock-code dialog. CodePanelLoad shows it, and its toggles switch language as the
 * first-run picker does. OK compares the typed text with Globals.code. On a match it calls
 * CodeRight, hides every active LockNew object and closes. On a miss it turns the wrong-code label
 * red.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameAnalyticsSDK;

public class CodePanel : MonoBehaviour {

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {


	}

	public void CodePanelLoad(){
        gameObject.SetActive(true);
        GetComponent<Animator>().SetBool("remove", false);
        Globals.LoadAllText();
	}

	public void ChooseLanguageToggle(int num){
		SaveLoad.savedUser.language = num;
		
		Globals.LoadAllText();
		SaveLoad.Save();
	}

	public void OkButton(){
		GameObject textobject = transform.FindChild("Container").FindChild("InputField").gameObject;
        string enteredCode = textobject.GetComponent<InputField>().text;
        // Only the typed text is lowercased, so a Globals.code holding capitals can never match.
        if (enteredCode.ToLower() == Globals.code){
            GameAnalytics.NewDesignEvent("Code:Right");
			SaveLoad.savedUser.CodeRight();
            foreach (GameObject g in GameObject.FindObjectsOfType(typeof(GameObject))) {
                if (g.name == "LockNew")
                    g.SetActive(false);
            }

			Close ();
		}
		else{
			GameObject t = transform.FindChild("Container").FindChild("Text_wrong code").gameObject;
			t.GetComponent<Text> ().color = Color.red;
            GameAnalytics.NewDesignEvent("Code:Wrong");
		}
	}

    public void Close() {
        GetComponent<Animator>().SetBool("remove", true);
        // Deactivation is delayed 0.2 seconds so the remove animation can play first.
        Invoke("CloseDelay", 0.2f);
    }

    public void CloseDelay() {
        gameObject.SetActive(false);
    }
}
