/*
 * Drives a map scene. Start registers the instance, fills the package buttons with earned stars
 * and cups, then prepares the hidden level panel. The static numMap, numPackage and panelPageNum
 * survive scene loads, so returning from the Game scene with numPackage set reopens the same
 * panel. Level and mode choices go to Game through its static fields before the Game scene loads.
 * Packages from index 3 onward, and maps after the first, open the code panel unless the user has
 * the full version.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Holds saved progress for one map. stars is indexed by package, then by problem. timeTrial and
/// playChess hold one count per package; LevelsInit treats 3 as a full play-chess score.
/// </summary>
[System.Serializable]
public class MapSave {
    public int[][] stars;
    public int[] timeTrial;
    public int[] playChess;

}

public class Levels : MonoBehaviour {
    public UnityEngine.Font font;
    public static Levels levels;
    public GameObject Panel;
    public static List<GameObject> panelLevels;
    public static GameObject timeTrial;
    public static GameObject playChess;
    public GameObject panelArrowRight;
    public GameObject panelArrowLeft;
    public GameObject levelNameObject;
    /// <summary>
    /// -1 means no package panel is open; PanelInit reopens the panel for any other value.
    /// </summary>
    public static int numPackage = -1; 
    public Sprite panelLevelLock;
    public static int numMap = 0;
    public static int panelPageNum = 0;
    public Sprite spriteStarActive;
    public Sprite spriteStarInActive;
    public Sprite spriteLargeStarActive;
    public Sprite spriteLargeStarInActive;
    public CodePanel codePanel;

    // Use this for initialization
    void Start () {

        levels = this;
		LevelsInit ();
		PanelInit ();

        if (SaveLoad.savedUser.fullVersion)  {
            foreach (GameObject g in GameObject.FindObjectsOfType(typeof(GameObject))){
                if (g.name == "LockNew")
                    g.SetActive(false);
            }
        }
        StarsCounter.counter.UpdateCounter();
	}
	
	// Update is called once per frame
	void Update () {
        // The Android back key closes an open panel after a 0.4 second delay, or otherwise steps
        // back one map.
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyDown(KeyCode.Escape))
        {
            if (Panel.activeSelf)
                Invoke("PanelExit", 0.4f);
            else
                BackButton();
        }

	}
	
	//******************************   Map   ****************************************************************

	public void Cheat(){
		// Gives 3 stars to every slot of the current package, setting Game.mode to Puzzles before
		// each call.
		for (int l = 0; l < Globals.numLevelsInPackage; l++) {
            Game.mode = "Puzzles";
            SaveLoad.savedUser.CompletedLevel(Levels.numMap, numPackage, l, 3);
        }
    }
	


	public void ExitButton(){
		if (Application.loadedLevelName != "ChooseMap") 
			Application.LoadLevel("ChooseMap");
	}
	
	/// <summary>
	/// Each map's numMap is one less than the number in its scene name, so Map2 sets 1. Map4 has no
	/// next map and nothing happens.
	/// </summary>
	public void NextButton(){
        if (SaveLoad.savedUser.fullVersion) {
		    if (Application.loadedLevelName == "Map1") {
                numMap = 1;
			    Application.LoadLevel ("Map2");
		    }
		    else if (Application.loadedLevelName == "Map2"){
                numMap = 2;
                Application.LoadLevel ("Map3");
		    }
		    else if (Application.loadedLevelName == "Map3"){
                numMap = 3;
                Application.LoadLevel ("Map4");
		    }
        }
        else
            codePanel.CodePanelLoad();
	}
	
	/// <summary>
	/// Mirrors NextButton in reverse. On Map1 nothing happens.
	/// </summary>
	public void BackButton(){
		if (Application.loadedLevelName == "Map4") {
            numMap = 2;
            Application.LoadLevel("Map3");
        }
		else if (Application.loadedLevelName == "Map3"){
            numMap = 1;
            Application.LoadLevel("Map2");
        }
		else if (Application.loadedLevelName == "Map2"){
            numMap = 0;
            Application.LoadLevel("Map1");
        }
	}

	//******************************   Levels   ****************************************************************
	
	public void LevelsInit(){
        // The scene must hold an active object named Level_i for each package file of this map, or
        // Find fails.
        List<GameObject> levels = new List<GameObject>();
        for (int i = 0; i < Files.files[numMap].Length; i++) {
            levels.Add(GameObject.Find("Level_" + i).gameObject);
        }

        int numStars = SaveLoad.savedUser.GetNumStars();
        for (int num = 0; num < Files.files[numMap].Length; num++) {
            GameObject levelObject = levels[num];
            // Package 0 keeps its Lock state; every later package is unlocked and made clickable.
            if (num != 0) {
                levelObject.transform.FindChild("Lock").gameObject.SetActive(false);
                levelObject.GetComponent<Button> ().interactable = true;
            }
            User user = SaveLoad.savedUser;
            // Integer division gives the average stars per problem. For example, 50 stars over 25
            // problems gives 2 stars shown.
            int starsInPackage = user.GetNumStarsInPackage (numMap, num)/Files.GetNumProblemsInPackage(numMap,num);
            for (int s = 0; s < 3; s++) {
                levelObject.transform.FindChild("Star" + (s + 1)).gameObject.SetActive(starsInPackage >= s+1);
            }
			// Cups:
			bool playChess = user.mapsSave [numMap].playChess [num] == 3;
			levelObject.transform.FindChild ("CupPlayChess").gameObject.SetActive (playChess);
			bool timeTrial = user.mapsSave [numMap].timeTrial [num] == Globals.TimeTrialNumProblems;
			levelObject.transform.FindChild ("CupTimeTrial").gameObject.SetActive (timeTrial);


            Globals.LoadAllText();
		}
        // The first button flashes once; clearing firstTime here affects the saved user only when
        // it is saved later.
        if (SaveLoad.savedUser.firstTime) {
            levels[0].GetComponent<Animator>().SetBool("flashing", true);
            SaveLoad.savedUser.firstTime = false;
        }

	}

	public void LevelClick(int num){
        // Packages 0 to 2 are free; higher ones need the full version.
        if (num < 3 || SaveLoad.savedUser.fullVersion) {
            PanelStart(num);
        }
        else
            codePanel.CodePanelLoad();
	}

	//******************************   PANEL   ****************************************************************

	public void PanelInit(){
		// The panel is activated first because GameObject.Find only finds active objects. It is
		// hidden again once its buttons are cached.
		Panel.SetActive (true);
		panelLevels = new List<GameObject> ();
		for (int i = 0; i < Globals.numLevelsInPackage; i++) {
			panelLevels.Add(GameObject.Find("Panel_Button_" + i).gameObject);
		}

		timeTrial = GameObject.Find ("Panel_Button_TimeTrial").gameObject;
		playChess = GameObject.Find ("Panel_Button_PlayChess").gameObject;
        Panel.SetActive(false);
        // A package kept from before a scene load is reopened directly.
        if (numPackage != -1)
            PanelStart(numPackage);
	}

    public void PanelStart(int num) {
        numPackage = num;
        panelPageNum = 0;
        Panel.SetActive(true);
        PanelLoad();
    }



    public void PanelLoad() {
        // Renaming the title object makes LoadAllText look up the key levelM-P for it.
        levelNameObject.name = "Text_level" + numMap + "-" + numPackage;
        Globals.LoadAllText();
        Files.ReadFile(Files.files[numMap][numPackage]);
        int numLevels = Files.GetNumProblems();

        // GetMode must return one of these keys, or the lookup below throws.
        Dictionary<string, Color> dic = new Dictionary<string, Color>(){
                {"Puzzles", new Color(1f,1f,1f,1f)},
                {"EatAll", new Color(1f,0.2f,0f,1f)},
                {"CollectPoints", new Color(1f,0.2f,0f,1f)},
                {"HitAllTargets", new Color(1f,0.2f,0f,1f)},
                {"PlayChess", new Color(1f,0.2f,0f,1f)},
                {"Maze", new Color(1f,0.2f,0f,1f)},
            };
        for (int i = 0; i < Globals.numLevelsInPackage; i++) {
            if (i < numLevels)
                panelLevels[i].SetActive(true);
            else
                panelLevels[i].SetActive(false);
        }

        int[] packageStars = SaveLoad.savedUser.mapsSave[numMap].stars[numPackage];
        // Counts every problem in earlier maps and earlier packages so button numbers run across
        // the whole game. If earlier packages hold 20 and 25 problems, the first button here shows
        // 46.
        int numAlreadyLevels = 0;
        for (int m = 0; m < numMap; m++) {
            for (int p = 0; p < Files.GetNumPackagesInMap(m); p++) {
                numAlreadyLevels += Files.GetNumProblemsInPackage(m, p);
            }
        }
        for (int p = 0; p < numPackage; p++)
            numAlreadyLevels += Files.GetNumProblemsInPackage(numMap, p);

        for (int num = 0; num < numLevels; num++) {
            panelLevels[num].GetComponentInChildren<Text>().text = (numAlreadyLevels + num+1).ToString();

            string itemMode = Files.GetMode(num);
            panelLevels[num].GetComponent<Image>().color = dic[itemMode];
            panelLevels[num].transform.FindChild("Lock").gameObject.SetActive(false);
            panelLevels[num].GetComponent<Button>().interactable = true;
            for (int s = 0; s < 3; s++) {
                // A star is drawn as active when the saved score for that problem is greater than
                // its index, so a score of 2 fills the first two.
                if (packageStars[num + panelLevels.Count * panelPageNum] > s)
                    panelLevels[num].transform.FindChild("Star" + s).gameObject.GetComponent<Image>().sprite = spriteStarActive;
                else
                    panelLevels[num].transform.FindChild("Star" + s).gameObject.GetComponent<Image>().sprite = spriteStarInActive;
            }
        }
        // The large stars show how many time-trial problems were solved, out of
        // TimeTrialNumProblems.
        if (Files.IsTimeTrialPackage(numMap, numPackage)) {
			timeTrial.SetActive (true);
            int numCorrectedTimeTrial = SaveLoad.savedUser.mapsSave[numMap].timeTrial[numPackage];
            for (int i = 0; i < Globals.TimeTrialNumProblems; i++) {
                if (numCorrectedTimeTrial > i)
                    timeTrial.transform.FindChild("star" + i).gameObject.GetComponent<Image>().sprite = spriteLargeStarActive;
                else
                    timeTrial.transform.FindChild("star" + i).gameObject.GetComponent<Image>().sprite = spriteLargeStarInActive;
            }
        }
        else{
			timeTrial.SetActive (false);
		}

        if (Files.IsPlayChessPackage(numMap, numPackage)) {
            playChess.SetActive(true);
            int numCorrectedPlayChess = SaveLoad.savedUser.mapsSave[numMap].playChess[numPackage];
            for (int i = 0; i < 3; i++) {
                if (numCorrectedPlayChess > i)
                    playChess.transform.FindChild("star" + i).gameObject.GetComponent<Image>().sprite = spriteLargeStarActive;
                else
                    playChess.transform.FindChild("star" + i).gameObject.GetComponent<Image>().sprite = spriteLargeStarInActive;
            }
        }
        else {
            playChess.SetActive(false);
        }
    }

    public void PanelLevelClick(int num){
        // Converts the button index into a package problem index using the page offset. For
        // example, button 4 on page 0 is problem 4.
        int numLevel = num + panelLevels.Count * panelPageNum;
        Game.numLevel = numLevel;
        Game.numLevelPackage = numPackage;
        Game.mode = "Puzzles";
        if (Application.loadedLevelName != "Game")
            Application.LoadLevel ("Game");
	}

	public void PanelTimeTrialClick(){
        Game.numLevelPackage = numPackage;
		// -1 tells Game that no single problem was chosen.
		Game.numLevel = -1;
		Game.mode = "TimeTrial";
		if (Application.loadedLevelName != "Game")
			Application.LoadLevel ("Game");
	}


    public void PanelPlayChessClick(){
        Game.numLevelPackage = numPackage;
        Game.numLevel = -1;
        Game.mode = "PlayChess";
        Application.LoadLevel ("Game");
	}

	public void PanelExit(){
		Panel.SetActive (false);
        // Resetting to -1 stops the next Start from reopening the panel.
        numPackage = -1;
    }
}
