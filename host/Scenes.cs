// The start's scenes: which script sits on which object and the links between scripts that the
// game's scenes hold. Every other empty public object field is filled, as the editor's scene would
// have it, with a blank placeholder object named after the field (arrays: name and index), made a
// child of the script's object.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;

/// <summary>Moves on to the next scene once the loading scene has started.</summary>
public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// Set by Loading to the scene that follows, e.g. "Title" for SceneLoad and "Town" for
    /// SceneLoadTown.
    /// </summary>
    public string scene;
    /// <summary>
    /// Start runs on the first Engine.Step after the scene is built, and LoadLevel only queues the
    /// name, so the loading scene lasts that one frame and the next scene is built at its end.
    /// </summary>
    void Start() { Application.LoadLevel(scene); }
}

/// <summary>
/// Builds each scene from code; the builders run inside Engine.LoadScene after the old scene's
/// objects are destroyed and before the new ones wake, so every link set here is in place by Awake.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host runs this before its first LoadScene; a name missing from the table makes LoadScene
    /// print "no scene" and leave the old scene standing.
    /// </summary>
    public static void Register()
    {
        // SceneLoad is the starting scene; besides the loader it carries FixFps and
        // ControlPrefabsData, and it moves on to Title.
        Engine.scenes["SceneLoad"] = () => Loading("Title", typeof(FixFps), typeof(ControlPrefabsData));
        Engine.scenes["SceneLoadTown"] = () => Loading("Town");
        Engine.scenes["Title"] = Title;
        Engine.scenes["WorkScene"] = WorkScene;
        Engine.scenes["Result"] = Result;
        Engine.scenes["Town"] = Town;
    }

    /// <summary>
    /// Only the transform; a null parent leaves the object at the root of the hierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        return g;
    }

    /// <summary>A blank object with the components scripts look up: 2D collider, tk2d sprite and animator, text mesh, renderer.</summary>
    static GameObject Blank(string name, GameObject parent = null, string tag = "Untagged")
    {
        var g = Obj(name, parent, tag);
        // Because these are added before any script, a GetComponent call from the script finds a
        // component instead of null.
        foreach (var type in new[] { typeof(BoxCollider2D), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(TextMesh), typeof(Renderer) })
            g.AddComponent(type);
        return g;
    }

    static T Script<T>(string name, GameObject parent = null, string tag = "Untagged") where T : MonoBehaviour, new()
    {
        // The script goes on a Blank, so it always has the five lookup components beside it on its
        // own object.
        return Blank(name, parent, tag).AddComponent<T>();
    }

    static object Placeholder(string name, Type type, GameObject parent)
    {
        // Assets that are neither objects nor components, such as an AudioClip or TextAsset field,
        // are made bare and named, with no object in the scene.
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            var blank = (UnityEngine.Object)Activator.CreateInstance(type);
            blank.name = name;
            return blank;
        }
        var g = Blank(name, parent);
        // A component field reuses the Blank's own component when it has one, e.g. a TextMesh
        // field gets the Blank's TextMesh, so text written through the field is what Host's show
        // prints.
        return type == typeof(GameObject) ? g : (object)(g.GetComponent(type) ?? g.AddComponent(type));
    }

    /// <summary>Fills the script's empty public object fields with placeholders.</summary>
    static void Fill(MonoBehaviour script)
    {
        // Only public instance fields are looked at, so private and static links stay as the
        // script set them.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType;
            // An array that the script already allocates keeps its length; each null slot gets a
            // placeholder named by field and index, e.g. a three-slot field buttons gives
            // buttons0, buttons1 and buttons2.
            if (type.IsArray && field.GetValue(script) is Array array)
            {
                for (int i = 0; i < array.Length; i++)
                    if (array.GetValue(i) == null) array.SetValue(Placeholder(field.Name + i, type.GetElementType(), script.gameObject), i);
            }
            else if (typeof(IList).IsAssignableFrom(type) && field.GetValue(script) == null)
                field.SetValue(script, Activator.CreateInstance(type));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && field.GetValue(script) as UnityEngine.Object == null)
                field.SetValue(script, Placeholder(field.Name, type, script.gameObject));
        }
    }

    static void FillAll()
    {
        // Objects kept across loads are skipped so their scripts are not refilled; the scripts are
        // listed first because Fill adds objects while it runs, and any script that a placeholder
        // adds is not in that list and so stays unfilled.
        foreach (var script in Engine.objects.Where(o => !o.keep).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Fill(script);
    }

    /// <summary>
    /// First throws when no object has the name, so Hide and Into must name objects that exist by
    /// then, which for placeholders means after the fill; with repeated names the earliest made
    /// wins.
    /// </summary>
    static GameObject Find(string name) { return Engine.objects.First(o => o.name == name && !o.keep); }

    /// <summary>Objects that the scene holds hidden until a script shows them.</summary>
    static void Hide(params string[] names)
    {
        // This runs during the build, before LoadScene wakes the scene, and LoadScene wakes only
        // scripts on active objects, so scripts on a hidden object first wake when it is shown.
        foreach (var name in names) Find(name).SetActive(false);
    }

    /// <summary>Puts the named objects inside a dialog, so they show and hide with it.</summary>
    static void Into(string parent, params string[] names)
    {
        // The names are placeholders made by the fill, so these calls come after FillAll; a moved
        // child keeps its own active flag and shows again with the dialog.
        foreach (var name in names) Find(name).transform.parent = Find(parent).transform;
    }

    /// <summary>Every scene has a main camera and a SoundControl; the singleton keeps the first.</summary>
    static Camera Basics()
    {
        // The tag is what Camera.main looks for.
        var camera = Obj("MainCamera", null, "MainCamera");
        camera.AddComponent<tk2dCamera>();
        var sound = Obj("SoundControl");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundControl>();
        // Returned so the scene can give the camera to the scripts that hold it, as TitleScript
        // and TownScript do.
        return camera.AddComponent<Camera>();
    }

    static void Loading(string next, params Type[] scripts)
    {
        Basics();
        Script<txtLoading>("txtLoading");
        // Each extra script gets a Blank of its own named after its type, e.g. an object named
        // FixFps.
        foreach (var type in scripts) Blank(type.Name).AddComponent(type);
        Script<SceneLoader>("SceneLoader").scene = next;
        FillAll();
    }

    static void Title()
    {
        var camera = Basics();
        var title = Script<TitleScript>("background");
        // Made a child of the background, so ControlDebug hides and shows with it.
        var debug = Script<ControlDebug>("showDebug", title.gameObject);
        title.tk2dcamera = camera;
        title.showDebug = debug.gameObject;
        // The title is filled before the debug links are copied, so ControlDebug gets the same
        // button objects as TitleScript rather than placeholders of its own.
        Fill(title);
        debug.backGround = title.gameObject;
        debug.btnStart = title.buttonStart;
        debug.btnHelp = title.buttonHelp;
        debug.btnTown = title.buttonTown;
        debug.btnShowDebug = title.btnDebug;
        // Its parent is title.dialogMana, which exists only after Fill(title); the object carries
        // the tag manaTitle.
        var ads = Script<UnityAdsScript>("adsTitle", title.dialogMana, "manaTitle");
        ads.dialogMana = title.dialogMana;
        ads.buttonClose = title.buttonClose;
        Script<ControlExitGame>("ControlExitGame");
        Script<ScaleScreen>("ScaleScreen");
        FillAll();
        Into("dialog", "yes", "no");
        Into("diaglogInstallApp", "textInstallApp");
        Hide("showDebug", "dialog", "dialogNotConnect", "noAds");
    }

    static void WorkScene()
    {
        // The MainCamera script sits on the camera object that Basics made.
        Basics().gameObject.AddComponent<MainCamera>();
        // LoadPage looks the marks up by these tags in its Awake, so they are made here and left
        // active.
        var marks = new[] { Blank("objTrue", null, "True"), Blank("objFalse", null, "False") };
        Script<ConcentrateBarControl>("concentrateBar", null, "ConcentrateBar");
        var clock = Script<AnalogScript>("clock", null, "Clock");
        // An Obj rather than a Blank, so the holder has no collider, sprite or text of its own;
        // LoadPage builds its three pages under it.
        var loadPage = Obj("loadPage");
        loadPage.AddComponent<LoadPage>();
        var banner = Blank("objHoanThanhChiTieu");
        banner.AddComponent<DOTweenAnimation>();
        // Win and lose both use ControlLose; the winner effect sits under win and que and tea
        // under lose, so each group shows and hides with its panel.
        var win = Script<ControlLose>("win");
        Script<ControlEffecWinner>("winnerEffect", win.gameObject);
        var lose = Script<ControlLose>("lose");
        Script<ControlQue>("que", lose.gameObject);
        Script<ControlTea>("tea", lose.gameObject);
        // The clock and ControlGamePlay are given the same loadPage and banner objects, so both
        // scripts act on one page stack.
        clock.loadPage = loadPage;
        clock.win = win.gameObject;
        clock.lose = lose.gameObject;
        clock.hoanThanhChiTieu = banner;
        var play = Script<ControlGamePlay>("ControlGamePlay");
        play.clock = clock.gameObject;
        play.loadPage = loadPage;
        play.objTrue = marks[0];
        play.objFalse = marks[1];
        play.objHoanThanhChiTieu = banner;
        Script<ControlBackPress>("ControlBackPress");
        FillAll();
        Into("dialog", "yes", "no");
        Hide("win", "lose", "dialog", "concentrateMedium", "concentrateHigh", "concentrateVeryHigh", "effectText");
    }

    static void Result()
    {
        Basics();
        Script<ResultScript>("ResultScript");
        Script<ControlTextGetCoin>("textGetCoin");
        Script<ControlProgressJob>("ControlProgressJob");
        // Tagged manaResult; in Title the same script carries the tag manaTitle.
        Script<UnityAdsScript>("adsResult", null, "manaResult");
        FillAll();
        Hide("noAds");
    }

    static void Town()
    {
        var camera = Basics();
        var town = Script<TownScript>("TownScript");
        town.myCamera = camera;
        // The scroll view gets a 3D BoxCollider, which Host's Pick also accepts, so a drag can
        // start on it.
        town.scrollView = Obj("scrollView", town.gameObject);
        town.scrollView.AddComponent<BoxCollider>();
        // The loop follows listItem's length as TownScript allocates it; listScriptItem and
        // showTown are indexed the same way, so they must be at least as long.
        for (int i = 0; i < town.listItem.Length; i++)
        {
            town.listItem[i] = Blank("listItem" + i, town.scrollView);
            // Each item's own tk2dSprite from its Blank goes into listScriptItem.
            town.listScriptItem[i] = town.listItem[i].GetComponent<tk2dSprite>();
            town.showTown[i] = Blank("showTown" + i, town.scrollView);
            town.showTown[i].SetActive(false);
        }
        // Filled after the loop, so the items already set stay, and before the ads script, whose
        // parent and close button come from this fill.
        Fill(town);
        Script<ControlNextBackTown>("ControlNextBackTown").town = town.scrollView;
        var ads = Script<UnityAdsScript>("adsTown", town.dialogMana);
        ads.dialogMana = town.dialogMana;
        // buttonClose2 is moved into dialogMana below, so it shows only with that dialog.
        ads.buttonClose = town.buttonClose2;
        FillAll();
        Into("dialogBuy", "itemDetail", "textPrice", "textName1", "buttonBuy", "buttonCancle");
        Into("dialogNotEnoughMoney", "itemDetail2", "textPrice2", "textName2", "buttonClose1");
        Into("dialogMana", "buttonClose2");
        Hide("dialogBuy", "dialogNotEnoughMoney", "dialogMana", "noAds");
    }
}
