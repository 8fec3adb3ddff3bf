/*
 * Casts a ray up to 100 units straight out of the AR camera every frame. A hit on a collider
 * tagged "001" through "008" sets the matching bool on both the pan and food animators, and a miss
 * clears all of those bools. After a 0.1 s delay, short coroutines set the pan animator's "New
 * Float" to 0 after a hit or to 1 after a miss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RayPan : MonoBehaviour {

    private Ray ray;
    private RaycastHit hit;
    public Camera arCamera;
    public GameObject arCamera1;

    public RectTransform ui;
    public Animator panAnimator,foodAnimator;
	// Use this for initialization
	void Start () {

    }

	// Update is called once per frame
	void Update() {
		// Only colliders within 100 units count as hits; anything farther is treated as a miss.
		if (Physics.Raycast(arCamera.transform.position, arCamera.transform.forward , out hit ,100.0f))
		{
			// DrawLine takes an end point: the ray's end, 100 units along forward.
			Debug.DrawLine(arCamera.transform.position, arCamera.transform.position + arCamera.transform.forward * 100.0f, Color.red);
            // Bools are set true only on a hit and cleared only on a miss. Moving from one tagged
            // object straight to another therefore leaves both bools true, and a hit on an
            // untagged collider changes nothing.
            if (hit.collider.gameObject.tag== "001")
            {
          
          
                panAnimator.SetBool("New Bool", true);
                foodAnimator.SetBool("New Bool", true);
                // Each frame spent on a target starts another wait1, so several can be pending at
                // once.
                StartCoroutine("wait1");
            }
            if (hit.collider.gameObject.tag == "002")
            {
                panAnimator.SetBool("New Bool 0", true);
                foodAnimator.SetBool("New Bool 0", true);
                StartCoroutine("wait1");
            }
            if (hit.collider.gameObject.tag == "003")
            {
                panAnimator.SetBool("New Bool 1", true);
                foodAnimator.SetBool("New Bool 1", true);
                StartCoroutine("wait1");
            }
            if (hit.collider.gameObject.tag == "004")
            {
                panAnimator.SetBool("New Bool 2", true);
                foodAnimator.SetBool("New Bool 2", true);
                StartCoroutine("wait1");
            }
            if (hit.collider.gameObject.tag == "005")
            {
                panAnimator.SetBool("New Bool 3", true);
                foodAnimator.SetBool("New Bool 3", true);
                StartCoroutine("wait1");
            }
            if (hit.collider.gameObject.tag == "006")
            {
                panAnimator.SetBool("New Bool 4", true);
                foodAnimator.SetBool("New Bool 4", true);
                StartCoroutine("wait1");
            }
            if (hit.collider.gameObject.tag == "007")
            {
                panAnimator.SetBool("New Bool 5", true);
                foodAnimator.SetBool("New Bool 5", true);
                StartCoroutine("wait1");
            }
            if (hit.collider.gameObject.tag == "008")
            {
                panAnimator.SetBool("New Bool 6", true);
                foodAnimator.SetBool("New Bool 6", true);
                StartCoroutine("wait1");
            }
		}
        else
        {
          // A wait2 likewise starts on each missed frame. Right after the ray moves onto or off a
          // target, pending wait1 and wait2 runs can both finish, and the later one decides the
          // float.
          StartCoroutine("wait2");
            panAnimator.SetBool("New Bool", false);
            panAnimator.SetBool("New Bool 0", false);
            panAnimator.SetBool("New Bool 1", false);
            panAnimator.SetBool("New Bool 2", false);
            panAnimator.SetBool("New Bool 3", false);
            panAnimator.SetBool("New Bool 4", false);
            panAnimator.SetBool("New Bool 5", false);
            panAnimator.SetBool("New Bool 6", false);
            foodAnimator.SetBool("New Bool", false);
            foodAnimator.SetBool("New Bool 0", false);
            foodAnimator.SetBool("New Bool 1", false);
            foodAnimator.SetBool("New Bool 2", false);
            foodAnimator.SetBool("New Bool 3", false);
            foodAnimator.SetBool("New Bool 4", false);
            foodAnimator.SetBool("New Bool 5", false);
            foodAnimator.SetBool("New Bool 6", false);
        }
    }

    IEnumerator wait1()
    {
        
        yield return new WaitForSeconds(0.1f);
        panAnimator.SetFloat("New Float", 0);
    }

    IEnumerator wait2()
    {

        yield return new WaitForSeconds(0.1f);
        panAnimator.SetFloat("New Float", 1);
    }

}
