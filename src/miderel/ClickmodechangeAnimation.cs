/*
 * Handles mouse or tap clicks on 3D objects: a ray from the main camera through the pointer picks
 * a collider, and that collider's tag decides the response. Tags button1 to button4 play "exit" on
 * three animators, open one view plus the back button, and switch off the four hideGame colliders;
 * ButtonEvent.back() later turns those colliders on again. Tags A6 and zhaojunClose show or close
 * zhaojun. Tags zhaojun01 to zhaojun06 open foodCanvas and show one Base64 entry of the
 * jingquJieShao text resource, decoded as UTF-8, in shuoMing.
 */
using System;
using System.Collections;
using LitJson;
using System.Text;
using UnityEngine.EventSystems;
using Vuforia;
using UnityEngine;
using UnityEngine.UI;


namespace miderel
{
    public class ClickmodechangeAnimation : MonoBehaviour
    {
        //动画组件
        private Animator anim;

        //点击菜单界面
        public GameObject fx_Base_Top;

        //点击精卫
        public GameObject fx_Jingwei, fall, person, backButton;
        /// <summary>
        /// The click handlers index these arrays directly, so exitAnimator needs three entries and
        /// hideGame needs four, each with a BoxCollider.
        /// </summary>
        public Animator[] exitAnimator;
        public GameObject taiZi, foodCanvas, zhaojun, AIM;

        public GameObject[] hideGame;
        private TextAsset txt;
        public Animator zhaojunAnimator;


        public AudioSource diLiGaiKuang;
        //游戏说明

        public Text shuoMing;
        // Use this for initialization
        void Start()
        {
            // The as-cast yields null if the asset is missing or is not a TextAsset, and the
            // zhaojun clicks then fail on txt.text.
            txt = Resources.Load("jingquJieShao", typeof(TextAsset)) as TextAsset;
            anim = GetComponent<Animator>();
        }

        #region 转码
        //解码程序
        public static string Base64Decode(string message)
        {
            // Throws FormatException on input that is not valid Base64, and the bytes are read as
            // UTF-8. Example: "aGk=" becomes bytes 104 and 105, then "hi".
            byte[] bytes = Convert.FromBase64String(message);
            return Encoding.GetEncoding("utf-8").GetString(bytes);
        }
        #endregion

        /// <summary>
        /// Runs two seconds after zhaojunClose, so zhaojun's "end" animation can play before the
        /// object is hidden.
        /// </summary>
        IEnumerator wait2()
        {
            yield return new WaitForSeconds(2f);
            zhaojun.SetActive(false);
        }
        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Camera.main is the first enabled camera tagged MainCamera; if there is none it
                // is null and this line throws.
                Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                // print(0), print(0.5) and print(1) trace how far a click gets: pressed, not over
                // UI, then hit a collider.
                print(0);

                RaycastHit hitInfo;
                // This cast only feeds the green debug line; the tag checks use the second cast
                // below, which is made after the UI check.
                Physics.Raycast(myRay, out hitInfo);

                Debug.DrawLine(myRay.origin, hitInfo.point, Color.green, 2f);

