// Stand-in for the Oculus Integration SDK: controller input, tracked hands and their skeletons, and the
// screen fade. The headset is not here: the host sets what it would report.
using System.Collections.Generic;
using UnityEngine;

public static class OVRInput
{
    public enum Controller { LTouch = 1, RTouch = 2 }
    public enum Button { PrimaryIndexTrigger, PrimaryHandTrigger, Start }
    public enum Axis2D { PrimaryThumbstick }

    static readonly HashSet<(Button, Controller)> held = new HashSet<(Button, Controller)>(), down = new HashSet<(Button, Controller)>(), before = new HashSet<(Button, Controller)>();
    static readonly Dictionary<Controller, Vector2> axes = new Dictionary<Controller, Vector2>();
    static readonly Dictionary<Controller, (Vector3, Quaternion)> poses = new Dictionary<Controller, (Vector3, Quaternion)>();
    static readonly Controller[] all = { Controller.LTouch, Controller.RTouch };

    public static bool Get(Button button, Controller controller) => held.Contains((button, controller));
    public static bool Get(Button button) => Get(button, Controller.LTouch) || Get(button, Controller.RTouch);
    public static bool GetDown(Button button, Controller controller) => down.Contains((button, controller));
    public static bool GetDown(Button button) => GetDown(button, Controller.LTouch) || GetDown(button, Controller.RTouch);
    public static Vector2 Get(Axis2D axis, Controller controller) => axes.TryGetValue(controller, out Vector2 v) ? v : Vector2.zero;
    public static Vector2 Get(Axis2D axis)
    {
        foreach (Controller c in all)
            if (Get(axis, c).magnitude > 0) return Get(axis, c);
        return Vector2.zero;
    }
    public static Vector3 GetLocalControllerPosition(Controller controller) => poses.TryGetValue(controller, out var p) ? p.Item1 : Vector3.zero;
    public static Quaternion GetLocalControllerRotation(Controller controller) => poses.TryGetValue(controller, out var p) ? p.Item2 : Quaternion.identity;

    // Host: a button held or released, a thumbstick's axis, a controller's pose in the tracking space.
    public static void SetButton(Button button, Controller controller, bool isHeld)
    {
        if (isHeld) held.Add((button, controller));
        else held.Remove((button, controller));
    }
    public static void SetAxis(Controller controller, Vector2 value) => axes[controller] = value;
    public static void SetPose(Controller controller, Vector3 position, Quaternion rotation) => poses[controller] = (position, rotation);

    internal static void NewFrame()
    {
        down.Clear();
        foreach (var b in held) if (!before.Contains(b)) down.Add(b);
        before.Clear();
        before.UnionWith(held);
    }

    internal static void Release()
    {
        held.Clear();
        before.Clear();
        down.Clear();
        axes.Clear();
        poses.Clear();
    }
}

public class OVRHand : MonoBehaviour
{
    public enum HandFinger { Thumb, Index, Middle, Ring, Pinky }
    bool pinching;

    /// <summary>
    /// Every finger reports the same pinch in this stub, unlike OVRHand, which tracks each finger
    /// separately.
    /// </summary>
    public bool GetFingerIsPinching(HandFinger finger) => pinching;
    /// <summary>
    /// Strength is only 0 or 1 here, where OVRHand also gives values in between as the fingers
    /// close.
    /// </summary>
    public float GetFingerPinchStrength(HandFinger finger) => pinching ? 1f : 0f;

    // Host: the index finger pinches or lets go.
    public void SetPinch(bool isPinching) => pinching = isPinching;
}

public class OVRBone
{
    public Transform Transform { get; internal set; }
}

public class OVRSkeleton : MonoBehaviour
{
    public enum SkeletonType { HandLeft, HandRight }
    [SerializeField] SkeletonType _skeletonType;
    readonly List<OVRBone> bones = new List<OVRBone>();

    // 24 bones under the skeleton; 19 to 23 are the finger tips, thumb first, which the host moves.
    public IList<OVRBone> Bones => bones;
    public SkeletonType GetSkeletonType() => _skeletonType;

    void Awake()
    {
        for (int i = 0; i < 24; i++)
        {
            var bone = new GameObject("Bone" + i);
            bone.transform.parent = transform;
            bone.transform.localPosition = Vector3.zero;
            bones.Add(new OVRBone { Transform = bone.transform });
        }
    }
}

public class OVRScreenFade : MonoBehaviour
{
    public Color fadeColor = Color.black;
    public float fadeTime = 2;

    // Host: the alpha the screen is fading to.
    public float targetAlpha { get; private set; }

    /// <summary>
    /// Only sets the target alpha, and nothing fades over fadeTime, unlike OVRScreenFade, which
    /// darkens the screen gradually.
    /// </summary>
    public void FadeOut() => targetAlpha = 1;
    public void FadeIn() => targetAlpha = 0;
}
