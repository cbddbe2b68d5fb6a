/*
 * Plays the Mining scene as the non-VR player, steering with on-screen joysticks and using the
 * sliding Tablet2D, the 2D gas detector and radio, and the show-answer teleport. Joystick input is
 * faked by calling the Joystick's drag and pointer-up handlers directly. Tests that need a known
 * round replace TabletGameManager.Instance.WorkCardObjects after Load and before the next Step, so
 * the round is picked from that array. A row counts as right when the player's OK mark disagrees
 * with whether a deviation of that type was placed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Mining2DTests : GameTest
{
    /// <summary>
    /// The offset is added to the stick's own position and sent as the pointer position, so (0,
    /// 100) is a straight-up push.
    /// </summary>
    static void Drag(string stick, float x, float y)
    {
        var joystick = Find<Joystick>(stick);
        joystick.OnDrag(new PointerEventData { position = (Vector2)joystick.transform.position + new Vector2(x, y) });
    }

    /// <summary>
    /// A blank pointer-up event; the tests expect movement to stop within a frame after it.
    /// </summary>
    static void Release(string stick) => Find<Joystick>(stick).OnPointerUp(new PointerEventData());

    [Fact]
    public void OnlyThe2DPlayerPlaysAndItsTabletIsChecked()
    {
        Load("Mining", false);
        // One more frame after Load, as the other tests take before reading the round's picks.
        PlayerLoop.Step();
        Assert.False(Find("PlayerVR").activeSelf);
        Assert.True(Find("Player2D").activeSelf);
        // Only the Roads row is marked OK before the answers are checked.
        Program.Row(false, WorkCardType.Roads).SetIsOk(true);
        The<Tablet2D>().CheckAnswers();
        foreach (WorkCardType type in System.Enum.GetValues<WorkCardType>())
        {
            bool placed = TabletGameManager.Instance.PickedWorkCardObjects.Any(w => w.WorkCardType == type);
            // Roads marked OK is right only when no Roads item was placed; for every other type
            // right equals placed, so unmarked rows grade as not OK.
            bool right = (type == WorkCardType.Roads) != placed;
            Assert.Equal(right ? "OIKEIN" : "VÄÄRIN", Program.Row(false, type).GetComponentInChildren<AnswerPanel>().GetComponent<Text>().text);
            // The VR tablet's answer panels stay hidden, so checking the 2D tablet does not grade
            // the VR one.
            Assert.False(The<Tablet>().GetTabletObjectCheck(type).GetComponentInChildren<AnswerPanel>(true).gameObject.activeSelf);
        }
    }

    [Fact]
    public void SticksMoveAndTurnThePlayerUnlessTheTabletIsUp()
    {
        Load("Mining", false);
        GameObject player = Find("Player2D");
        Drag("JoystickMove", 0, 100);
        PlayerLoop.Run(0.5f);
        Assert.InRange(player.transform.position.z, 0.9f, 1.1f);
        // Walking plays footsteps through the left foot's source.
        Assert.True(Find("LeftFoot").GetComponent<AudioSource>().isPlaying);
        Release("JoystickMove");
        // One frame after release lets the stop take effect before the resting position is
        // recorded.
        PlayerLoop.Step();
        Vector3 stopped = player.transform.position;
        PlayerLoop.Run(0.2f);
        Assert.Equal(stopped, player.transform.position);

        // Two seconds of diagonal look input turn the body to yaw 200 and the camera to x 270,
        // which is how Unity reports -90.
        Drag("JoystickLook", 100, 100);
        PlayerLoop.Run(2f);
        Release("JoystickLook");
        Assert.Equal(200f, player.transform.eulerAngles.y, 1);
        Assert.Equal(270f, Find("Camera2D").transform.eulerAngles.x, 1);
        Drag("JoystickMove", 0, 100);
        PlayerLoop.Step();
        // At yaw 200 the forward x part is sin(200°) = -sin(20°) ≈ -0.342, so a forward push at 2
        // units per second gives an x velocity of about -0.684.
        Assert.Equal(-2f * (float)System.Math.Sin(20 * Mathf.Deg2Rad), player.GetComponent<Rigidbody>().velocity.x, 3);

        Release("JoystickMove");
        PlayerLoop.Step();
        // With the tablet up, both sticks are pushed yet neither the position nor the yaw changes.
        The<Tablet2D>().IsVisible = true;
        Drag("JoystickMove", 0, 100);
        Drag("JoystickLook", 100, 0);
        stopped = player.transform.position;
        PlayerLoop.Run(0.2f);
        Assert.Equal(stopped, player.transform.position);
        Assert.Equal(200f, player.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void TabletSlidesInAndOutAndLeadsBackToTheMenu()
    {
        Load("Mining", false);
        var tablet = The<Tablet2D>();
        var container = Find<RectTransform>("Container");
        PlayerLoop.Step();
        // The tablet container rests 1080 below its anchor and slides to 0 within a second once
        // visible, then back again when hidden.
        Assert.Equal(-1080f, container.anchoredPosition.y, 1);
        tablet.IsVisible = true;
        PlayerLoop.Run(1f);
        Assert.Equal(0f, container.anchoredPosition.y, 1);
        tablet.CheckAnswers();
        // Checking the answers swaps the tablet's Done button for Continue.
        Assert.False(Find("Done2D").activeSelf);
        Assert.True(Find("Continue2D").activeSelf);
        tablet.IsVisible = false;
        PlayerLoop.Run(1f);
        Assert.Equal(-1080f, container.anchoredPosition.y, 1);
        // ReturnToMenu reaches the main menu after a single frame, with no fade to wait for.
        tablet.ReturnToMenu();
        PlayerLoop.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GasDetectorAndRadioComeBeforeTheCameraAndShowTheTunnel()
    {
        Load("Mining", false);
        // The 2D radio is the only candidate, so it is placed and its meter reads empty; the
        // second Load below shows partial reception when another item is placed.
        TabletGameManager.Instance.WorkCardObjects = new[] { Find<WorkCardObject>("Radio2D") };
        PlayerLoop.Step();
        var detector = The<gasDetector2d>();
        var radio = The<Radio2d>();
        Assert.Equal(0f, radio.GetComponentInChildren<Image>().fillAmount);
        detector.ToggleVisiblity();
        radio.ToggleVisiblity();
        PlayerLoop.Run(1f);
        // Both devices end at the same point, 1.6 up and 0.25 forward, within 0.01.
        Vector3 front = new Vector3(0, 1.6f, 0.25f);
        Assert.True(Vector3.Distance(front, detector.transform.position) < 0.01f && Vector3.Distance(front, radio.transform.position) < 0.01f);
        GasLevels gas = The<GasLevels>();
        // The readout is built from the scene's GasLevels values, one gas per line with its unit.
        Assert.Equal($"O2: {gas.o2} % \nCO: {gas.co} ppm \nNO2: {gas.no2} ppm \nNH3: {gas.nh3} pmm", detector.GetComponent<Text>().text);
        detector.Hide();
        radio.Hide();
        PlayerLoop.Run(1f);
        // Hiding moves both devices below y -3.
        Assert.True(detector.transform.position.y < -3 && radio.transform.position.y < -3);

        // A second Load starts a fresh game within the same test; with Trash as the only candidate
        // the meter fill lies between 0.4 and 0.8.
        Load("Mining", false);
        TabletGameManager.Instance.WorkCardObjects = new[] { Find<WorkCardObject>("Trash") };
        PlayerLoop.Step();
        Assert.InRange(The<Radio2d>().GetComponentInChildren<Image>().fillAmount, 0.4f, 0.8f);
    }

    [Fact]
    public void ShowAnswerInTwoDShowsTheDeviationAndMovesThePlayerThere()
    {
        Load("Mining", false);
        WorkCardObject placed = Find<WorkCardObject>("Extinguisher");
        TabletGameManager.Instance.WorkCardObjects = new[] { placed };
        PlayerLoop.Step();
        TabletObject row = Program.Row(false, WorkCardType.Equipments);
        row.SetIsOk(true);
        The<Tablet2D>().CheckAnswers();
        The<Tablet2D>().IsVisible = true;
        // Press2d is the 2D route of the show-answer button: it opens the row's summary, hides the
        // tablet and highlights the placed item.
        row.GetComponentInChildren<ShowAnswerButton>().Press2d();
        Assert.True(row.GetComponentInChildren<SummaryPanel>().gameObject.activeSelf);
        Assert.False(The<Tablet2D>().IsVisible);
        var point = placed.GetComponent<EndTeleportPoint>();
        Assert.True(point.highlightObjs[0].gameObject.activeSelf);
        PlayerLoop.Run(1f);
        Transform player = Find("Player2D").transform;
        // The player lands on the target's x and z at height 0, dropping the target's own height,
        // and takes the target's yaw.
        Assert.Equal(new Vector3(point.target.position.x, 0, point.target.position.z), player.position);
        Assert.Equal(point.target.eulerAngles.y, player.eulerAngles.y, 2);
    }
}
