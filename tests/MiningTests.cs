/*
 * Plays the Mining scene in VR and checks how a round is built, how each kind of placed deviation
 * changes the tunnel, the in-game menu and hand items, and grading on the VR tablet. A round is
 * picked in the frame after Load from TabletGameManager.Instance.WorkCardObjects, so replacing
 * that array before the Step decides what gets placed. Picked lists what was placed, and
 * Placed(type) tells whether any pick has that WorkCardType. Program.Answer and Program.Row act on
 * the VR tablet when their first argument is true.
 */
using System.Collections.Generic;
using System.Linq;
using Obdeto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiningTests : GameTest
{
    static List<WorkCardObject> Picked => TabletGameManager.Instance.PickedWorkCardObjects;
    static bool Placed(WorkCardType type) => Picked.Any(w => w.WorkCardType == type);

    [Fact]
    public void RoundPicksSomeCandidatesAndFilesEachUnderItsCategory()
    {
        Load("Mining");
        int candidates = TabletGameManager.Instance.WorkCardObjects.Length;
        PlayerLoop.Step();
        // With this seed at least one candidate and fewer than all of them are placed.
        Assert.InRange(Picked.Count, 1, candidates - 1);
        // Reads the private workCardItemSOs list by name; each category must hold exactly the
        // picks of its type, compared in name order so pick order does not matter.
        var items = (List<WorkCardItemSO>)Scenes.Get(TabletGameManager.Instance, "workCardItemSOs");
        foreach (WorkCardItemSO item in items)
            Assert.Equal(Picked.Where(w => w.WorkCardType == item.WorkCardType).OrderBy(w => w.name), item.WorkCardObjects.OrderBy(w => w.name));
    }

    [Theory]
    [InlineData("Trash")]
    [InlineData("Loader")]
    [InlineData("Cable")]
    [InlineData("Extinguisher")]
    [InlineData("Bolting")]
    [InlineData("Radio")]
    [InlineData("WaterTank")]
    [InlineData("GasLevels")]
    public void PickedCandidateChangesTheTunnelAsItsKindDoes(string name)
    {
        Load("Mining");
        WorkCardObject candidate = Find<WorkCardObject>(name);
        // A one-element candidate array makes exactly that object the round's only pick.
        TabletGameManager.Instance.WorkCardObjects = new[] { candidate };
        PlayerLoop.Step();
        Assert.Equal(new[] { candidate }, Picked);
        // Inactive children are included so hidden variants are counted.
        ObjectGroupItem[] group = candidate.GetComponentsInChildren<ObjectGroupItem>(true);
        switch (name)
        {
            case "Trash":
                Assert.True(Find("TrashPile").activeSelf);
                break;
            case "Loader":
                Assert.False(Find("Tunnel").activeSelf);
                Assert.True(Find("TunnelBlocked").activeSelf);
                // The loader is moved to the LoaderWrongPlace marker's local position.
                Assert.Equal(Find("LoaderWrongPlace").transform.localPosition, candidate.transform.localPosition);
                break;
            case "Cable":
                Assert.False(Find("CableIntact").activeSelf);
                Assert.True(Find("CableDamaged").activeSelf);
                break;
            case "Extinguisher":
                Assert.False(Find("ExtinguisherOk").activeSelf);
                // Exactly one extinguisher variant is shown, and its object name is the item name
                // the candidate reports.
                Assert.Equal(group.Single(g => g.gameObject.activeSelf).WorkCardObjectSO.ObjectName, candidate.WorkCardItemName);
                break;
            case "Bolting":
                Assert.False(Find("BoltingOk").activeSelf);
                // Bolting shows a leading run of its variants: the first shown ones are all
                // active, and the last active one names the deviation.
                int shown = group.Count(g => g.gameObject.activeSelf);
                Assert.All(group.Take(shown), g => Assert.True(g.gameObject.activeSelf));
                Assert.Equal(group[shown - 1].WorkCardObjectSO.ObjectName, candidate.WorkCardItemName);
                break;
            case "Radio":
                Assert.Equal(0f, Find<Image>("ReceptionMeter").fillAmount);
                break;
            case "WaterTank":
                // The water text begins with a whole number, here between 95 and 100.
                Assert.InRange(int.Parse(Find<Text>("WaterText").text.Split(' ')[0]), 95, 100);
                break;
            case "GasLevels":
                GasLevels gas = The<GasLevels>();
                // At least one gas crosses its limit (O2 below 18, CO above 20, NO2 above 1 or NH3
                // above 20), and the GasLevels audio source plays.
                Assert.True(gas.o2 < 18 || gas.co > 20 || gas.no2 > 1 || gas.nh3 > 20);
                Assert.True(gas.GetComponent<AudioSource>().isPlaying);
                break;
        }
    }

    [Fact]
    public void MenuAndHandItemsFollowTheControllers()
    {
        Load("Mining");
        PlayerLoop.Step();
        GameObject container = Find("MenuContainer");
        // After Space and a frame the menu is hidden; the right controller's Start button then
        // shows it again.
        Input.PressKey(KeyCode.Space);
        PlayerLoop.Step();
        Assert.False(container.activeSelf);
        // The button is held for one frame and then released, acting as a single press.
        OVRInput.SetButton(OVRInput.Button.Start, OVRInput.Controller.RTouch, true);
        PlayerLoop.Step();
        OVRInput.SetButton(OVRInput.Button.Start, OVRInput.Controller.RTouch, false);
        Assert.True(container.activeSelf);
        Assert.Equal(new Vector3(0, 1, 1 / 1.5f), The<IngameMenu>().transform.position);

        // Choosing the gas detector makes it the active hand item and turns the tablet off;
        // raising it with HoldTablet shows it above the floor and plays the open sound through the
        // common UI source.
        Program.Press(Find("MenuGasDetector"));
        var detector = The<GasDetector>();
        Assert.True(detector.isActive);
        Assert.False(The<Tablet>().isActive);
        Program.HoldTablet(true);
        AudioSource ui = (AudioSource)Scenes.Get(UISoundManager.instance, "commonUISource");
        Assert.True(detector._itemVisible && detector.transform.position.y > 0);
        Assert.Equal("open", ui.clip.name);
        GasLevels gas = The<GasLevels>();
        Assert.Equal($"O2: {gas.o2} % \nCO: {gas.co} ppm \nNO2: {gas.no2} ppm \nNH3: {gas.nh3} pmm", detector.GetComponent<Text>().text);
        Program.HoldTablet(false);
        // Lowering parks the detector at y -100 and plays the close sound.
        Assert.Equal(-100, detector.transform.position.y, 3);
        Assert.Equal("close", ui.clip.name);

        Program.Press(Find("MenuRadio"));
        Assert.True(The<Radio>().isActive);
        Program.Press(Find("MenuWorkCard"));
        Assert.True(The<Tablet>().isActive && !The<Radio>().isActive);

        // After two flips the primary hand is the left controller and the secondary the right.
        Program.Press(Find("MenuFlipHands"));
        Program.Press(Find("MenuFlipHands"));
        Assert.Equal(OVRInput.Controller.LTouch, VRControls.Instance.primaryController);
        Assert.Equal(OVRInput.Controller.RTouch, VRControls.Instance.secondaryController);
        Program.Press(Find("MenuClose"));
        Assert.False(container.activeSelf);

        Input.PressKey(KeyCode.Space);
        PlayerLoop.Step();
        // Back to menu sets the fade's target to 1, and the main menu loads after a second of
        // frames.
        Program.Press(Find("MenuBackToMenu"));
        Assert.Equal(1f, The<OVRScreenFade>().targetAlpha);
        PlayerLoop.Run(1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DoneButtonChecksEveryCategoryAndLocksTheTablet()
    {
        Load("Mining");
        PlayerLoop.Step();
        var answers = new Dictionary<WorkCardType, bool>();
        foreach (WorkCardType type in System.Enum.GetValues<WorkCardType>())
        {
            // Types whose enum value is a multiple of 3 (0, 3, 6, ...) are marked OK, giving a mix
            // of OK and not-OK answers.
            answers[type] = (int)type % 3 == 0;
            Program.Answer(true, type, answers[type]);
            Assert.Equal(answers[type], Program.Row(true, type).isOk);
        }
        Program.Press(Find("TabletDoneButton"));

        foreach (var (type, ok) in answers)
        {
            TabletObject row = Program.Row(true, type);
            // A row is right when its mark disagrees with placement: OK with nothing placed, or
            // not OK with something placed.
            bool right = ok != Placed(type);
            Assert.Equal(right ? "OIKEIN" : "VÄÄRIN", row.GetComponentInChildren<AnswerPanel>().GetComponent<Text>().text);
            // The row's third child is shown only for right answers.
            Assert.Equal(right, row.transform.GetChild(2).gameObject.activeSelf);
            // After Done, every button in every row is locked.
            Assert.All(row.GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));
        }
        // Trying to change an answer after Done leaves it as it was.
        Program.Answer(true, WorkCardType.Roads, !answers[WorkCardType.Roads]);
        Assert.Equal(answers[WorkCardType.Roads], Program.Row(true, WorkCardType.Roads).isOk);
        Assert.False(Find("TabletDoneButton").activeSelf);
        Assert.True(Find("TabletBackToMenu").activeSelf);
        Assert.Equal(1f, The<Scrollbar>().value);

        // Holding the secondary controller's stick at 0.4 up for one frame moves the results
        // content to local y -10.
        OVRInput.SetAxis(VRControls.Instance.secondaryController, new Vector2(0, 0.4f));
        PlayerLoop.Step();
        Assert.Equal(-10f, Find("Content").transform.localPosition.y, 3);
    }

    [Fact]
    public void ShowAnswerButtonShowsTheDeviationAndTeleportsThere()
    {
        Load("Mining");
        PlayerLoop.Step();
        // Takes a placed deviation whose teleport point allows teleporting; First throws if the
        // round has none.
        WorkCardObject placed = Picked.First(w => !w.GetComponent<EndTeleportPoint>().dontTeleport);
        // Marking it OK grades as wrong because something of that type was placed.
        Program.Answer(true, placed.WorkCardType, true);
        Program.Press(Find("TabletDoneButton"));
        // Another point's highlight is switched on so the test can see that showing an answer
        // hides it.
        HighlightObject other = Object.FindObjectsOfType<EndTeleportPoint>(true).First(e => e.gameObject != placed.gameObject).highlightObjs[0];
        other.SetVisible(true);

        TabletObject row = Program.Row(true, placed.WorkCardType);
        Program.Press(row.GetComponentInChildren<ShowAnswerButton>().gameObject);
        Text[] summary = row.GetComponentInChildren<SummaryPanel>().GetComponentsInChildren<Text>();
        Assert.Equal("Vastaus: Väärin", summary[0].text);
        // The summary's second line joins the item names of every pick of that type with commas.
        Assert.Equal(string.Join(", ", Picked.Where(w => w.WorkCardType == placed.WorkCardType).Select(w => w.WorkCardItemName)), summary[1].text);
        Assert.True(placed.GetComponent<EndTeleportPoint>().highlightObjs[0].gameObject.activeSelf);
        Assert.False(other.gameObject.activeSelf);
        Assert.Equal(1f, The<OVRScreenFade>().targetAlpha);
        PlayerLoop.Run(1f);
        // After the fade the VR player stands exactly on the target, height included.
        Assert.Equal(placed.GetComponent<EndTeleportPoint>().target.position, Find("PlayerVR").transform.position);
        AudioSource ui = (AudioSource)Scenes.Get(UISoundManager.instance, "commonUISource");
        GameObject panel = row.GetComponentInChildren<SummaryPanel>(true).gameObject;
        // Twice over, the close button hides an open summary and plays the close sound; on the
        // second pass the show-answer button reopens the summary first.
        for (int i = 0; i < 2; i++)
        {
            if (i > 0) Program.Press(row.GetComponentInChildren<ShowAnswerButton>().gameObject);
            Assert.True(panel.activeSelf);
            Program.Press(row.GetComponentInChildren<ShowOrClosePanelButton>().gameObject);
            Assert.False(panel.activeSelf);
            Assert.Equal("close", ui.clip.name);
        }

        // In this seeded round no ProtectionEquipment item is placed, and its summary's second
        // line shows a fixed text instead of item names.
        TabletObject clean = Program.Row(true, WorkCardType.ProtectionEquipment);
        Program.Press(clean.GetComponentInChildren<ShowAnswerButton>().gameObject);
        Assert.Equal("Ei turvallisuuspoikkeamaa", clean.GetComponentInChildren<SummaryPanel>().GetComponentsInChildren<Text>()[1].text);
    }
}
