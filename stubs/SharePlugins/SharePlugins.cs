// Stand-ins for the device and social plug-ins: the installed-app check (answers from the
// GAME_INSTALLED_APPS setting), the Twitter/LINE and Facebook shares (printed, not sent) and the ad
// banner web view (its showing and hiding printed).
using System;
using System.Linq;
using UnityEngine;

public static class CheckAppInstalled
{
    public static bool AppInstalled(string app)
    {
        return (Environment.GetEnvironmentVariable("GAME_INSTALLED_APPS") ?? "").Split(',').Contains(app);
    }
}

public static class SPShareUtility
{
    public static void TwitterShare(string text, Texture2D image) { Engine.Print("share twitter: " + text); }
    public static void LineShare(string text, Texture2D image) { Engine.Print("share line: " + text.Trim()); }
}

public class ShareFBScript : MonoBehaviour
{
    public string linkPictureShare, linkShare, linkNameShare, linkDescriptionShare;
    public bool HasConnection() { return Application.internetReachability != NetworkReachability.NotReachable; }
    public void ShareFB() { Engine.Print("share facebook: " + linkNameShare + " " + linkShare); }
}

public class WebViewScript : MonoBehaviour
{
    bool shown;
    public void Show(bool show)
    {
        if (show != shown) Engine.Print("banner " + (show ? "shown" : "hidden"));
        shown = show;
    }
}
