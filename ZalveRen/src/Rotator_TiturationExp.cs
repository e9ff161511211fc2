/*
 * Releases one burette drop per click while the beaker script's Drop flag is set. Each drop plays
 * the open and close animations, counts the drop and sets the burette liquid level from a table.
 * On the third drop it locks the rotator and plays the beaker colour change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotator_TiturationExp : MonoBehaviour
{
    public Beaker_TiturationExp BeakerScript;

    public GameObject BeakerLiquid;
    public ParticleSystem SingleDrop;
    public LiquidVolumeFX.LiquidVolume BuretteLiquid;
    public int DropCpount;
    
    private Animation Anim;
    private BoxCollider BoxCollider;

    Dictionary<int, float> DropToLiquidVol = new Dictionary<int, float>();

    private void Start()
    {
        Anim = GetComponent<Animation>();
        BoxCollider = GetComponent<BoxCollider>();

        DropToLiquidVol.Add(1, 0.652f);
        DropToLiquidVol.Add(2, 0.645f);
        DropToLiquidVol.Add(3, 0.635f);
    }

    private void OnMouseDown()
    {
        if (BeakerScript.Drop && DropCpount <= 3)
        {
            StartCoroutine(Drop());
        }
    }

    IEnumerator Drop()
    {
        // With the collider off, clicks during the 2-second animation cannot reach OnMouseDown and
        // start another drop.
        BoxCollider.enabled = false;
        Anim.Play("Rotator Open");
        SingleDrop.Play();
        yield return new WaitForSeconds(1f);
        Anim.Play("Rotator Close");
        yield return new WaitForSeconds(1f);
        DropCpount++;
        BoxCollider.enabled = true;

        // Example: the second drop raises DropCpount to 2 and sets the level to 0.645; counts with
        // no entry leave the level unchanged.
        if (DropToLiquidVol.TryGetValue(DropCpount, out var BuretteLiquidV))
        {
            BuretteLiquid.level = BuretteLiquidV;
        }
        
        // Disabling the collider here stops any further clicks, so no fourth drop can start.
        if (DropCpount == 3)
        {
            BoxCollider.enabled = false;
            BeakerLiquid.GetComponent<Animation>().Play("Beaker Lqiuid Change Color");
        }
    }
}
