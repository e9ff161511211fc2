/*
 * A click toggles the switch. Switching on tilts it to OnAngle about x, adds one to
 * GameSteps.GameManag, lights its emission, and shows the laser and Hems; switching off reverses
 * each step. The static can_interact flag is also read by ElectricHub_Young.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ElectricHubSwitch_Young : MonoBehaviour
{
    public GameSteps GameSteps;

    public float OnAngle = -22f;

    private bool off = true;

    public GameObject LaserSource;
    public GameObject Laser;
    public GameObject Hems;

    private Quaternion Rotation;

    public static bool can_interact = true;

    private void Start()
    {
        // The starting rotation is kept so that switching off restores it exactly, and switching
        // on keeps its y and z angles.
        Rotation = transform.rotation;
    }

    void OnMouseDown()
    {
        if (!can_interact)
            return;

        if (off)
        {
            transform.rotation = Quaternion.Euler(OnAngle, Rotation.eulerAngles.y, Rotation.eulerAngles.z);
            off = false;

            GameSteps.GameManag++;
            
            GetComponent<MeshRenderer>().material.EnableKeyword("_EMISSION");
            StartCoroutine(LaserAction());
            Hems.SetActive(true);
        }
        else
        {
            transform.rotation = Rotation;
            off = true;
            
            GameSteps.GameManag--;
            
            GetComponent<MeshRenderer>().material.DisableKeyword("_EMISSION");
            Laser.SetActive(false);
            Hems.SetActive(false);
        }
    }

    IEnumerator LaserAction()
    {
        can_interact = false;
        Laser.SetActive(true);
        can_interact = true;
        yield return null;
    }
}
