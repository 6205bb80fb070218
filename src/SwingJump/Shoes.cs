using UnityEngine;

namespace SwingJump
{
    /// <summary>
    /// The shoe kicked off the swing: it flies from where Character placed it, falls under its own
    /// gravity and stops when it is back at its launch height.
    /// </summary>
    public class Shoes : MonoBehaviour
    {
        public float gravity = 1500f;

        private RectTransform rectTransform;
        private Vector2 velocity;
        private Vector2 launchPosition;
        private bool isFlying;

        public void Initialize(Vector2 jumpForce)
        {
            rectTransform = GetComponent<RectTransform>();
            launchPosition = rectTransform.anchoredPosition;
            velocity = jumpForce;
            isFlying = true;
            Debug.Log("Jump force: " + jumpForce);
            // The view follows the shoe.
            FindObjectOfType<CanvasFollower>().target = rectTransform;
        }

        void Update()
        {
            if (!isFlying) return;

            velocity.y -= gravity * Time.deltaTime;
            rectTransform.anchoredPosition += velocity * Time.deltaTime;

            if (velocity.y < 0 && rectTransform.anchoredPosition.y <= launchPosition.y)
            {
                rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, launchPosition.y);
                isFlying = false;
                Debug.Log("Distance: " + (rectTransform.anchoredPosition.x - launchPosition.x));
            }
        }
    }
}
