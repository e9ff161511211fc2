/*
 * Runs one drop cycle of the ball. A click at the start position releases it, but only when the
 * free-fall controller allows a start and the stand distance is nonzero. Hitting the crucible
 * freezes the ball and enables mouse movement. Hitting the reference sphere snaps it back and
 * re-arms the click.
 */
using UnityEngine;

namespace EvlaTro.Physics.ZalveRen
{
    public class BallController : MonoBehaviour
    {
        [SerializeField] private FreeFallController freeFallController;
        [SerializeField] private GameObject RefrenceGameObject;
        [SerializeField] private MoveableStand MoveableStand;
        [SerializeField] private GameObject WarnningMessage;
        private Rigidbody myRigidbody;
        private MouseTarget2D BallMovement;
        public bool OnStartPos { get; private set; }

        void Awake()
        {
            myRigidbody = GetComponent<Rigidbody>();
            BallMovement = GetComponent<MouseTarget2D>();
            OnStartPos = true;
        }

        private void OnMouseDown()
        {
            if (!OnStartPos)
            {
                return;
            }
            if (!freeFallController.CanStart)
            {
                return;
            }
            // A zero distance shows the warning and keeps the ball held; any other distance hides
            // the warning before release.
            if (MoveableStand.GetDistance() == 0)
            {
                WarnningMessage.SetActive(true);
                return;
            }
            else
            {
                WarnningMessage.SetActive(false);
            }
            freeFallController.BallStartFalling();
            // Only the second assignment remains in effect, so the ball moves freely but cannot
            // rotate while falling.
            myRigidbody.constraints = RigidbodyConstraints.None;
            myRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            OnStartPos = false;
        }
        private void OnCollisionEnter(Collision collision)
        {
            if (collision.collider.name == "Crucible")
            {
                // The end of the fall is reported only if the left button is not held at contact.
                if (!Input.GetMouseButton(0))
                {
                    freeFallController.BallEndFalling();
                }

                BallMovement.enabled = true;
                myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
                RefrenceGameObject.SetActive(true);
            }
            else if (collision.collider.name == "Sphere Refernce")
            {
                freeFallController.BallBackToStartPoint();
                BallMovement.enabled = false;
                myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
                // Placing the ball on the reference sphere and setting OnStartPos lets the next
                // click start another fall.
                transform.position = collision.transform.position;
                RefrenceGameObject.SetActive(false);
                OnStartPos = true;
            }
        }
    }
}
