/*
 * Drives the example's two scenes through Program.Load and Program.Command, as a user typing at
 * the console would. Each test loads a scene with standard output sent to a fresh StringWriter,
 * types commands, and then checks either the text printed by those commands or the state of
 * objects found by name. The player's state is static, so the tests run one after another. Time
 * moves only in whole frames, so a "wait" in seconds becomes a number of frame steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each feature through the example's scenes and commands, as a user types them.
/// </summary>
public class FeatureTests
{
    /// <summary>
    /// Replaced at each Load, so output from an earlier test never counts.
    /// </summary>
    static StringWriter screen;
    static readonly string[] menuItems = { "button1", "button2", "button3", "button4" };

    static void Load(int scene)
    {
        // The output is redirected before the scene loads, so the lines printed during the first
        // frame, such as the frame rate and the focus mode, are captured.
        screen = new StringWriter();
        Console.SetOut(screen);
        Program.Load(scene);
    }

    // What the commands print.
    static string Type(params string[] commands)
    {
        // Type returns only the text printed from this point on, not the output of the load or of
        // earlier commands.
        int start = screen.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Program.Command(command);
        }
        return screen.ToString().Substring(start);
    }

    static GameObject Get(string name) => GameObject.Find(name);
    /// <summary>
    /// Uses the object's own flag and not its hierarchy, so a child under a hidden parent still
    /// counts as shown.
    /// </summary>
    static bool Shown(string name) => Get(name).activeSelf;
    static T Get<T>(string name) => Get(name).GetComponent<T>();

    [Theory]
    [InlineData("button1", "fall", "backButton shown")]
    [InlineData("button2", "fx_Jingwei", "diLiGaiKuang plays")]
    [InlineData("button3", "person", "backButton shown")]
    [InlineData("button4", "taiZi", "AIM shown")]
    public void MenuItemShowsItsSceneAndLocksTheMenu(string item, string scene, string also)
    {
        Load(0);
        string said = Type("click " + item);
        Assert.True(Shown(scene));
        Assert.True(Shown("backButton"));
        Assert.Contains(also, said);
        // Split gives one more piece than there are matches, so 3 means one exit trigger on each
        // of the three exit animators.
        Assert.Equal(3, said.Split("trigger exit").Length - 1);
        // A disabled collider on each menu item is what keeps the menu locked while a scene is
        // open.
        Assert.All(menuItems, b => Assert.False(Get<BoxCollider>(b).enabled));
    }

    [Theory]
    [InlineData("click closeButton")]
    [InlineData("click 400 300")]
    public void TapOverUiOrOnNothingDoesNothing(string tap)
    {
        Load(0);
        string said = Type(tap);
        Assert.DoesNotContain("shown", said);
        Assert.DoesNotContain("trigger", said);
    }

    [Fact]
    public void ZhaojunOpensFromA6AndHidesTwoSecondsAfterEnd()
    {
        Load(0);
        Type("click button1", "click A6");
        Assert.True(Shown("zhaojun"));
        Assert.False(Shown("fall"));
        // After 1.9 seconds, the end flag is set and fall is back, but zhaojun is still shown. It
        // is hidden only once 2 seconds have passed, which the further 0.2 seconds covers.
        Type("click zhaojunClose", "wait 1.9");
        Assert.True(Get<Animator>("zhaojun").GetBool("end"));
        Assert.True(Shown("fall"));
        Assert.True(Shown("zhaojun"));
        Type("wait 0.2");
        Assert.False(Shown("zhaojun"));
    }

    [Theory]
    [InlineData("zhaojun01", "04")]
    [InlineData("zhaojun02", "02")]
    [InlineData("zhaojun03", "03")]
    [InlineData("zhaojun04", "05")]
    [InlineData("zhaojun05", "06")]
    [InlineData("zhaojun06", "07")]
    public void ExhibitShowsItsText(string exhibit, string spot)
    {
        Load(0);
        Type("click button1", "click A6", "click " + exhibit);
        Assert.True(Shown("foodCanvas"));
        Assert.Equal($"Spot {spot}: placeholder introduction", Get<Text>("shuoMing").text);
    }

    [Fact]
    public void BackStopsTheNarrationAndUnlocksTheMenu()
    {
        Load(0);
        string said = Type("click button2", "send ButtonEvent back");
        Assert.Contains("diLiGaiKuang stops", said);
        // All three back animators get "again".
        Assert.Equal(3, said.Split("trigger again").Length - 1);
        Assert.False(Shown("fx_Jingwei"));
        Assert.False(Shown("backButton"));
        Type("click button3");
        Assert.True(Shown("person"));
    }

    [Fact]
    public void CloseWithPanduanHiddenBringsTheMenuBackTwoSecondsLater()
    {
        Load(0);
        Type("send ButtonEvent Close");
        Assert.False(Shown("fx_Base_Top") || Shown("closeButton") || Shown("mapWuLuMuQi"));
        Assert.True(Shown("backToMain"));
        string said = Type("wait 2");
        Assert.True(Shown("fx_Base_Top") && Shown("closeButton") && Shown("mapWuLuMuQi"));
        Assert.False(Shown("backToMain"));
        Assert.Contains("mapWuLuMuQi trigger StartAnimator", said);
        Assert.Contains("target0 trigger again", said);
        Assert.Contains("target1 trigger again", said);
    }

    [Fact]
    public void CloseWithPanduanShownPlaysTheMapBack()
    {
        Load(0);
        // As the map's animation would leave it.
        Get("panduan").SetActive(true);
        string said = Type("send ButtonEvent Close", "wait 2.1");
        Assert.Contains("mapWuLuMuQi trigger backAnimator", said);
        Assert.DoesNotContain("StartAnimator", said);
        Assert.False(Shown("fx_Base_Top") || Shown("closeButton"));
        Assert.True(Shown("backToMain") && Shown("mapWuLuMuQi"));
    }

    [Fact]
    public void MusicPlaysAndPausesWhileTheSliderFollows()
    {
        Load(0);
        AudioSource source = Get<AudioSource>("audio");
        Type("send audio play", "wait 2");
        Assert.True(source.isPlaying);
        Assert.False(Shown("player"));
        Assert.True(Shown("pause"));
        // The slider position tracks the played fraction of the clip, within 0.01.
        Assert.Equal(source.time / source.clip.length, Get<Slider>("Slider").value, 0.01);
        Type("send audio Pause");
        Assert.False(source.isPlaying);
        Assert.True(Shown("player"));
        Assert.False(Shown("pause"));
        Type("send audio back");
        Assert.False(Shown("audio"));
    }

    [Fact]
    public void SliderPressPausesAndItsReleaseSeeks()
    {
        Load(0);
        AudioSource source = Get<AudioSource>("audio");
        string said = Type("send audio play", "wait 1", "slide Slider 0.5");
        Assert.Contains("audio pauses", said);
        Assert.True(source.isPlaying);
        // With clip1 at 20 seconds, a value of 0.5 must seek to about 10 seconds, within 0.1.
        Assert.Equal(0.5 * source.clip.length, source.time, 0.1);
        // At the end of the clip, the music must stop, the slider must go back to 0 and the play
        // button must show again.
        Type("slide Slider 0.95", "wait 0.6");
        Assert.False(source.isPlaying);
        Assert.Equal(0, source.time);
        Assert.Equal(0, Get<Slider>("Slider").value);
        Assert.True(Shown("player"));
    }

    [Fact]
    public void NextAndLastShowPlanesAndClipsInTurn()
    {
        Load(0);
        AudioSource source = Get<AudioSource>("audio");
        // Single throws unless exactly one plane is shown, so each check also proves that the
        // other two planes are hidden.
        int Plane() => Enumerable.Range(0, 3).Single(i => Shown("plane" + i));
        Type("send audio next");
        int first = Plane();
        // The steps are offsets from the first plane: next, next, last, last, last gives 1, 2, 1,
        // 0, and then 2, because going back from 0 wraps round to 2.
        foreach ((string button, int step) in new[] { ("next", 1), ("next", 2), ("last", 1), ("last", 0), ("last", 2) })
        {
            Type("send audio " + button);
            Assert.Equal((first + step) % 3, Plane());
            Assert.Equal("clip" + Plane(), source.clip.name);
        }
    }

    [Fact]
    public void MeshesShineInOneColourOrInBands()
    {
        Load(0);
        Color[] one = Get<MeshFilter>("ColorChanger").mesh.colors;
        // One colour for all the vertices of the first mesh, against four distinct colours for the
        // four vertices of the second.
        Assert.Single(one.Distinct());
        Assert.Equal(4, Get<MeshFilter>("ColorChangerVertex").mesh.colors.Distinct().Count());
        Color before = one[0];
        Type("wait 0.5");
        Assert.NotEqual(before, Get<MeshFilter>("ColorChanger").mesh.colors[0]);
    }

    [Fact]
    public void EffectFacesTheCamera()
    {
        Load(0);
        Transform effect = Get("texiao").transform;
        // Compared as text with two decimals, so float rounding in the two computations does not
        // matter.
        Assert.Equal((Get("MainCamera").transform.position - effect.position).normalized.ToString(), effect.forward.ToString());
    }

    [Fact]
    public void FrameRateBecomes60()
    {
        Load(0);
        Assert.Contains("frame rate 60", screen.ToString());
    }

    [Theory]
    [InlineData("001", "New Bool")]
    [InlineData("002", "New Bool 0")]
    [InlineData("003", "New Bool 1")]
    [InlineData("004", "New Bool 2")]
    [InlineData("005", "New Bool 3")]
    [InlineData("006", "New Bool 4")]
    [InlineData("007", "New Bool 5")]
    [InlineData("008", "New Bool 6")]
    public void GazeOnATargetSetsItsBoolAndNothingClearsIt(string target, string parameter)
    {
        Load(1);
        Animator pan = Get<Animator>("panAnimator"), food = Get<Animator>("foodAnimator");
        // The first frames let the scene start before the camera turns to the target.
        Type("wait 0.2", "look " + target);
        Assert.True(pan.GetBool(parameter) && food.GetBool(parameter));
        Assert.Equal(1, pan.GetFloat("New Float"));
        // "New Float" goes back to 0 within 0.15 seconds of the gaze.
        Type("wait 0.15");
        Assert.Equal(0, pan.GetFloat("New Float"));
        // "person" has no collider, so looking at it makes the ray hit nothing, which clears both
        // bools and sets "New Float" to 1 again.
        Type("look person", "wait 0.2");
        Assert.False(pan.GetBool(parameter) || food.GetBool(parameter));
        Assert.Equal(1, pan.GetFloat("New Float"));
    }

    [Fact]
    public void FocusAtStartAndOnTouchAndCloseShowsAim()
    {
        Load(1);
        // The first check reads what the scene load printed; the second reads only what the touch
        // printed.
        Assert.Contains("focus mode FOCUS_MODE_CONTINUOUSAUTO", screen.ToString());
        Assert.Contains("focus mode FOCUS_MODE_CONTINUOUSAUTO", Type("touch"));
        Type("send CameraPoint close");
        Assert.True(Shown("aim"));
        Assert.False(Shown("uishow") || Shown("person"));
    }

    [Fact]
    public void SwitchSceneGoesToRecognitionAndBack()
    {
        Load(0);
        Type("send SwitchScene AccessRecognitionScene");
        Assert.NotNull(Get("arCamera"));
        Type("send SwitchScene RecognitionSceneBackToMain");
        // Loading clears every object of the scene before it, so the recognition camera is gone
        // once scene 0 is back.
        Assert.Null(Get("arCamera"));
        Assert.NotNull(Get("fx_Base_Top"));
    }

    [Theory]
    [InlineData("01", "1XGXW")]
    [InlineData("02", "2LXGC")]
    [InlineData("03", "3XWDS")]
    [InlineData("04", "4DJXDLYSFY")]
    [InlineData("05", "5JLS")]
    [InlineData("06", "6SYW")]
    [InlineData("07", "7FXXZ")]
    [InlineData("08", "8ZGMLXC")]
    public void SpotIdShowsItsTextPictureAndClip(string id, string clip)
    {
        Load(0);
        // The spot id is stored before scene 1 loads, and the wait gives readJson frames to read
        // it and fill the text, picture and clip.
        Type("pref Name " + id, "send SwitchScene AccessRecognitionScene", "wait 0.1");
        Assert.Equal($"Spot {id}: placeholder introduction", Get<Text>("shuoMing").text);
        Assert.Equal("pic" + (int.Parse(id) - 1), Get<Image>("imagePic").overrideSprite.name);
        Assert.Equal(clip, Get<AudioSource>("AudioClip").clip.name);
        // The clip's length, read from its WAV header in the bundle, must be 1 second.
        Assert.Equal(1, Get<AudioSource>("AudioClip").clip.length);
    }

    [Fact]
    public void UnknownSpotIdLoadsNothing()
    {
        Load(0);
        // "09" is not one of the eight spots, so the text, picture and clip all keep their empty
        // starting values.
        Type("pref Name 09", "send SwitchScene AccessRecognitionScene", "wait 0.1");
        Assert.Null(Get<Text>("shuoMing").text);
        Assert.Null(Get<Image>("imagePic").overrideSprite);
        Assert.Null(Get<AudioSource>("AudioClip").clip);
    }
}
