/*
 * Several separate Unity components for an AR scene: two that recolor a mesh each frame with
 * vertex colors cycling on sine waves, one that caps the frame rate, one that turns an object
 * toward a camera, an audio player that drives a progress slider and steps through three clips and
 * planes, a button handler that resets opened views and hides or reopens a map, and one that keeps
 * the Vuforia camera in continuous autofocus. They share no fields. The audio player's two indices
 * are static, so all of its instances move the same pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ColorChanger : MonoBehaviour
{

    private Mesh mesh;
    private Color[] meshColors;

    // Use this for initialization
    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        meshColors = new Color[mesh.vertices.Length];
    }

    // Update is called once per frame
    void Update()
    {


        //calculation to make mesh shine
        float offset = transform.position.magnitude / 3;

        // Each channel is the absolute sine of level time at its own rate (1, 0.45 or 1.2), so it
        // stays in 0..1 and the three drift out of phase. The offset shifts the phase by the
        // object's distance from the world origin. Example: at time 0 and position (3,0,0), offset
        // is 1 and red is |sin 1| ≈ 0.84.
        float cR = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + offset));
        float cG = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 0.45f + offset));
        float cB = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f + offset));
        Color meshColor = new Color(cR, cG, cB);
        for (int i = 0; i < meshColors.Length; i++)
        {

            meshColors[i] = meshColor;
        }

        mesh.colors = meshColors;
    }
}
public class ColorChangerVertex : MonoBehaviour
{

    private Mesh mesh;
    private Color[] meshColors;

    // Use this for initialization
    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        meshColors = new Color[mesh.vertices.Length];
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < meshColors.Length; i++)
        {
            // Here the phase comes from each vertex's distance to the mesh's local origin, so
            // vertices at equal distance share a color and bands form around that origin. Example:
            // at time 0 a vertex at (0,2,0) gets red |sin 2| ≈ 0.91, while one at the origin gets
            // 0.
            float offset = mesh.vertices[i].magnitude;

            float cR = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + offset));
            float cG = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 0.45f + offset));
            float cB = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * 1.2f + offset));
            Color meshColor = new Color(cR, cG, cB);
            meshColors[i] = meshColor;
        }

        mesh.colors = meshColors;
    }



}
public class Set60Fps : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
    }

}

public class LookAtMe : MonoBehaviour
{
    public GameObject texiao;

    public GameObject camera;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns texiao each frame so its forward axis points at camera's position; both must be
        // assigned in the Inspector.
        texiao.transform.LookAt(camera.transform);
    }

}
public class audio : MonoBehaviour
{
    public AudioSource audiofile;
    /// <summary>
    /// These are static, so all audio instances share them and they survive scene loads. next()
    /// uses number and then advances it, while last() uses number1 and then steps it back; both
    /// wrap within 0..2, so planes and impact need three entries.
    /// </summary>
    private static int number = 2;
    private static int number1 = 0;
    public GameObject player;
    public GameObject pause;
    public UnityEngine.UI.Slider processScroll;
    public AudioClip[] impact;
    public GameObject aim;
    public GameObject canvas;
    public GameObject[] planes;
    public GameObject closeButton;
    // Use this for initialization
    void Start()
    {
        audiofile = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (audiofile.isPlaying)
        {
            // The slider gets the fraction of the clip played, e.g. 30 s into a 120 s clip gives
            // 0.25.
            processScroll.value = audiofile.time / audiofile.clip.length;
        }



        // With less than half a second left, the clip counts as finished: the play control is
        // shown, pause is hidden and the position goes back to 0. This check runs even when the
        // clip is not playing.
        if ((audiofile.clip.length - audiofile.time) < 0.5)
        {
            player.SetActive(true);
            pause.SetActive(false);
            audiofile.Stop();
            processScroll.value = 0;
            audiofile.time = 0;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Pausing while the "Slider" object is pressed stops the progress update above from
            // overwriting the handle as it is dragged.
            if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.name == "Slider")
            {
                audiofile.Pause();

            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.name == "Slider")
            {
                audiofile.Play();
                // Playback resumes at the dragged fraction, e.g. 0.5 on a 200 s clip seeks to 100
                // s.
                audiofile.time = processScroll.value * audiofile.clip.length;
                player.SetActive(false);
                pause.SetActive(true);

            }
        }


    }

    public void play()
    {

        if (audiofile.isPlaying == false)
        {
            audiofile.Play();
            player.SetActive(false);
            pause.SetActive(true);
        }
    }

    public void Pause()
    {
        if (audiofile.isPlaying == true)
        {
            audiofile.Pause();
            player.SetActive(true);
            pause.SetActive(false);
        }
    }


    public void drag()
    {


    }

    public void next()
    {
        foreach (var item in planes)
        {
            item.SetActive(false);
        }
        // Example from the start state (number 2, number1 0): plane and clip 2 are shown, then
        // number wraps to 0 and number1 becomes 1.
        planes[number].SetActive(true);
        audiofile.clip = impact[number];

        player.SetActive(true);
        pause.SetActive(false);
        processScroll.value = 0;
        audiofile.time = 0;
        number++;
        number1++;
        if (number == 3)
        {
            number = 0;
        }
        if (number1 == 3)
        {
            number1 = 0;
        }

    }

    public void last()
    {
        foreach (var item in planes)
        {
            item.SetActive(false);
        }
        // Example after one next() (number 0, number1 1): plane and clip 1 are shown, then number1
        // becomes 0 and number wraps from -1 to 2.
        planes[number1].SetActive(true);
        audiofile.clip = impact[number1];

        player.SetActive(true);
        pause.SetActive(false);
        processScroll.value = 0;
        audiofile.time = 0;
        number1 -= 1;
        number -= 1;
        if (number1 == -1)
        {
            number1 = 2;
        }
        if (number == -1)
        {
            number = 2;
        }
    }

    public void back()
    {

        gameObject.SetActive(false);

    }
}


public class ButtonEvent : MonoBehaviour
{

    public GameObject fx_Base_Top;
    public GameObject fx_Jingwei;
    public GameObject fall;
    public Animator[] target;
    public GameObject backButton, closeButton, backToMain, person;
    public GameObject[] hideGame;
    public AudioSource diLiGaiKuang;
    public Animator[] backAnimator;

    public GameObject FoodGameObject;
    public GameObject AIM;
    public GameObject zhaojunbowuguan;
    public GameObject panduan;
    public Animator mapWuLuMuQi;
    public void back()
    {

        diLiGaiKuang.Stop();
        backAnimator[0].SetTrigger("again");
        backAnimator[1].SetTrigger("again");
        backAnimator[2].SetTrigger("again");
        fx_Jingwei.SetActive(false);
        fall.SetActive(false);
        person.SetActive(false);
        FoodGameObject.SetActive(false);
        AIM.SetActive(false);
        zhaojunbowuguan.SetActive(false);
        backButton.SetActive(false);
        // Re-enables the colliders that ClickmodechangeAnimation turns off when a menu item is
        // hit; hideGame needs four entries, each with a BoxCollider.
        hideGame[0].GetComponent<BoxCollider>().enabled = true;
        hideGame[1].GetComponent<BoxCollider>().enabled = true;
        hideGame[2].GetComponent<BoxCollider>().enabled = true;
        hideGame[3].GetComponent<BoxCollider>().enabled = true;

    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        fx_Base_Top.SetActive(true);
        closeButton.SetActive(true);
        backToMain.SetActive(false);
        mapWuLuMuQi.gameObject.SetActive(true);
        mapWuLuMuQi.SetTrigger("StartAnimator");
        for (int i = 0; i < target.Length; i++)
        {
            target[i].SetTrigger("again");
        }

    }

    public void Close()
    {
        fx_Base_Top.SetActive(false);
        // panduan picks the path. If it is inactive, the map is hidden and wait() reopens it after
        // two seconds; if it is active, the map plays its backAnimator trigger and stays shown.
        if (panduan.activeSelf == false)
        {
            closeButton.SetActive(false);
            backToMain.SetActive(true);
            mapWuLuMuQi.gameObject.SetActive(false);
            // The coroutine is started by name, so renaming wait() breaks this call without a
            // compile error.
            StartCoroutine("wait");
        }

        else
        {
            mapWuLuMuQi.SetTrigger("backAnimator");
            fx_Base_Top.SetActive(false);
            closeButton.SetActive(false);
            backToMain.SetActive(true);
        }

    }


}

public class CameraPoint : MonoBehaviour
{
    public GameObject uishow, aim, person;

    void Start()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);

    }
    public void close()
    {
        aim.SetActive(true);
        // aim was just activated, so uishow and person both end up hidden.
        uishow.active = !aim.active;
        person.active = !aim.active;

    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
            }
        }
    }

}
