// Stand-in for 2D Toolkit (tk2d): sprites, sprite animators and the camera, without art or
// rendering. A sprite collection is blank: it gives each sprite name it is asked for its own id.
using UnityEngine;

public class tk2dSpriteCollectionData : Object { }

public class tk2dSprite : Behaviour
{
    public int spriteId;
    public Color color = Color.white;
    public tk2dSpriteCollectionData Collection;

    /// <summary>The same name always gives the same id (1000 to 9999).</summary>
    public int GetSpriteIdByName(string name)
    {
        int id = 0;
        foreach (char c in name) id = (id * 31 + c) % 9000;
        return 1000 + id;
    }
}

public class tk2dSpriteAnimator : Behaviour
{
    /// <summary>The clip last asked for; Play() replays it.</summary>
    public string clip;
    public void Play() { }
    public void Play(string name) { clip = name; }
}

public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode { None, FitHeight }
    public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : Behaviour
{
    public tk2dCameraResolutionOverride CurrentResolutionOverride = new tk2dCameraResolutionOverride();
    public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}
