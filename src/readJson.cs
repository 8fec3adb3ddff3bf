/*
 * On start, reads the saved "Name" preference. For "01" to "08" it loads a matching audio clip
 * from an asset bundle file in persistent storage and fills shuoMing and imagePic from the
 * jingquJieShao text resource. Any other value, including "DefaultValue" when the key is unset,
 * leaves the clip, text and image unchanged.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;

public class readJson : MonoBehaviour {




    //从本地txt文件里面读取数据集
    private TextAsset txt;

    /// <summary>
    /// Indexed by the key's number minus one, so "08" needs eight sprites.
    /// </summary>
    public Sprite[] pic;
    //word的体现
    public Text shuoMing;
    public AudioSource AudioClip;
    public AudioClip[] impact;
    public Image imagePic;

    /// <summary>
    /// h is not used.
    /// </summary>
    private static Dictionary<string, int> h;
    void Start () {

        txt = Resources.Load("jingquJieShao", typeof(TextAsset)) as TextAsset;
        
        // Text and picture are set in this frame, while the clip arrives only once the bundle file
        // has loaded.
        switch (PlayerPrefs.GetString("Name", "DefaultValue"))
        {
            case "01":
                StartCoroutine(LoadGameObjectPacked("1XGXW"));
                ReadJsonFromTXT("01");
                break;
            case "02":
                StartCoroutine(LoadGameObjectPacked("2LXGC"));
                ReadJsonFromTXT("02");
                break;
            case "03":
                StartCoroutine(LoadGameObjectPacked("3XWDS"));
                ReadJsonFromTXT("03");

                break;
            case "04":
                StartCoroutine(LoadGameObjectPacked("4DJXDLYSFY"));
                ReadJsonFromTXT("04");

                break;
            case "05":
                StartCoroutine(LoadGameObjectPacked("5JLS"));
                ReadJsonFromTXT("05");

                break;
            case "06":
                StartCoroutine(LoadGameObjectPacked("6SYW"));
                ReadJsonFromTXT("06");

                break;
            case "07":
                StartCoroutine(LoadGameObjectPacked("7FXXZ"));
                ReadJsonFromTXT("07");

                break;
            case "08":
                StartCoroutine(LoadGameObjectPacked("8ZGMLXC"));
                ReadJsonFromTXT("08");
 
                break;
            default:

                break;

        }

    }

    IEnumerator LoadGameObjectPacked(string name)
    {



        string sPath = Application.persistentDataPath + "/LongNanAndroid.assetbundle";
        sPath = "file://" + sPath;
        WWW bundle = new WWW(sPath);
        yield return bundle;

        // A missing name or a non-audio asset leaves the clip null. Unload(false) then frees the
        // bundle but keeps the clip just loaded.
        AudioClip.clip = bundle.assetBundle.LoadAsset(name) as AudioClip;
        bundle.assetBundle.Unload(false);
        bundle.Dispose();



    }
    #region 转码

    //解码程序
    public static string Base64Decode(string message)
    {
        byte[] bytes = Convert.FromBase64String(message);
        return Encoding.GetEncoding("utf-8").GetString(bytes);
    }
    #endregion
    //Json解析
    public void ReadJsonFromTXT(string Number)
    {

        JsonData MyModel = JsonMapper.ToObject(txt.text);
        // Here the root is read by key, e.g. "03" shows the decoded text under "03" and sprite
        // pic[2].
        shuoMing.text = Base64Decode(MyModel[Number].ToString());
        imagePic.overrideSprite = pic[System.Convert.ToInt32(Number) - 1];
    }

    // Update is called once per frame
    void Update () {
		
	}
}
