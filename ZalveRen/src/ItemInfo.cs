/*
 * Detects a double click on this object's collider. It then shows VR at once, shows CV one second
 * later through Wait, and flips the enabled state of all twelve listed colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemInfo : MonoBehaviour
{
    private const float DCT = 0.2f;
    private float lastClickTime;
    private bool OnObject;
    public GameObject VR;
    public GameObject CV;
    public Collider a1;
    public Collider a2;
    public Collider a3;
    public Collider a4;
    public Collider a5;
    public Collider a6;
    public Collider a7;
    public Collider a8;
    public Collider a9;
    public Collider a10;
    public Collider a11;
    public Collider a12;



    private void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Two clicks count as a double click when they are at most DCT (0.2 s) apart: clicks
            // at 3.00 and 3.15 s trigger, 3.00 and 3.30 s do not. lastClickTime moves on every
            // click, so a third quick click triggers again and flips the colliders back.
            if (Time.time - lastClickTime <= DCT)
            {             
                VR.SetActive(true);

                StartCoroutine(Wait());

                a1.enabled = !a1.enabled;
                a2.enabled = !a2.enabled;
                a3.enabled = !a3.enabled;
                a4.enabled = !a4.enabled;
                a5.enabled = !a5.enabled;
                a6.enabled = !a6.enabled;
                a7.enabled = !a7.enabled;
                a8.enabled = !a8.enabled;
                a9.enabled = !a9.enabled;
                a10.enabled = !a10.enabled;
                a11.enabled = !a11.enabled;
                a12.enabled = !a12.enabled;
            }
            lastClickTime = Time.time;
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        CV.SetActive(true);
    }
}
