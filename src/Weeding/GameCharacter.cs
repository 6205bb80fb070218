/*
 * Moves the weeding character each frame from the joystick axes, overridden by the arrow keys, but
 * only while SetMoveable has enabled it. Under the same condition, it passes any object whose 2D
 * trigger it enters to GamePlay.OnCuttingWeed. Awake records the starting local position, which
 * ResetPosition restores.
 */
using UnityEngine;

namespace Weeding
{
    /// <summary>
    /// The character that walks over the field with the arrow keys or the joystick and cuts the
    /// weeds it touches.
    /// </summary>
    public class GameCharacter : MonoBehaviour
    {
        public float speed = 400f;
        public UltimateJoystick joystick;
        public GamePlay gamePlay;

        private Vector3 initialPosition;
        private bool isMoveable;

        void Awake()
        {
            initialPosition = transform.localPosition;
        }

        void Update()
        {
            if (!isMoveable) return;

            float horizontal = joystick.GetHorizontalAxis();
            float vertical = joystick.GetVerticalAxis();
            // A held arrow key replaces the joystick value with a full 1 or -1. Right wins over
            // left, and up over down, when both are held.
            if (Input.GetKey(KeyCode.RightArrow)) horizontal = 1f;
            else if (Input.GetKey(KeyCode.LeftArrow)) horizontal = -1f;
            if (Input.GetKey(KeyCode.UpArrow)) vertical = 1f;
            else if (Input.GetKey(KeyCode.DownArrow)) vertical = -1f;

            // Each axis moves speed units per second at full tilt, scaled by frame time. At 400
            // and a 1/60 s frame, a held right arrow moves about 6.67 units.
            transform.localPosition += new Vector3(horizontal, vertical, 0) * speed * Time.deltaTime;
        }

        public void ResetPosition()
        {
            transform.localPosition = initialPosition;
        }

        public void SetMoveable(bool moveable)
        {
            isMoveable = moveable;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Touches while isMoveable is false are ignored and never reach GamePlay.
            if (isMoveable)
            {
                gamePlay.OnCuttingWeed(other.gameObject);
            }
        }
    }
}
