/*
 * DeAct hides both assigned objects together.
 */
using UnityEngine;

public class UICanvas : MonoBehaviour
{
    public GameObject gob ;
    public GameObject gob2 ;

    public  void DeAct()
    {
        gob.SetActive(false);
        gob2.SetActive(false);
    }
}
