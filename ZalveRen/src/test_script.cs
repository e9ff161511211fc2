/*
 * Keyboard shortcut that sets the GameSteps value on the same object: Space sets GameManag to 12
 * and W sets it to 50. If both keys are pressed in the same frame, Space wins.
 */
using UnityEngine;

public class test_script : MonoBehaviour
{
    

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
        if (Input.GetKeyDown(KeyCode.Space))
        {
            GetComponent<GameSteps>().GameManag=12;
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                GetComponent<GameSteps>().GameManag = 50;
            }
        }

       
    }
}
