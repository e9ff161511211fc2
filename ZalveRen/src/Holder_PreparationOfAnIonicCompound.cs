/*
 * Moves the magnesium from the crucible into the flame and back, covering GameSteps.GameManag
 * stages 4 to 7. At stage 4, touching the crucible picks the magnesium up, which makes the balance
 * count down, and moves to 5. At stage 5, touching an active fire pins the holder at HolderFireRef
 * and runs FireMagnesium, which moves to 6 about 7 s later. At stage 6, touching the crucible puts
 * the magnesium back, counting the balance up to CrusableWithMagnesuimWeightValueAfterFiring, and
 * moves to 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Holder_PreparationOfAnIonicCompound : MonoBehaviour
{
    public GameSteps GameSteps;

    [Header("Fire Camera")]
    public GameObject FireVitrualCamera;

    [Header("Fire")]
    public StartFire StartFireScript;

    [Header("Magnesium")]
    public Magnesium_PreparationOfAnIonicCompound MagnesiumScript;
    public GameObject Magnesium;
    public Material MagnesiumMaterial;
    public Material HolderMagnesiumMaterial;
    /// <summary>
    /// Read in Start, before FadeColor changes the material, so that OnDestroy can restore it.
    /// </summary>
    private Color HolderMagnesiumMaterilColor;

    [Header("HolderFireRef")]
    public Transform HolderFireRef;

    [Header("Effects")]
    public GameObject CandelFalme;
    public GameObject Light;

    [Header("Extras")]
    public float CrusableWithMagnesuimWeightValueAfterFiring = 171.3f;
    private void Start()
    {
        HolderMagnesiumMaterilColor = HolderMagnesiumMaterial.color;
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Crusable") && GameSteps.GameManag == 4)
        {
            StartCoroutine(PickUp());
            GameSteps.GameManag += 1;
        }

        if (collision.collider.CompareTag("Fire") && GameSteps.GameManag == 5 && StartFireScript.IsFireActive)
        {
            GetComponent<MouseTarget2D>().enabled = false;
            transform.position = HolderFireRef.position;
            transform.rotation = HolderFireRef.rotation;
            StartCoroutine(FireMagnesium());
        }

        if (collision.collider.CompareTag("Crusable") && GameSteps.GameManag == 6)
        {
            StartCoroutine(PutDown());
            GameSteps.GameManag += 1;
        }
    }

    IEnumerator PickUp()
    {
        GetComponent<Animation>().Play("HolderPickUp Anim");
        yield return new WaitForSeconds(2f);
        // The balance starts counting down 2 s into the pickup animation, as the magnesium object
        // is hidden.
        StartCoroutine(MagnesiumScript.DecreaseWeightAfterMagnesuimRemoval());
        Magnesium.SetActive(false);
        yield return new WaitForSeconds(1f);
    }
    IEnumerator PutDown()
    {
        // Copies the faded holder-side colour onto the crucible's magnesium before it is shown
        // again.
        MagnesiumMaterial.color = HolderMagnesiumMaterial.color;
        GetComponent<Animation>().Play("HolderPutDown Anim");
        yield return new WaitForSeconds(2f);
        StartCoroutine(MagnesiumScript.IncreaseWeightForCrusableWithMagneium(CrusableWithMagnesuimWeightValueAfterFiring));
        Magnesium.SetActive(true);
        yield return new WaitForSeconds(1f);
    }
    IEnumerator FireMagnesium()
    {
        GetComponent<OutLineManagerS>().enabled = false;
        FireVitrualCamera.SetActive(true);
        yield return new WaitForSeconds(2f);
        CandelFalme.SetActive(true);
        Light.SetActive(true);
        StartCoroutine(FadeColor());
        yield return new WaitForSeconds(5f);
        CandelFalme.SetActive(false);
        Light.SetActive(false);
        FireVitrualCamera.SetActive(false);
        GetComponent<MouseTarget2D>().enabled = true;
        GetComponent<OutLineManagerS>().enabled = true;
        // The stage only advances after the 2 s camera lead-in and the 5 s flame, with dragging
        // and outlines turned back on first.
        GameSteps.GameManag++;
    }
    IEnumerator FadeColor()
    {
        for (int i = 0; i < 200000; i++)
        {
            // Every 0.3 s the colour moves a fraction of Time.deltaTime*5 toward light grey; at 60
            // fps that is about 0.083 per step.
            HolderMagnesiumMaterial.color = Color.Lerp(HolderMagnesiumMaterial.color, new Color(0.8f, 0.8f, 0.8f, 1f), Time.deltaTime * 5f);
            yield return new WaitForSeconds(0.3f);
        }

    }

    private void OnDestroy()
    {
        // Both material assets get the holder material's starting colour back, because changes
        // made through these asset references are kept on the assets themselves.
        HolderMagnesiumMaterial.color = HolderMagnesiumMaterilColor;
        MagnesiumMaterial.color = HolderMagnesiumMaterilColor;
    }
}
