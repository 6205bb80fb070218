/*
 * Each space press sends a fixed JumpHeight float to the Animator and fires JumpTrigger, so the
 * animation handles the motion.
 */
using UnityEngine;

namespace Neolttwigi
{
    public class PlayerController2 : MonoBehaviour
    {
        public float jumpHeight = 1000f;
        public Animator animator;
        void Update()
        {
            if(Input.GetKeyDown(KeyCode.Space))
            {
                animator.SetFloat("JumpHeight", jumpHeight);
                animator.SetTrigger("JumpTrigger");
            }
        }
    }
}
