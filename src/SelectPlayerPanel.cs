/*
 * Builds one toggle per saved user profile each time the panel opens, showing the user's name and
 * piece sprite and pre-selecting the current user. Picking a toggle switches the current user and
 * refreshes the menu button. Adding creates an unnamed user and opens the name entry panel.
 * Closing plays the "remove" animation, removes the toggles, restores the container height and
 * deactivates the panel 0.2 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SelectPlayerPanel : MonoBehaviour {

    public GameObject selectPlayerToggle;
    public GameObject selectPlayerToggles;
    public GameObject selectPlayerScrollBar;

    private Vector2 selectPlayerTogglesSize;
    private float selectPlayerTogglesHeight;

	private void OnEnable () {
        GetComponent<Animator>().SetBool("remove", false);

        List<User> users = SaveLoad.savedUsers.GetUsers();

        // The container's design height counts as one row, so with 3 users and a 60 unit row it
        // grows to 180.
        selectPlayerTogglesHeight = selectPlayerToggles.GetComponent<RectTransform>().GetHeight();
        selectPlayerToggles.GetComponent<RectTransform>().SetHeight(selectPlayerTogglesHeight * users.Count);

        for (int i = 0; i < users.Count; i++) {
            GameObject toggle = Instantiate(selectPlayerToggle);

            toggle.transform.SetParent(selectPlayerToggles.transform);
            toggle.GetComponent<Toggle>().group = selectPlayerToggles.GetComponent<ToggleGroup>();
            toggle.GetComponentInChildren<Text>().text = users[i].GetName();

            int numPiece = SaveLoad.savedUsers.users[i].GetNumPiece();

            toggle.transform.FindChild("Piece").gameObject.GetComponentInChildren<Image>().sprite = Sprites.pieces[SaveLoad.savedUser.currentSprites][numPiece];

            int currentUser = SaveLoad.savedUsers.currentUser;

            // isOn is set before the listener is attached, so pre-selecting the current user does
            // not fire SelectPlayerClick.
            if (i == currentUser) {
                toggle.GetComponent<Toggle>().isOn = true;
            }
                
            // The name holds the list index, which SelectPlayerClick parses back to pick the user.
            toggle.name = i.ToString();
            toggle.GetComponent<Toggle>().onValueChanged.AddListener((value) => { SelectPlayerClick(toggle); }   );
        }

        selectPlayerScrollBar.GetComponent<Scrollbar>().value = 1;
    }

    private void Update () {
    }

    public void SelectPlayerClick(GameObject toggle) {
        // Only the toggle being switched on acts, because the group also reports the previous
        // toggle going off.
        if (toggle.GetComponent<Toggle>().isOn) {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Users:ChangeUser");

            SaveLoad.savedUsers.ChangeCurrentUser(int.Parse(toggle.name));
            MenuScript.instance.LoadCurrentUserButtonText();
            SelectPlayerClose();
        }
    }

    public void SelectPlayerAdd() {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Users:CreateNew", SaveLoad.savedUsers.users.Count);

        SaveLoad.savedUsers.AddUser(string.Empty);
        MenuScript.instance.enterNamePanel.SetActive(true);
        SelectPlayerClose();
    }

    public void SelectPlayerClose() {
        GetComponent<Animator>().SetBool("remove", true);
        
        // The single-row height has to be restored because OnEnable reads it again as the row
        // size.
        selectPlayerToggles.GetComponent<RectTransform>().SetHeight(selectPlayerTogglesHeight);
        
        foreach (Transform child in selectPlayerToggles.transform) {
            child.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            Destroy(child.gameObject);
        }

        Invoke("SelectPlayerCloseDelay", 0.2f);
    }

    public void SelectPlayerCloseDelay() {
        gameObject.SetActive(false);
    }
}
