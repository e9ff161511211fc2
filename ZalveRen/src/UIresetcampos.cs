/*
 * Moves gob1 back to the start position and rotation stored in gob, and sets the virtual camera's
 * field of view to 50.
 */
using UnityEngine;
using Cinemachine;
public class UIresetcampos : MonoBehaviour
{
   public VCposANDrot gob;

    public GameObject gob1;
        public CinemachineVirtualCamera vcam;

        public void campos()
    {
     

            
          
                gob1.transform.position = gob.Start_pos;
                gob1.transform.rotation = gob.Start_ros;
        vcam.m_Lens.FieldOfView = 50;
           
     
    }



}
