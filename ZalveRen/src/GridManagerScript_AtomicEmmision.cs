/*
 * Each OnReturn shows the next entry of ColorsSlots, starting at index 1. With three slots, calls
 * show 1, then 2, and later calls do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridManagerScript_AtomicEmmision : MonoBehaviour
{
    public List<GameObject> ColorsSlots = new List<GameObject>();
    int index = 1;
    public void OnReturn()
    {
        if (index <= ColorsSlots.Count-1)
        {
            ColorsSlots[index].SetActive(true);
            index++;
        }
    }
}
