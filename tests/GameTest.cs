using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays from a fresh engine with the example's scenes, the same draws each time, and fails if the frames logged an error.
public abstract class GameTest : IDisposable
{
    protected GameTest() => UnityEngine.Random.InitState(7);

    protected static GameObject Find(string name) => Program.Find(name);
    protected static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();
    protected static T The<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>(true);
    protected static string TextOf(string name) => Find<UnityEngine.UI.Text>(name).text;

    public virtual void Dispose() => Assert.Empty(Debug.Errors);
}
