/*
 * While a pointer is held on this UI element, Update slides playerObject along world +X at
 * moveSpeed units per second. With moveSpeed 2 and a 0.02 s frame, it moves 0.04 units that frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class SmartBoardGoRight : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool isButtonPressed;
    public GameObject playerObject;
    public float moveSpeed = 2f;
    public float rotationSpeed = 90f; 

    public void OnPointerDown(PointerEventData eventData)
    {
        isButtonPressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isButtonPressed = false;
    }
    private void Update()
    {
        if (isButtonPressed && playerObject != null)
        {
            Vector3 newPosition = playerObject.transform.position;

            float moveAmount = moveSpeed * Time.deltaTime;

            Vector3 targetPosition = newPosition + new Vector3(moveAmount, 0f, 0f);

            playerObject.transform.position = targetPosition;
        }
    }
}
