using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays from a fresh engine with the example's scenes, the same draws each time, and fails if the frames logged an error.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A fixed seed makes every Random draw in the test repeat from run to run.
    /// </summary>
    protected GameTest() => UnityEngine.Random.InitState(7);

    protected static GameObject Find(string name) => Program.Find(name);
    protected static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();
    /// <summary>
    /// Passing true also finds inactive objects.
    /// </summary>
    protected static T The<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>(true);
    protected static string TextOf(string name) => Find<UnityEngine.UI.Text>(name).text;

    // A fresh game whose main menu led to the scene; the scene's Starts run in the next frame.
    protected static void Load(string scene, bool vr = true)
    {
        Program.Start(vr);
        SceneManager.LoadScene(scene);
        PlayerLoop.Step();
    }

    // A component the scenes don't hold, wired before it wakes, as a scene would wire it.
    protected static T Make<T>(params object[] fields) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // The object starts inactive, so Awake and OnEnable wait until the fields below are set.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        // fields alternates name and value, so an odd count throws on the missing value.
        for (int i = 0; i < fields.Length; i += 2) Scenes.Set(c, (string)fields[i], fields[i + 1]);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// This makes a mono clip at 44100 Hz; the default 0.5 s gives 22050 samples.
    /// </summary>
    protected static AudioClip Clip(string name, float seconds = 0.5f) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    /// <summary>
    /// A test fails if any error was logged during its frames, even when all its asserts passed.
    /// </summary>
    public virtual void Dispose() => Assert.Empty(Debug.Errors);
}
