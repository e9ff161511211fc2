using TMPro;
using UnityEngine;

namespace EvlaTro.Physics.ZalveRen
{
    /// <summary>
    /// Times the fall on the game's clock, from the ball's release to its landing in the crucible, and
    /// shows it; a new drop can start once the ball is back at its start.
    /// </summary>
    public class FreeFallController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI TimeText;
        public bool CanStart { get; private set; } = true;
        private bool falling;
        private float startTime;

        void Update()
        {
            if (falling)
            {
                ShowTime(Time.time - startTime);
            }
        }

        public void BallStartFalling()
        {
            startTime = Time.time;
            falling = true;
            CanStart = false;
            ShowTime(0f);
        }

        public void BallEndFalling()
        {
            if (!falling)
            {
                return;
            }
            falling = false;
            ShowTime(Time.time - startTime);
        }

        public void BallBackToStartPoint()
        {
            CanStart = true;
        }

        void ShowTime(float seconds)
        {
            TimeText.text = seconds.ToString("0.00") + " s";
        }
    }
}
