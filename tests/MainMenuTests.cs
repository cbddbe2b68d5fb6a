/*
 * Drives the main menu through its VR pointer and through the 2D menu's methods, checking scene
 * changes, language switching, panel toggling, the player-type split and the version label. VR
 * tests start with Program.Start(true) and press buttons by name with Program.Press, while 2D
 * tests call MainMenu2D methods directly. A VR scene change has two steps: the press only sets the
 * screen fade's target, and the menu scene stays active until frames are run. Manager singletons
 * are captured before a scene change and compared afterward, so the new scene must not replace
 * them or add copies.
 */
using System.Linq;
using Obdeto;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : GameTest
{
    [Theory]
    [InlineData("ButtonMining", "Mining")]
    [InlineData("ButtonDrifting", "Drifting")]
    public void VrButtonFadesOutThenLoadsItsSceneKeepingTheManagersSingle(string button, string scene)
    {
        Program.Start(true);
        // The four managers go into one tuple so a single equality check after the scene change
        // shows the same instances survived.
        var kept = (GameManager.Instance, LocalizationManager.Instance, UISoundManager.instance, MusicManager.instance);
        Program.Press(Find(button));
        Assert.Equal(1f, The<OVRScreenFade>().targetAlpha);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // A second of frames lets the fade finish and the scene load, since right after the press
        // the menu scene is still active.
        PlayerLoop.Run(1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(kept, (GameManager.Instance, LocalizationManager.Instance, UISoundManager.instance, MusicManager.instance));
        // Equal instances alone would pass even if the new scene added a second copy without
        // replacing the singleton, so each manager type is also counted.
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<LocalizationManager>());
        Assert.Single(Object.FindObjectsOfType<UISoundManager>());
        Assert.Single(Object.FindObjectsOfType<MusicManager>());
    }

    [Fact]
    public void LanguageButtonThroughThePointerChangesEveryTextAndClosesThePanel()
    {
        Program.Start(true);
        Assert.Equal("KAIVOS", TextOf("ButtonMining"));
        // Opens the language panel, then picks a language; the panel is expected to close by
        // itself after the choice.
        Program.Press(Find("ButtonLanguageSettings"));
        Program.Press(Find("Language_sv"));
        // Labels from different buttons are checked so that every text, not only the pressed
        // panel's, follows the new language.
        Assert.Equal("GRUVA", TextOf("ButtonMining"));
        Assert.Equal("Medverkande", TextOf("ButtonCredits"));
        Assert.Equal("Språk", TextOf("ButtonLanguageSettings"));
        Assert.False(Find("Languages").activeSelf);
    }

    [Fact]
    public void MenuLanguageMethodsChangeTheTextsAndAMissingKeyShowsTheKey()
    {
        Program.Start(false);
        Object.FindObjectOfType<MainMenu2D>().OpenLanguageMenu();
        Object.FindObjectOfType<MainMenu2D>().ChangeToEn();
        Assert.Equal("MINING", TextOf("_mining"));
        Assert.Equal("Language", TextOf("_language"));
        Assert.False(Find("LanguageButtons").activeSelf);
        Object.FindObjectOfType<MainMenu2D>().ChangeToFi();
        Assert.Equal("AJOTUNNELI", TextOf("_drifting"));
        // A key with no entry in the language data makes the label show the key itself; SetText is
        // called by hand after Key is changed.
        var text = Find<LocalizedText>("_credits");
        text.Key = "_notInTheFile";
        text.SetText();
        Assert.Equal("_notInTheFile", TextOf("_credits"));
    }

    [Fact]
    public void VrPanelsOpenAndClose()
    {
        Program.Start(true);
        GameObject languages = Find("Languages");
        Program.Press(Find("ButtonLanguageSettings"));
        Assert.True(languages.activeSelf);
        // Opening credits while the language panel is open must close that panel, so only one
        // panel shows at a time.
        Program.Press(Find("ButtonCredits"));
        Assert.True(Find("Credits").activeSelf);
        Assert.False(languages.activeSelf);
        Program.Press(Find("CreditsClose"));
        // activeInHierarchy passes whether closing hides Credits itself or one of its parents.
        Assert.False(Find("Credits").activeInHierarchy);
        // The half-second runs between presses keep them apart; the assertions set only the end
        // states: open after the second press and closed after the third.
        Program.Press(Find("ButtonLanguageSettings"));
        PlayerLoop.Run(0.5f);
        Program.Press(Find("ButtonLanguageSettings"));
        Assert.True(languages.activeSelf);
        PlayerLoop.Run(0.5f);
        Program.Press(Find("ButtonLanguageSettings"));
        Assert.False(languages.activeSelf);
    }

    [Fact]
    public void MenuMethodsToggleCreditsAndLanguages()
    {
        Program.Start(false);
        var menu = Object.FindObjectOfType<MainMenu2D>();
        GameObject credits = Find("Credits2D");
        // Each OpenCredits or OpenLanguageMenu call flips its panel, so a second call hides it
        // again.
        menu.OpenCredits();
        Assert.True(credits.activeSelf);
        menu.OpenCredits();
        Assert.False(credits.activeSelf);
        menu.OpenLanguageMenu();
        Assert.True(Find("LanguageButtons").activeSelf);
        menu.OpenLanguageMenu();
        Assert.False(Find("LanguageButtons").activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SelectTypeShowsTheMenuOfThePlayerType(bool vr)
    {
        Program.Start(vr);
        // Only the menu for the chosen player type is active, and GameManager records that choice.
        Assert.Equal(vr, Find("MenuVR").activeSelf);
        Assert.Equal(!vr, Find("Menu2D").activeSelf);
        Assert.Equal(vr, GameManager.Instance.isInVR);
    }

    [Fact]
    public void VersionNumberShowsTheProgramsVersion()
    {
        Program.Start(true);
        // The label must equal Application.version, and the NotEmpty check keeps an empty version
        // and an empty label from passing as equal.
        Assert.Equal(Application.version, Object.FindObjectOfType<VersionNumber>().GetComponent<UnityEngine.UI.Text>().text);
        Assert.NotEmpty(Application.version);
    }
}
