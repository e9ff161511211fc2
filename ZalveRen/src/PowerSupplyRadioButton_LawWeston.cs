/*
 * Lets the user turn a power-supply dial by dragging the mouse, but only while the power-supply
 * camera is active; the dial and an animated sprite turn by the same amount on each drag frame.
 * OnMouseDrag first calls CheckClockWiseOrCounterClockWise to turn mouse movement into a signed
 * rotateNum. It then calls Rotate only if the dial stays within its allowed arc. Last, it compares
 * the dial angle with VoltageMinAngle and VoltageMaxAngle to move the shared experiment step
 * between 1 and 2 and to enable or disable the return button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerSupplyRadioButton_LawWeston : MonoBehaviour
{

    [Header("Offset")]
    public float RotationOffset;

    [Header("PowerSupply Camera")]
    public GameObject PowerSupplyCamera;
    [Header("Required Volatage in 360")]
    public float VoltageMaxAngle = 360f;
    public float VoltageMinAngle;

    Plane plane;
    float mIncrement_x;

    float mIncrement_y;

    float mScreenPosition_x;
    float mScreenPosition_y;

    float mPosition_x;

    float mPosition_y;
    public float Rotz;
    public float rotateNum;
    public float speed = 6f;


    public GameObject RotatorAnimSprite;

    public Button ReturnButton;


    void Start()
    {
        plane = new Plane(transform.forward, transform.position);
    }

    private void OnMouseUp()
    {
        RotatorAnimSprite.GetComponent<Animator>().SetInteger("Go", 1);
    }


    void OnMouseDrag()
    {
        if (!PowerSupplyCamera.active)
        {
            return;
        }
        RotatorAnimSprite.SetActive(true);
        RotatorAnimSprite.GetComponent<Animator>().SetInteger("Go", 0);
        CheckClockWiseOrCounterClockWise();

        // eulerAngles.z lies in [0, 360), so Rotz lies in (0, 360]; a z of 0 gives 360 and falls
        // to the right branch.
        Rotz = 360 - transform.rotation.eulerAngles.z;


        // Positive rotateNum lowers z and so raises Rotz. Below 5 only rises are allowed, and from
        // 300 up only falls, which keeps the dial roughly between 5 and 300.
        if (Rotz > 0f && Rotz <= 180)
        {
            Debug.Log("Left Logic");
            if (Rotz > 5f)
                this.Rotate();
            else if (rotateNum > 0)
                this.Rotate();
        }
        else
        {
            Debug.Log("Right Logic");
            if (Rotz < 300)
                this.Rotate();
            else if (rotateNum < 0)
                this.Rotate();
        }

        // This is Rotz measured again after this frame's rotation.
        if (360 - transform.eulerAngles.z > VoltageMinAngle && 360 - transform.eulerAngles.z < VoltageMaxAngle)
        {
            // Only step 1 moves forward to 2; any other step is left as it is.
            ExperimentStepManager.Instance.CurrentStep = ExperimentStepManager.Instance.CurrentStep == 1 ? 2 : ExperimentStepManager.Instance.CurrentStep;
            ReturnButton.interactable = true;
        }
        else
        {
            // Leaving the range moves step 2 back to 1, so the voltage must stay in range for the
            // step to hold.
            ExperimentStepManager.Instance.CurrentStep = ExperimentStepManager.Instance.CurrentStep == 2 ? 1 : ExperimentStepManager.Instance.CurrentStep;
            ReturnButton.interactable = false;
        }

    }

    public void CheckClockWiseOrCounterClockWise()
    {
        mPosition_x = Input.mousePosition.x;

        mPosition_y = Input.mousePosition.y;

        mScreenPosition_x = Camera.main.WorldToScreenPoint(transform.position).x;

        mScreenPosition_y = Camera.main.WorldToScreenPoint(transform.position).y;


        mIncrement_x = -1 * Input.GetAxis("Mouse X");

        mIncrement_y = Input.GetAxis("Mouse Y");

        // The sign depends on the quadrant of the mouse around the dial's screen point. For
        // example, with the mouse above and left of the dial and moving right by 1, rotateNum is 1
        // + 0 = 1, and at speed 6 Rotz grows by 6. When the mouse is exactly level with or above
        // the centre, rotateNum keeps its last value.
        if (mScreenPosition_x > mPosition_x)
        {
            if (mScreenPosition_y < mPosition_y)
            {
                rotateNum = (-1 * mIncrement_x) + mIncrement_y;
            }

            if (mScreenPosition_y > mPosition_y)
            {
                rotateNum = (1 * mIncrement_x) + mIncrement_y;
            }
        }

        if (mScreenPosition_x < mPosition_x)
        {
            if (mScreenPosition_y < mPosition_y)
            {
                rotateNum = (-1 * mIncrement_x) - mIncrement_y;
            }
            if (mScreenPosition_y > mPosition_y)
            {
                rotateNum = mIncrement_x - mIncrement_y;
            }
        }
    }

    public void Rotate()
    {
        transform.Rotate(new Vector3(0f, 0f, -rotateNum * speed), Space.World);
        RotatorAnimSprite.transform.Rotate(new Vector3(0f, 0f, -rotateNum * speed), Space.World);
    }

}
