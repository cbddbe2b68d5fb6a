// Starts the game in Unity's place: loads the main menu, picks the language given and presses Mining, as the
// player would.  dotnet run --project example -- [2d] [fi|en|sv]
using System;
using System.Linq;
using UnityEngine;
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
