// Starts the game in Unity's place and plays a Mining round as the player would: loads the main menu, picks the
// language given, presses Mining, answers the categories given, presses done and prints each category's answer.
//   dotnet run --project example -- [2d] [fi|en|sv] [Category=ok|notok ...]
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.XR;

public static class Program
{
    public static int Main(string[] args)
    {
        bool vr = !args.Contains("2d");
        string language = args.FirstOrDefault(a => a == "fi" || a == "en" || a == "sv");
        Start(vr);
        if (language != null) PickLanguage(vr, language);
        if (vr) Press(Find("ButtonMining"));
        else UnityEngine.Object.FindObjectOfType<MainMenu2D>().OpenMining();
        PlayerLoop.Run(1f);
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        foreach (string arg in args.Where(a => a.Contains('=')))
        {
            string[] parts = arg.Split('=');
            Answer(vr, Enum.Parse<WorkCardType>(parts[0]), parts[1] == "ok");
        }
        if (vr)
        {
            HoldTablet(true);
            Press(Find("TabletDoneButton"));
        }
        else UnityEngine.Object.FindObjectOfType<Tablet2D>().CheckAnswers();
        PlayerLoop.Step();
        foreach (WorkCardType type in Enum.GetValues<WorkCardType>())
            Console.WriteLine(type + ": " + Row(vr, type).GetComponentInChildren<AnswerPanel>(true).GetComponent<Text>().text);
        return Debug.Errors.Count == 0 ? 0 : 1;
    }

    // A fresh engine with the main menu loaded, a VR run or a 2D run.
    public static void Start(bool vr)
    {
        PlayerLoop.Reset();
        Debug.Errors.Clear();
        XRSettings.enabled = vr;
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        PlayerLoop.Step();
        PlayerLoop.Step();
    }

    public static GameObject Find(string name)
        => UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).First();

    static void PickLanguage(bool vr, string language)
    {
        if (vr)
        {
            Press(Find("ButtonLanguageSettings"));
            Press(Find("Language_" + language));
        }
        else if (language == "fi") UnityEngine.Object.FindObjectOfType<MainMenu2D>().ChangeToFi();
        else if (language == "en") UnityEngine.Object.FindObjectOfType<MainMenu2D>().ChangeToEn();
        else Console.WriteLine("The 2D menu offers no " + language);
    }

    public static TabletObject Row(bool vr, WorkCardType type)
        => vr ? UnityEngine.Object.FindObjectOfType<Tablet>().GetTabletObjectCheck(type) : UnityEngine.Object.FindObjectOfType<Tablet2D>().GetTabletObjectCheck(type);

    // Holds the grip of the secondary controller, which brings the active hand item, or lets it go.
    public static void HoldTablet(bool hold)
    {
        OVRInput.SetButton(OVRInput.Button.PrimaryHandTrigger, VRControls.Instance.secondaryController, hold);
        PlayerLoop.Step();
    }

    // Sets a category OK or not OK: in VR with the pointer on the tablet's option, in 2D with the option's button method.
    public static void Answer(bool vr, WorkCardType type, bool ok)
    {
        TabletObject row = Row(vr, type);
        if (!vr)
        {
            row.SetIsOk(ok);
            return;
        }
        HoldTablet(true);
        Press(row.GetComponentsInChildren<TabletOption>()[ok ? 0 : 1].gameObject);
    }

    // Aims the primary controller at the target and pulls its trigger for one frame.
    public static void Press(GameObject target)
    {
        VRControls controls = VRControls.Instance;
        Vector3 hand = new Vector3(0, 1.4f, 0);
        Vector3 from = controls.transform.TransformPoint(hand);
        Quaternion aim = Quaternion.Inverse(controls.transform.rotation) * Quaternion.LookRotation(target.transform.position - from);
        OVRInput.SetPose(controls.primaryController, hand, aim);
        PlayerLoop.Step();
        OVRInput.SetButton(OVRInput.Button.PrimaryIndexTrigger, controls.primaryController, true);
        PlayerLoop.Step();
        OVRInput.SetButton(OVRInput.Button.PrimaryIndexTrigger, controls.primaryController, false);
        PlayerLoop.Step();
    }
}
