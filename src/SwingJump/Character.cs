/*
 * Simulates a swing as a pendulum angle driven by arrow keys or a joystick, then launches a prefab
 * when the player jumps off. PlayStart resets the state, and the first horizontal input starts the
 * swing with a small push. After that, each frame applies gravity toward centre, plus a push when
 * input matches the swing direction, braking when it opposes, and light damping otherwise. Space
 * or the play button spawns the prefab with a force built from the current angle and speed, and
 * ends play.
 */
using UnityEngine;

namespace SwingJump
{
    public class Character : MonoBehaviour
    {
        public UltimateJoystick joystick;

        [Header("회전 설정")]
        private float maxRotationAngle = 90f;
        private float swingForce = 1f;
        private float naturalDamping = 0.2f;
        private float brakingForce = 2f;
        private float maxAngularVelocity = 4f;
 
        private float currentAngle;              // 현재 회전 각도
        private float angularVelocity;          // 현재 각속도
        private bool isPlaying;                 // 게임 진행 상태
        private bool isSwinging;               // 스윙 중 여부
   
        private float baseJumpForceX = 1500f;
        private float baseJumpForceY = 1500f;
        [Header("점프 설정")]
        public Canvas canvas;         
        public GameObject jumpObjectPrefab;   
        public Transform spawnPoint;        
        void Update()
        {
            if (!isPlaying) return;

            HandleSwingPhysics();
            ApplyRotation();
        }

        private void HandleSwingPhysics()
        {
            if (!isSwinging)
            {
                if (Input.GetKey(KeyCode.RightArrow) || joystick.GetHorizontalAxis() > 0)
                {
                    isSwinging = true;
                    // The opening push is a fifth of swingForce, 0.2 by default, which the ×60
                    // step below turns into 12 degrees per second.
                    angularVelocity = swingForce / 5;
                    return;
                }
                else if (Input.GetKey(KeyCode.LeftArrow) || joystick.GetHorizontalAxis() <  0)
                {
                    isSwinging = true;
                    angularVelocity = -swingForce / 5;
                    return;
                }
                else
                {
                    return;
                }
            }

            // 중력 계산
            float gravityForce = -9.81f * Mathf.Sin(currentAngle * Mathf.Deg2Rad);

            // 상태에 따른 각속도 조절
            if (IsCorrectTiming())
            {
                // The clamp applies to the velocity before this frame's force term is added below.
                float force = swingForce * Mathf.Sign(angularVelocity);
                gravityForce += force;
                angularVelocity = Mathf.Clamp(angularVelocity, -maxAngularVelocity, maxAngularVelocity);
            }
            else if (IsWrongTiming())
            {
                // Braking removes about 3% of the speed per frame at 60 fps; the natural damping
                // below removes about 0.3%.
                angularVelocity *= (1f - brakingForce * Time.deltaTime);
            }
            else
            {
                angularVelocity *= (1f - naturalDamping * Time.deltaTime);
            }

            // 각도 업데이트
            angularVelocity += gravityForce * Time.deltaTime;
            // Velocity is in degrees per sixtieth of a second, so ×60 converts it to degrees per
            // second of elapsed time.
            currentAngle += angularVelocity * Time.deltaTime * 60;

            if (Input.GetKeyDown(KeyCode.Space) && isSwinging)
            {
                Jump();
                isPlaying = false;
            }
        }

        public void OnPlayButton()
        {
            if (isPlaying)
            {
                if (isSwinging)
                {
                    Jump();
                    isPlaying = false;
                }
            }
        }

        private bool IsCorrectTiming()
        {
            if (angularVelocity > 0 && Input.GetKey(KeyCode.RightArrow) ||
                angularVelocity < 0 && Input.GetKey(KeyCode.LeftArrow) ||
                angularVelocity > 0 && joystick.GetHorizontalAxis() > 0 ||
                angularVelocity < 0 && joystick.GetHorizontalAxis() < 0)
            {
                return true;
            }
            return false;
        }

        private bool IsWrongTiming()
        {
            // At or beyond ±90°, opposing input no longer counts as braking, so the swing uses
            // natural damping there.
            if (currentAngle >= maxRotationAngle || currentAngle <= -maxRotationAngle) return false;

            return (angularVelocity > 0 && Input.GetKey(KeyCode.LeftArrow)) ||
                   (angularVelocity < 0 && Input.GetKey(KeyCode.RightArrow)) ||
                   (angularVelocity > 0 && joystick.GetHorizontalAxis() < 0) ||
                   (angularVelocity < 0 && joystick.GetHorizontalAxis() > 0);
        }

        private void ApplyRotation()
        {
            transform.rotation = Quaternion.Euler(0, 0, currentAngle);
        }

        private void Jump()
        {
            if (canvas == null) 
            {
                return;
            }

            GameObject jumpObj = Instantiate(jumpObjectPrefab, canvas.transform);

            RectTransform rectTransform = jumpObj.GetComponent<RectTransform>();
            Shoes jumpController = jumpObj.GetComponent<Shoes>();
            
            if (rectTransform != null && jumpController != null)
            {
                Vector2 localPoint;

                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    canvas.transform as RectTransform,
                    spawnPoint.position,
                    null,
                    out localPoint
                );
                
                rectTransform.anchoredPosition = localPoint;

                float angleInRad = currentAngle * Mathf.Deg2Rad;

                float gravityForce = -9.81f * Mathf.Sin(currentAngle * Mathf.Deg2Rad);
                float pullSlideWeight = 40;
                float rotateWeight = 20;
                // Pull grows with swing speed and with the angle from vertical: at 45° and speed
                // 2, it is 2×20 + 9.81×0.707×40 ≈ 317.
                float pullForce = Mathf.Abs(angularVelocity) * rotateWeight + Mathf.Abs(gravityForce) * pullSlideWeight;

                float minSweetSpotAngle = 30f;  // 최소 달콤한 지점 각도
                float maxSweetSpotAngle = 60f;  // 최대 달콤한 지점 각도
                float peakSweetSpotAngle = 45f; // 가장 달콤한 지점
                float sweetSpotRangeWeight = 15f;

                float currentAngleAbs = Mathf.Abs(currentAngle);

                float additionalBonus = 0f;
                Debug.Log("angularVelocity: " + angularVelocity + " currentAngleAbs: " + currentAngleAbs);
                // Between 30° and 60°, the bonus peaks at 45° and falls linearly to zero at both
                // edges. It takes the sign of angularVelocity, so a backward swing reduces the
                // force; 40° at speed 2 gives (1 − 5/15) × 2 × 1000 ≈ 1333.
                if (currentAngleAbs >= minSweetSpotAngle && currentAngleAbs <= maxSweetSpotAngle)
                {
                    float distFromPeak = Mathf.Abs(currentAngleAbs - peakSweetSpotAngle);
                    additionalBonus = (1 - (distFromPeak / sweetSpotRangeWeight)) * angularVelocity * 1000;
                    Debug.Log("additionalBonus: " + additionalBonus);
                }

                // Both base components are equal, so the direction is (cos, sin) of the swing
                // angle and the magnitude is 1500 + pull + bonus.
                Vector2 jumpForce = new Vector2(baseJumpForceX * Mathf.Cos(angleInRad), baseJumpForceY * Mathf.Sin(angleInRad)).normalized
                    * (baseJumpForceX + pullForce + additionalBonus);

                jumpController.Initialize(jumpForce);
            }
        }

        public void PlayStart()
        {
            isPlaying = true;   
            isSwinging = false;
            currentAngle = 0f;
            angularVelocity = 0f;
            transform.rotation = Quaternion.identity;
        }
    }
}