                // Clicks over UI are ignored, so a press on a canvas button does not also hit a 3D
                // object behind it.
                if (EventSystem.current.IsPointerOverGameObject() == false)
                {
                    print(0.5);
                    if (Physics.Raycast(myRay, out hitInfo))
                    {
                        Debug.DrawLine(myRay.origin, hitInfo.point, Color.red);
                        print(1);
                        // These are separate ifs, but a collider has one tag, so at most one
                        // branch runs per click.
                        if (hitInfo.collider.gameObject.tag == "button2")
                        {
                            print("游戏开始！");
                            diLiGaiKuang.Play();
                            exitAnimator[0].SetTrigger("exit");
                            exitAnimator[1].SetTrigger("exit");
                            exitAnimator[2].SetTrigger("exit");
                            fx_Jingwei.SetActive(true);
                            backButton.SetActive(true);
                            // With the four menu colliders off, further clicks cannot open a
                            // second view on top of this one.
                            hideGame[0].GetComponent<BoxCollider>().enabled = false;
                            hideGame[1].GetComponent<BoxCollider>().enabled = false;
                            hideGame[2].GetComponent<BoxCollider>().enabled = false;
                            hideGame[3].GetComponent<BoxCollider>().enabled = false;
                        }
                        if (hitInfo.collider.gameObject.tag == "button1")
                        {
                            exitAnimator[0].SetTrigger("exit");
                            exitAnimator[1].SetTrigger("exit");
                            exitAnimator[2].SetTrigger("exit");
                            fall.SetActive(true);
                            backButton.SetActive(true);
                            hideGame[0].GetComponent<BoxCollider>().enabled = false;
                            hideGame[1].GetComponent<BoxCollider>().enabled = false;
                            hideGame[2].GetComponent<BoxCollider>().enabled = false;
                            hideGame[3].GetComponent<BoxCollider>().enabled = false;
                        }
                        if (hitInfo.collider.gameObject.tag == "button3")
                        {
                            print("游戏开始1！");
                            exitAnimator[0].SetTrigger("exit");
                            exitAnimator[1].SetTrigger("exit");
                            exitAnimator[2].SetTrigger("exit");
                            person.SetActive(true);
                            backButton.SetActive(true);
                            hideGame[0].GetComponent<BoxCollider>().enabled = false;
                            hideGame[1].GetComponent<BoxCollider>().enabled = false;
                            hideGame[2].GetComponent<BoxCollider>().enabled = false;
                            hideGame[3].GetComponent<BoxCollider>().enabled = false;
                        }
                        if (hitInfo.collider.gameObject.tag == "button4")
                        {
                            print("游戏开始1！");
                            // button4 also shows AIM, which ButtonEvent.back() hides.
                            AIM.SetActive(true);
                            exitAnimator[0].SetTrigger("exit");
                            exitAnimator[1].SetTrigger("exit");
                            exitAnimator[2].SetTrigger("exit");
                            taiZi.SetActive(true);
                            backButton.SetActive(true);
                            hideGame[0].GetComponent<BoxCollider>().enabled = false;
                            hideGame[1].GetComponent<BoxCollider>().enabled = false;
                            hideGame[2].GetComponent<BoxCollider>().enabled = false;
                            hideGame[3].GetComponent<BoxCollider>().enabled = false;
                        }
                        // A6 swaps fall for zhaojun. zhaojunClose swaps them back, showing fall at
                        // once while zhaojun stays up for wait2's two seconds.
                        if (hitInfo.collider.gameObject.tag == "A6")
                        {
                            zhaojun.SetActive(true);
                            fall.SetActive(false);
                        }
                        if (hitInfo.collider.gameObject.tag == "zhaojunClose")
                        {
                            zhaojunAnimator.SetTrigger("end");
                            StartCoroutine("wait2");
                            fall.SetActive(true);
                        }
                        if (hitInfo.collider.gameObject.tag == "zhaojun01")
                        {

                            //读取数据集
                            foodCanvas.SetActive(true);
                            //将字符串解析为JsonData对象
                            JsonData MyModel = JsonMapper.ToObject(txt.text);
                            // The resource is parsed again on every click, and its root is read by
                            // position in file order: zhaojun01 shows entry 3, zhaojun02 entry 1,
                            // and the others entries 2, 4, 5 and 6. Each entry must be a Base64
                            // string, and a position past the end throws.
                            shuoMing.text = Base64Decode(MyModel[3].ToString());
                        }
                        if (hitInfo.collider.gameObject.tag == "zhaojun02")
                        {

                            //读取数据集
                            foodCanvas.SetActive(true);
                            //将字符串解析为JsonData对象
                            JsonData MyModel = JsonMapper.ToObject(txt.text);
                            shuoMing.text = Base64Decode(MyModel[1].ToString());
                        }

                        if (hitInfo.collider.gameObject.tag == "zhaojun03")
                        {

                            //读取数据集
                            foodCanvas.SetActive(true);
                            //将字符串解析为JsonData对象
                            JsonData MyModel = JsonMapper.ToObject(txt.text);
                            shuoMing.text = Base64Decode(MyModel[2].ToString());
                        }

                        if (hitInfo.collider.gameObject.tag == "zhaojun04")
                        {

                            //读取数据集
                            foodCanvas.SetActive(true);
                            //将字符串解析为JsonData对象
                            JsonData MyModel = JsonMapper.ToObject(txt.text);
                            shuoMing.text = Base64Decode(MyModel[4].ToString());
                        }

                        if (hitInfo.collider.gameObject.tag == "zhaojun05")
                        {

                            //读取数据集
                            foodCanvas.SetActive(true);
                            //将字符串解析为JsonData对象
                            JsonData MyModel = JsonMapper.ToObject(txt.text);
                            shuoMing.text = Base64Decode(MyModel[5].ToString());
                        }

                        if (hitInfo.collider.gameObject.tag == "zhaojun06")
                        {

                            //读取数据集
                            foodCanvas.SetActive(true);
                            //将字符串解析为JsonData对象
                            JsonData MyModel = JsonMapper.ToObject(txt.text);
                            shuoMing.text = Base64Decode(MyModel[6].ToString());
                        }
                    }
                }
            }
        }

    }
}
