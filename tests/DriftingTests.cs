/*
 * Drives the Drifting scene frame by frame with PlayerLoop: the constructor loads it and steps
 * once, and each test moves finger tip bones, sets pinches and advances time, then asserts on what
 * the scene's scripts did. The tests cover marking checks on the card, the done button and summary
 * panels, the hand queries, the menu pointer and pinch-to-teleport.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DriftingTests : GameTest
{
    public DriftingTests()
    {
        Load("Drifting");
        PlayerLoop.Step();
    }

    static OVRHand Right => Find<OVRHand>("RightHand");
    static OVRHand Left => Find<OVRHand>("LeftHand");

    // Moves a finger tip bone (0 thumb, 1 index) of the hand to a place in the world, then lets the hand's scripts and the triggers see it.
    static void Tip(OVRHand hand, int finger, Vector3 position)
    {
        // Tip bones start at index 19, so finger 1 moves Bones[20] and finger 4, used on the left
        // hand below, moves Bones[23].
        hand.GetComponent<OVRSkeleton>().Bones[19 + finger].Transform.position = position;
        // With the default 0.02 s step this takes three Steps: t is 0, 0.02 and 0.04, and near
        // 0.06 the test t < 0.0599 fails.
        PlayerLoop.Run(0.06f);
    }

    /// <summary>
    /// side shifts the index tip along world x from the object's center: the first test touches
    /// with +0.01 for a touch from the right and -0.01 from the left.
    /// </summary>
    static void Touch(string check, float side) => Tip(Right, 1, Find(check).transform.position + new Vector3(side, 0, 0));

    static void Pinch(params OVRHand[] hands)
    {
        // Each call sets both hands, so a hand left out is released and Pinch() with no hands
        // releases both before the Step.
        foreach (OVRHand hand in new[] { Left, Right }) hand.SetPinch(hands.Contains(hand));
        PlayerLoop.Step();
    }

    [Fact]
    public void FingerTouchMarksACheckOkFromTheRightAndNotOkFromTheLeft()
    {
        Assert.Equal(-100f, Find("Tarkastuskortti").transform.position.y, 3);
        Program.HoldTablet(true);
        Assert.Equal(new Vector3(0, 1.2f, 0.4f), Find("Tarkastuskortti").transform.position);
        Touch("Roads", 0.01f);
        var roads = Find<TarkastuskorttiCheck>("Roads");
        RectTransform mark = roads.GetComponentInChildren<RectTransform>(true);
        Assert.True(roads._isOk && mark.gameObject.activeSelf);
        Assert.Equal(new Vector2(-8, 0).x, mark.anchoredPosition.x);
        Assert.True(Find<AudioSource>("Tarkastuskortti").isPlaying);

        // The test expects this touch, three frames after marking Roads, to leave Drainage
        // unmarked; only after the tip goes to the origin and 0.3 s pass does the next touch mark
        // it not ok at x 10.
        Touch("Drainage", -0.01f);
        Assert.False(Find("Drainage").GetComponentInChildren<RectTransform>(true).gameObject.activeSelf);
        Tip(Right, 1, Vector3.zero);
        PlayerLoop.Run(0.3f);
        Touch("Drainage", -0.01f);
        var drainage = Find<TarkastuskorttiCheck>("Drainage");
        Assert.False(drainage._isOk);
        Assert.Equal(10f, drainage.GetComponentInChildren<RectTransform>(true).anchoredPosition.x);
        Assert.True(drainage.GetComponentInChildren<RectTransform>(true).gameObject.activeSelf);

        PlayerLoop.Run(0.3f);
        // While the right hand pinches, a finger touch is expected not to mark Cleaning.
        Pinch(Right);
        Touch("Cleaning", 0.01f);
        Assert.False(Find("Cleaning").GetComponentInChildren<RectTransform>(true).gameObject.activeSelf);
    }

    [Fact]
    public void DoneButtonChecksTheCardAndTheSummaryReusesItsPanels()
    {
        var placed = WorkCardGameManager.Instance.PickedWorkCardObjects;
        Assert.NotEmpty(placed);
        Assert.Subset(Find<WorkCardGameManager>("WorkCardGameManager").WorkCardObjects.ToHashSet(), placed.ToHashSet());
        Program.HoldTablet(true);
        Touch("WorkCardDoneButton", 0);
        Assert.True(Find("SummaryCanvas").activeSelf);
        SummaryPanel[] panels = Find("SummaryPanel").GetComponentsInChildren<SummaryPanel>();
        Assert.Equal(12, panels.Length);
        foreach (SummaryPanel panel in panels)
        {
            string[] names = placed.Where(w => w.WorkCardType == panel.WorkCardType).Select(w => w.WorkCardItemName).ToArray();
            Text[] texts = panel.GetComponentsInChildren<Text>();
            // A panel whose type matches at least one picked card expects the first answer and
            // those card names joined by commas; any other panel expects the second pair.
            Assert.Equal(names.Length > 0 ? "Vastaus: Oikein" : "Vastaus: Väärin", texts[0].text);
            Assert.Equal(names.Length > 0 ? string.Join(", ", names) : "Ei turvallisuuspoikkeamaa", texts[1].text);
        }

        Tip(Right, 1, Vector3.zero);
        PlayerLoop.Run(0.3f);
        Touch("ProtectionEquipment", 0.01f);
        PlayerLoop.Run(0.3f);
        Touch("WorkCardDoneButton", 0);
        // The second press must reuse the same panel objects, and the ProtectionEquipment panel
        // now shows the first answer after its check was touched.
        Assert.Equal(panels, Find("SummaryPanel").GetComponentsInChildren<SummaryPanel>());
        Assert.Equal("Vastaus: Oikein", panels.Single(p => p.WorkCardType == WorkCardType.ProtectionEquipment).GetComponent<Text>().text);
    }

    [Fact]
    public void HandControlsReportPinchesFingersPalmsAndTheMenuGesture()
    {
        var hands = HandControls.instance;
        Pinch(Right);
        Assert.True(hands.GetPinchR() && !hands.GetPinchL());
        Assert.Equal(1f, hands.GetPinchStrengthR());
        Tip(Left, 4, new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), hands.GetFingerPositionL(4));

        Pinch();
        Left.transform.position = Right.transform.position = new Vector3(0, 1, 0);
        // Both hands at y 1, the right turned 180 degrees about z, count as palms facing the face;
        // the menu gesture also needs both hands pinching.
        Right.transform.rotation = Quaternion.Euler(0, 0, 180);
        Assert.True(hands.GetPalmFacingFaceL() && hands.GetPalmFacingFaceR());
        Assert.False(hands.GetMenuGesture());
        Pinch(Left, Right);
        Assert.True(hands.GetMenuGesture());
        Right.transform.position = new Vector3(1, 1.6f, 0);
        Assert.False(hands.GetPalmFacingFaceR());
        Assert.False(hands.GetMenuGesture());

        hands.ChangePrimaryHand();
        Assert.Equal(Left, hands._primaryHand);
        Assert.Equal(Right, hands._secondaryHand);
        hands.ChangePrimaryHand();
        Assert.Equal(Right, hands._primaryHand);
    }

    [Fact]
    public void MenuPointerFollowsTheFingerAndPressesOnLettingGo()
    {
        Vector3 head = Find("CenterEyeAnchor").transform.position;
        Vector3 button = Find("TestButton").transform.position;
        // The thumb tip 30% of the way from the eye anchor to the button aims the pointer at it;
        // height is compared to one decimal place.
        Tip(Right, 0, head + (button - head) * 0.3f);
        PlayerLoop.Run(0.5f);
        Assert.Equal(Find("MenuCanvas").transform.InverseTransformPoint(button).y, Find<RectTransform>("Pointer").anchoredPosition.y, 1);

        Pinch(Right);
        Assert.True(Find<TestButton>("TestButton").pressed);
        Tip(Right, 0, head + (button + new Vector3(0.6f, 0, 0) - head) * 0.3f);
        Assert.False(Find<TestButton>("TestButton").pressed);
        Pinch();
        PlayerLoop.Step();
        // Letting go over the button again must leave the old button destroyed, which Object's ==
        // reports as equal to null, with the active scene still named Drifting.
        TestButton old = Find<TestButton>("TestButton");
        Tip(Right, 0, head + (button - head) * 0.3f);
        Pinch(Right);
        Pinch();
        Assert.True(old == null);
        Assert.Equal("Drifting", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PinchingWithThePalmAwayAimsAndLettingGoTeleports()
    {
        Vector3 finger = new Vector3(0.2f, 1.2f, 0.5f);
        Tip(Right, 0, finger);
        Tip(Right, 1, finger);
        Pinch(Right);
        PlayerLoop.Step();
        LineRenderer line = Find<LineRenderer>("TeleportLine");
        Assert.True(line.gameObject.activeSelf);
        // The aim line has 11 points from the finger to a target on the ground at y 0, where the
        // pointer also sits.
        Assert.Equal(11, line.positionCount);
        Assert.Equal(finger, line.GetPosition(0));
        Vector3 target = line.GetPosition(10);
        Assert.Equal(0f, target.y, 3);
        Assert.Equal(target, Find("TeleportPointer").transform.position);

        Pinch();
        Assert.Equal(1f, The<OVRScreenFade>().targetAlpha);
        Assert.True(Find<AudioSource>("PlayerVR").isPlaying);
        // Within 0.6 s the player reaches the target and the fade target returns to 0; after 0.4 s
        // more, a new pinch and release starts a fade again.
        PlayerLoop.Run(0.6f);
        Assert.Equal(target, Find("PlayerVR").transform.position);
        Assert.Equal(0f, The<OVRScreenFade>().targetAlpha);
        PlayerLoop.Run(0.4f);
        Pinch(Right);
        PlayerLoop.Step();
        Pinch();
        Assert.Equal(1f, The<OVRScreenFade>().targetAlpha);
    }
}
