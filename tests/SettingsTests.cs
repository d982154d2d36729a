/*
 * Drives the settings panel through its handlers and checks three effects: the toggles shown for a
 * saved profile, the audio that each sound and music choice sets, and the board redrawn in another
 * piece style. Each change is then read back from PlayerPrefs through TestGame.Saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    static SettingsPanel OpenSettings()
    {
        // Panel finds the panel even while it is inactive. SettingsLoad then opens it and sets its
        // toggles from the current profile, as the asserts below check.
        SettingsPanel settings = TestGame.Panel("SettingsPanel").GetComponent<SettingsPanel>();
        settings.SettingsLoad();
        return settings;
    }

    [Fact]
    public void SettingsInTheMenuSetTheTogglesAndSaveEachChange()
    {
        User user = TestGame.NewProfile();
        user.pieces = 1;
        user.autoOn = true;
        TestGame.Load("Menu");
        TestGame.Run(0.1f);
        SettingsPanel settings = OpenSettings();
        Assert.True(Game.paused);
        // Index 1 matches the pieces = 1 set above, because these toggles are indexed by the
        // stored value.
        Assert.True(settings.piecesToggles[1].GetComponent<Toggle>().isOn);
        Assert.True(settings.languageToggles[1].GetComponent<Toggle>().isOn);
        Assert.True(settings.autoToggle.GetComponent<Toggle>().isOn);

        // Choosing language 2 relabels the scene at once, so the label must show entry 2 of the
        // "settings" translations.
        settings.LanguagesToggle(2);
        Assert.Equal(Globals.dic["settings"][2], GameObject.Find("Text_settings").GetComponent<Text>().text);
        // The handler reads the toggle's state, so isOn is set before AutoToggle is called, as a
        // click would do.
        settings.autoToggle.GetComponent<Toggle>().isOn = false;
        settings.AutoToggle();
        settings.PiecesToggle(2);
        settings.SettingsClose();
        // Closing takes frames. Only after 0.3 seconds is the game unpaused and the panel
        // inactive.
        TestGame.Run(0.3f);

        Assert.False(Game.paused);
        Assert.False(settings.gameObject.activeSelf);
        User saved = TestGame.Saved().GetCurrentUser();
        Assert.Equal(2, saved.language);
        Assert.Equal(2, saved.pieces);
        Assert.False(saved.autoOn);
    }

    [Fact]
    public void SoundSetsTheVolumeAndTheMusicFadesOnItsOwn()
    {
        TestGame.NewProfile();
        TestGame.Load("Menu");
        TestGame.Run(0.1f);
        SettingsPanel settings = OpenSettings();
        AudioSource music = GameObject.Find("MyUnitySingleton").GetComponent<AudioSource>();

        settings.soundToggle.GetComponent<Toggle>().isOn = false;
        settings.SoundToggle();
        Assert.Equal(0, AudioListener.volume);
        Assert.True(music.ignoreListenerVolume); // the music plays on without the sounds
        Assert.False(TestGame.Saved().GetCurrentUser().soundOn);

        settings.musicToggle.GetComponent<Toggle>().isOn = true;
        settings.MusicToggle();
        // With sound still off, turning music on leaves the listener muted.
        Assert.Equal(0, AudioListener.volume);

        settings.soundToggle.GetComponent<Toggle>().isOn = true;
        settings.SoundToggle();
        settings.musicToggle.GetComponent<Toggle>().isOn = false;
        settings.MusicToggle();
        Assert.Equal(1, AudioListener.volume);
        // Turning music off fades it rather than cutting it. It is about half volume after one
        // second, and silent and stopped after 2.1 seconds.
        TestGame.Run(1);
        Assert.InRange(music.volume, 0.4f, 0.6f);
        TestGame.Run(1.1f);
        Assert.Equal(0, music.volume);
        Assert.False(music.isPlaying);
        Assert.False(TestGame.Saved().GetCurrentUser().musicOn);

        settings.musicToggle.GetComponent<Toggle>().isOn = true;
        settings.MusicToggle();
        // Turning music back on restarts it and brings it to full volume within 2.1 seconds.
        TestGame.Run(2.1f);
        Assert.True(music.isPlaying);
        Assert.Equal(1, music.volume);
    }

    [Fact]
    public void PiecesInTheGameRedrawInTheChosenStyle()
    {
        TestGame.NewProfile();
        TestGame.OpenLevel(0, 0, 0);
        TestGame.Ok();
        // A new profile draws its pieces in the Vincen style.
        Assert.Equal("VincenWhiteRook", TestGame.At("d1").GetComponent<SpriteRenderer>().sprite.name);

        SettingsPanel settings = OpenSettings();
        settings.PiecesToggle(2);
        // PiecesToggle(2) swaps the sprites for both colours at once, before any frame runs.
        Assert.Equal("DefaultWhiteRook", TestGame.At("d1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("DefaultBlackKing", TestGame.At("g8").GetComponent<SpriteRenderer>().sprite.name);
        settings.SettingsClose();
        TestGame.Run(0.3f);
        Assert.False(Game.paused);
        Assert.Equal(2, TestGame.Saved().GetCurrentUser().pieces);
    }
}
