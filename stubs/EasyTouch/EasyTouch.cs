// Stand-in for the EasyTouch plug-in: raises the touch events for the touch that the start (host/)
// feeds in, one frame for the touch start and one for the lift; a touch that moved sideways also
// ends as a swipe.
using System;
using UnityEngine;

public class Gesture
{
    /// <summary>The touched object: active, with an enabled collider.</summary>
    public GameObject pickedObject;
    /// <summary>How far the finger moved sideways, in world units.</summary>
    public float swipeLength;
    internal float x;
    public Vector3 GetTouchToWorldPoint(float z) { return new Vector3(x, 0, z); }
}

public static class EasyTouch
{
    public static event Action<Gesture> On_TouchStart, On_TouchDown, On_TouchUp, On_SwipeEnd;
    static Gesture start, lift;

    static EasyTouch()
    {
        Engine.BeforeUpdate += () =>
        {
            if (start != null) Send(On_TouchStart, start);
            if (lift != null)
            {
                Send(On_TouchDown, lift);
                Send(On_TouchUp, lift);
                if (lift.swipeLength > 0) Send(On_SwipeEnd, lift);
            }
            start = lift = null;
        };
    }

    static void Send(Action<Gesture> handlers, Gesture gesture)
    {
        if (handlers != null)
            foreach (Action<Gesture> handler in handlers.GetInvocationList()) Engine.Safe(() => handler(gesture));
    }

    /// <summary>Queues the touch start for the next frame.</summary>
    internal static void Touch(GameObject picked) { start = new Gesture { pickedObject = picked }; }

    /// <summary>Queues the lift for the next frame, dx world units from where the touch started.</summary>
    internal static void Lift(GameObject picked, float dx) { lift = new Gesture { pickedObject = picked, x = dx, swipeLength = Math.Abs(dx) }; }
}
