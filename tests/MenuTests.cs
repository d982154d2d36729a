/*
 * Checks the main menu's panels. Each test makes profiles through TestGame and SaveLoad, then
 * opens the Menu scene with OpenMenu. It drives panels by calling their button methods or setting
 * their toggles and fields, and runs frames where a panel closes or opens over time. Results are
 * read from the scene's texts and from the profiles, both in SaveLoad and as saved through
 * TestGame.Saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>The Menu loaded behind its expired panel, as a new player finds it.</summary>
    static MenuScript OpenMenu()
    {
        TestGame.Load("Menu");
        TestGame.Run(0.1f);
        // Every test starts with the expired panel showing, and this assertion fails the test
        // otherwise.
        Assert.True(MenuScript.instance.BetaExpirePanel.activeSelf);
        return MenuScript.instance;
    }

    static string ButtonText(MenuScript menu)
    {
        return menu.currentUserButtonText.GetComponent<Text>().text;
    }

    [Fact]
    public void AFirstRunChoosesTheLanguageAndNamesThePlayer()
    {
        TestGame.NewProfile();
        MenuScript menu = OpenMenu();
        // The panel is turned on by hand and frames are run so its script is running before its
        // buttons are called.
        menu.chooseLanguagePanel.SetActive(true);
        TestGame.Run(0.1f);

        menu.chooseLanguagePanel.GetComponent<ChooseLanguagePanel>().ChooseLanguageToggle(0);
        Text title = GameObject.Find("Text_choose language").GetComponent<Text>();
        // Language 0 is expected reversed with Globals.ReverseString and in Font0, while language
        // 2 is shown as written.
        Assert.Equal(Globals.ReverseString(Globals.dic["choose language"][0]), title.text);
        Assert.Equal("Font0", title.font.name);
        Assert.Equal(0, TestGame.Saved().GetCurrentUser().language);

        menu.chooseLanguagePanel.GetComponent<ChooseLanguagePanel>().ChooseLanguageToggle(2);
        Assert.Equal(Globals.dic["choose language"][2], title.text);
        menu.chooseLanguagePanel.GetComponent<ChooseLanguagePanel>().ChooseLanguageOkButton();
        TestGame.Run(0.3f);
        Assert.False(menu.chooseLanguagePanel.activeSelf);
        Assert.True(menu.enterNamePanel.activeSelf);

        EnterNamePanel enterName = menu.enterNamePanel.GetComponent<EnterNamePanel>();
        enterName.enterNameText.text = "Dana";
        enterName.EnterNameOkButton();
        // After the name is confirmed, the saved profile list should no longer be new and should
        // hold the name and the language chosen earlier.
        TestGame.Run(0.3f);
        Assert.False(menu.enterNamePanel.activeSelf);
        Assert.Equal("Dana", ButtonText(menu));
        Users saved = TestGame.Saved();
        Assert.False(saved.isNew);
        Assert.Equal("Dana", saved.GetCurrentUser().name);
        Assert.Equal(2, saved.GetCurrentUser().language);
    }

    [Fact]
    public void ARightToLeftNameIsShownReversed()
    {
        TestGame.NewProfile();
        MenuScript menu = OpenMenu();
        menu.enterNamePanel.SetActive(true);
        menu.enterNamePanel.GetComponent<EnterNamePanel>().enterNameText.text = "דנה";
        menu.enterNamePanel.GetComponent<EnterNamePanel>().EnterNameOkButton();
        // A right-to-left name shows reversed on the menu button but is saved as typed.
        Assert.Equal("הנד", ButtonText(menu));
        Assert.Equal("דנה", TestGame.Saved().GetCurrentUser().name);
    }

    [Fact]
    public void SelectPlayerListsTheProfilesAndSwitchesTheCurrentOne()
    {
        TestGame.NewProfile().name = "Ann";
        // Ben is added after Ann and becomes the current profile, as toggles[1] being on shows.
        // His saved play-chess cup and stars on map index 3 are expected to give him the knight
        // piece and Ann the pawn.
        SaveLoad.savedUsers.AddUser("Ben");
        SaveLoad.savedUser.mapsSave[3].playChess[0] = 3;
        SaveLoad.savedUser.mapsSave[3].stars[0][0] = 3;
        MenuScript menu = OpenMenu();
        GameObject panel = menu.selectPlayerPanel;
        SelectPlayerPanel select = panel.GetComponent<SelectPlayerPanel>();
        RectTransform list = (RectTransform)select.selectPlayerToggles.transform;
        panel.SetActive(true);

        Toggle[] toggles = select.selectPlayerToggles.GetComponentsInChildren<Toggle>();
        Assert.Equal(new[] { "Ann", "Ben" }, toggles.Select(t => t.GetComponentInChildren<Text>().text));
        // The list is 120 high with two profiles and 60 once it is emptied.
        Assert.Equal(120, list.sizeDelta.y);
        Assert.Equal("VincenWhitePawn", toggles[0].transform.FindChild("Piece").GetComponentInChildren<Image>().sprite.name);
        Assert.Equal("VincenWhiteKnight", toggles[1].transform.FindChild("Piece").GetComponentInChildren<Image>().sprite.name);
        Assert.False(toggles[0].isOn);
        Assert.True(toggles[1].isOn);

        // Turning the current toggle off on its own is expected to leave the current profile at 1.
        toggles[1].isOn = false;
        Assert.Equal(1, SaveLoad.savedUsers.currentUser);

        // Turning Ann's toggle on turns Ben's off through the group. After 0.3 seconds, the saved
        // current profile, the menu button, the closed panel and the emptied list should all
        // follow.
        toggles[0].isOn = true;
        TestGame.Run(0.3f);
        Assert.Equal(0, TestGame.Saved().currentUser);
        Assert.Equal("Ann", ButtonText(menu));
        Assert.False(panel.activeSelf);
        Assert.Equal(0, select.selectPlayerToggles.transform.childCount);
        Assert.Equal(60, list.sizeDelta.y);
    }

    [Fact]
    public void SelectPlayerAddMakesAnUnnamedProfileToName()
    {
        TestGame.NewProfile().name = "Ann";
        MenuScript menu = OpenMenu();
        menu.selectPlayerPanel.SetActive(true);
        // Adding a profile makes it current at index 1 with no name, and hands over to the
        // enter-name panel.
        menu.selectPlayerPanel.GetComponent<SelectPlayerPanel>().SelectPlayerAdd();
        TestGame.Run(0.3f);

        Assert.Equal(2, TestGame.Saved().users.Count);
        Assert.Equal(1, SaveLoad.savedUsers.currentUser);
        Assert.True(menu.enterNamePanel.activeSelf);
        Assert.False(menu.selectPlayerPanel.activeSelf);
    }

    [Fact]
    public void TheMenuButtonsResetOpenInfoLinkAndPlay()
    {
        TestGame.NewProfile().name = "Ann";
        SaveLoad.savedUsers.AddUser("Ben");
        MenuScript menu = OpenMenu();

        // Reset keeps a single unnamed profile and goes back to choosing a language.
        menu.ResetGame();
        Assert.Single(SaveLoad.savedUsers.users);
        Assert.Equal("", SaveLoad.savedUser.name);
        Assert.True(menu.chooseLanguagePanel.activeSelf);

        menu.infoPanel.SetActive(true);
        menu.infoPanel.GetComponent<InfoPanel>().InfoPanelClose();
        TestGame.Run(0.3f);
        Assert.False(menu.infoPanel.activeSelf);

        menu.FacebookButton();
        // The stub's OpenURL only logs the address, so the last logged message shows which link
        // was opened.
        Assert.StartsWith("OpenURL https://www.facebook.com/", Debug.messages.Last());

        menu.PlayButton();
        TestGame.Run(0.1f);
        Assert.Equal("ChooseMap", Application.loadedLevelName);
    }
}
