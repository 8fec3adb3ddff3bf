// The Unity player's part: builds scene 0 (main) and scene 1 (recognition) in code, as their scene
// files would hold them, and turns the commands typed on standard input into input, one a line.
using System;
using System.Globalization;
using System.Linq;
using miderel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own: the scene builders only create objects, which the GameObject
/// constructor registers with the player, and Command reaches them again by name through
/// GameObject.Find.
/// </summary>
public static class Program
{
    /// <summary>
    /// Scene 0 is built and started before the first line is read. Input ends when ReadLine gives
    /// null. A bad command, such as an unknown object name (NullReferenceException) or a word that
    /// is not a number (FormatException), is printed beside its line and the loop goes on to the
    /// next line.
    /// </summary>
    public static void Main()
    {
        Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (SystemException e)
            {
                Console.WriteLine($"{line}: {e.Message}");
            }
        }
    }

    /// <summary>
    /// The scene list must be set before the load, because LoadLevelAsync only records the index.
    /// The Frame call then builds that scene at its start and runs Start on the new scripts in the
    /// same frame.
    /// </summary>
    public static void Load(int scene)
    {
        Player.Scenes = new Action[] { MainScene, RecognitionScene };
        Application.LoadLevelAsync(scene);
        Player.Frame();
    }

    public static void Command(string line)
    {
        // Runs of spaces count as one because empty entries are removed, so "click   A6" still
        // gives two words. Word 0 is the command, and word 1 is an object name or the first
        // argument.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The lookup runs for every command, even when word 1 is a number or a key. A missing word
        // 1 searches for "", and a name that matches no object gives null, which throws only in
        // the commands that use target.
        GameObject target = GameObject.Find(word.ElementAtOrDefault(1) ?? "");
        switch (word.FirstOrDefault())
        {
            case "click":
                // Three or more words give a screen point in pixels, pressed over the world. For
                // example, "click 400 300" is the centre of the 800 by 600 screen.
                if (word.Length > 2)
                {
                    Player.Press(new Vector3(Number(word[1]), Number(word[2]), 0), null);
                }
                else
                {
                    // The press counts as over the UI only when the object has a UIBehaviour
                    // (Image, Text or Slider). A Button-made object such as closeButton therefore
                    // blocks the world, while a tagged box is left to the scripts' raycast.
                    Player.Press(Camera.main.WorldToScreenPoint(target.transform.position), target.GetComponent<UIBehaviour>() != null ? target : null);
                }
                // Scripts see the mouse go down in this frame and see it come up in the frame at
                // the end of Command, because Frame clears the input flags after each frame.
                Player.Frame();
                Player.Release();
                break;
            case "slide":
                // The slider itself is the UI object under the pointer. One frame lets the scripts
                // react to the press before the value changes, and the release is then seen in the
                // closing frame.
                Player.Press(Camera.main.WorldToScreenPoint(target.transform.position), target);
                Player.Frame();
                target.GetComponent<Slider>().value = Number(word[2]);
                Player.Release();
                break;
            case "touch":
                Player.Touch();
                break;
            case "look":
                Camera.main.transform.LookAt(target.transform);
                break;
            case "send":
                // As a button's OnClick would: the public method of that name on the object's scripts.
                foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
                {
                    // GetMethod finds only public methods, and a script without one of that name
                    // is skipped through the null check. The method is called with no arguments.
                    script.GetType().GetMethod(word[2])?.Invoke(script, null);
                }
                break;
            case "pref":
                // Nothing is run here, so no frame passes. Scripts read the value when they next
                // ask, for example on the next scene load.
                PlayerPrefs.SetString(word[1], word[2]);
                return;
            case "wait":
                // Run already steps whole frames until the time has passed, so no extra frame
                // follows.
                Player.Run(Number(word[1]));
                return;
            case "show":
                Console.WriteLine(target.ToString());
                return;
            // An empty or all-space line gives no words.
            case null:
                return;
            default:
                Console.WriteLine("commands: click NAME | click X Y | slide NAME V | touch | look NAME | send NAME METHOD | pref KEY VALUE | wait SECONDS | show NAME");
                return;
        }
        // Closes click, slide, touch, look and send with one frame, so the scripts see what the
        // command changed. For click and slide, this is the frame in which the button comes up.
        Player.Frame();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any system locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// The constructor already adds the object to the scene list. SetActive prints only on a
    /// change, so an object made active prints nothing while the scene is built.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    // An object picked by its tag: named after it, with a box collider.
    static GameObject Tagged(string tag, float x, float y, float z = 0, GameObject parent = null)
    {
        GameObject made = Make(tag, x, y, z, parent);
        made.tag = tag;
        made.AddComponent<BoxCollider>();
        return made;
    }

    /// <summary>
    /// Used for objects that exist only to hold one component, such as a script or an Animator.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new() => Make(name, active: active).AddComponent<T>();

    /// <summary>
    /// The Image is a UIBehaviour, so Command treats a click on such an object as a tap on the UI.
    /// </summary>
    static GameObject Button(string name, bool active = true) => Add<Image>(name, active).gameObject;

    /// <summary>
    /// With 1000 samples a second, the clip lasts the given seconds. For example, Clip("clip1", 20)
    /// has 20000 samples and a length of 20.
    /// </summary>
    static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 1000, 1, 1000, false);

    /// <summary>
    /// The mesh gets four vertices, a 1 by 2 quad at height 3, before T is added, so the vertices
    /// are already there when T's Start runs in the first frame.
    /// </summary>
    static void Shining<T>(string name, float x) where T : Component, new()
    {
        GameObject made = Make(name, x, 3);
        made.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 2, 0), new Vector3(1, 2, 0) };
        made.AddComponent<T>();
    }

    /// <summary>
    /// Wires each script's public fields as the inspector would. The menu items are children of
    /// fx_Base_Top, so hiding the menu takes them out of the raycast too.
    /// </summary>
    static void MainScene()
    {
        GameObject mainCamera = Make("MainCamera", 0, 0, -10);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<Set60Fps>();
        Add<EventSystem>("EventSystem");

        GameObject menu = Make("fx_Base_Top");
        GameObject[] items = { Tagged("button1", -3, 0, 0, menu), Tagged("button2", -1, 0, 0, menu), Tagged("button3", 1, 0, 0, menu), Tagged("button4", 3, 0, 0, menu) };
        Animator[] exitAnimator = { Add<Animator>("exitAnimator0"), Add<Animator>("exitAnimator1"), Add<Animator>("exitAnimator2") };
        GameObject fall = Make("fall", active: false);
        Tagged("A6", 0, 2, 0, fall);
        Animator zhaojun = Add<Animator>("zhaojun", false);
        Tagged("zhaojunClose", 3, 2, 0, zhaojun.gameObject);
        // The six exhibits sit at x = i * 1.2 - 4.2. For example, i = 1 gives -3, and i = 6 gives
        // 3.
        for (int i = 1; i <= 6; i++)
        {
            Tagged("zhaojun0" + i, i * 1.2f - 4.2f, -2, 0, zhaojun.gameObject);
        }
        GameObject foodCanvas = Make("foodCanvas", active: false);
        AudioSource diLiGaiKuang = Add<AudioSource>("diLiGaiKuang");
        diLiGaiKuang.clip = Clip("diLiGaiKuang", 60);

        // ClickmodechangeAnimation and ButtonEvent get the same objects, so a change that one
        // script makes is seen by the other.
        ClickmodechangeAnimation click = Add<ClickmodechangeAnimation>("ClickmodechangeAnimation");
        click.fx_Base_Top = menu;
        click.fx_Jingwei = Make("fx_Jingwei", active: false);
        click.fall = fall;
        click.person = Make("person", active: false);
        click.backButton = Button("backButton", false);
        click.exitAnimator = exitAnimator;
        click.taiZi = Make("taiZi", active: false);
        click.foodCanvas = foodCanvas;
        click.zhaojun = zhaojun.gameObject;
        click.AIM = Make("AIM", active: false);
        click.hideGame = items;
        click.zhaojunAnimator = zhaojun;
        click.diLiGaiKuang = diLiGaiKuang;
        click.shuoMing = Add<Text>("shuoMing");

        ButtonEvent buttons = Add<ButtonEvent>("ButtonEvent");
        buttons.fx_Base_Top = menu;
        buttons.fx_Jingwei = click.fx_Jingwei;
        buttons.fall = fall;
        buttons.target = new[] { Add<Animator>("target0"), Add<Animator>("target1") };
        buttons.backButton = click.backButton;
        // Over button1, so that a tap on it lands on the UI and not on the menu behind.
        buttons.closeButton = Button("closeButton");
        buttons.closeButton.transform.position = items[0].transform.position;
        buttons.backToMain = Button("backToMain", false);
        buttons.person = click.person;
        buttons.hideGame = items;
        buttons.diLiGaiKuang = diLiGaiKuang;
        buttons.backAnimator = exitAnimator;
        buttons.FoodGameObject = foodCanvas;
        buttons.AIM = click.AIM;
        buttons.zhaojunbowuguan = click.taiZi;
        buttons.panduan = Make("panduan", active: false);
        buttons.mapWuLuMuQi = Add<Animator>("mapWuLuMuQi");

        // The audio script sits on the same object as its AudioSource, so its GetComponent finds
        // that source.
        audio music = Add<AudioSource>("audio").gameObject.AddComponent<audio>();
        music.player = Button("player");
        music.pause = Button("pause", false);
        music.processScroll = Add<Slider>("Slider");
        music.impact = new[] { Clip("clip0", 10), Clip("clip1", 20), Clip("clip2", 30) };
        // Only plane1 starts shown, which matches impact[1], the clip set on the source two lines
        // below.
        music.planes = new[] { Make("plane0", active: false), Make("plane1"), Make("plane2", active: false) };
        music.GetComponent<AudioSource>().clip = music.impact[1];

        Shining<ColorChanger>("ColorChanger", -3);
        Shining<ColorChangerVertex>("ColorChangerVertex", 2);
        LookAtMe texiao = Make("texiao", 2, 2, 0).AddComponent<LookAtMe>();
        texiao.texiao = texiao.gameObject;
        texiao.camera = mainCamera;
        Add<SwitchScene>("SwitchScene");
    }

    /// <summary>
    /// The camera object holds both RayPan and the Camera that RayPan uses, and its MainCamera tag
    /// makes it Camera.main for the look and click commands.
    /// </summary>
    static void RecognitionScene()
    {
        GameObject arCamera = Make("arCamera", 0, 0, -10);
        arCamera.tag = "MainCamera";
        RayPan pan = arCamera.AddComponent<RayPan>();
        pan.arCamera = arCamera.AddComponent<Camera>();
        pan.arCamera1 = arCamera;
        pan.panAnimator = Add<Animator>("panAnimator");
        pan.foodAnimator = Add<Animator>("foodAnimator");
        // The eight targets "001" to "008" stand 3 units apart at x 3 to 24, each 10 units in
        // front of the camera's plane.
        for (int i = 1; i <= 8; i++)
        {
            Tagged("00" + i, 3 * i, 0, 10);
        }

        CameraPoint point = Add<CameraPoint>("CameraPoint");
        point.uishow = Button("uishow");
        point.aim = Button("aim", false);
        point.person = Make("person");

        readJson read = Add<readJson>("readJson");
        read.shuoMing = Add<Text>("shuoMing");
        read.AudioClip = Add<AudioSource>("AudioClip");
        read.imagePic = Add<Image>("imagePic");
        // Eight sprites, pic0 to pic7, one for each spot.
        read.pic = Enumerable.Range(0, 8).Select(i => new Sprite { name = "pic" + i }).ToArray();
        Add<SwitchScene>("SwitchScene");
        Add<EventSystem>("EventSystem");
    }
}
