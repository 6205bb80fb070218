/*
 * Moves a UI element through a vertical jump. Jump maps a 0–100 power onto a launch speed, and
 * Update applies downward acceleration to the anchored position until it drops back to the landing
 * anchor's height. It calls OnJumpAction on launch and OnLandingAction on landing, which is how
 * GamePlay alternates turns. While grounded, it snaps to the anchor height every frame.
 */
using System;
using UnityEngine;

namespace Neolttwigi
{
    public class PlayerController : MonoBehaviour
    {
        public int minJumpPower = 800;
        public int maxJumpPower = 2500;
        float verticalSpeed = 0f;              //수직 속도
        float upwardAcceleration = -400f;     //상승 시 감속 계수
        float fallAcceleration = -400f;
        public bool isJumping;

        public RectTransform landedAnchor;
        public RectTransform area;
        public System.Action OnLandingAction;
        public System.Action OnJumpAction;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

            if (isJumping)
            {
                if (verticalSpeed > 0)
                {
                    // Both branches use -400 scaled by 10, so speed falls 4000 units per second; a
                    // 2500 launch peaks after about 0.6 s.
                    verticalSpeed += upwardAcceleration * Time.deltaTime * 10;
                }
                else
                {
                    verticalSpeed += fallAcceleration * Time.deltaTime * 10;
                }
                GetComponent<RectTransform>().anchoredPosition +=
                    new Vector2(0, verticalSpeed * Time.deltaTime);
            }

            // Landing is detected only while falling, so the first frame of a launch from anchor
            // height does not count as a landing.
            if (isJumping && verticalSpeed < 0 && GetComponent<RectTransform>().anchoredPosition.y <= GetLandedAnchorPosition().y)
            {
                Debug.Log("랜딩했다.");
                verticalSpeed = 0f;
                isJumping = false;

                OnLandingAction?.Invoke();
            }

            if (!isJumping)
            {
                MoveToLandedAnchor();
            }
        }

        void OnDisable()
        {
            Debug.Log("비활성 초기화");
            MoveToLandedAnchor();
            verticalSpeed = 0f;                       
            isJumping = false;
        }

        public void Jump(float jumpPower)
        {
            // The maximum is read from settings on every call and raised to minJumpPower if lower.
            // With 800 and 2500, power 50 gives 800 + 0.5×1700 = 1650.
            maxJumpPower = GameManager.instance.maxjumppower;
            if(maxJumpPower < minJumpPower)
            {
                maxJumpPower = minJumpPower;
            }

            MoveToLandedAnchor();
            jumpPower = Mathf.Lerp(minJumpPower, maxJumpPower, jumpPower /100);
            verticalSpeed = jumpPower;

            isJumping = true;
            OnJumpAction?.Invoke();
            Debug.Log("Jump: " + jumpPower.ToString());

        }

      
        private void OnTriggerEnter2D(Collider2D other)
        {

        }

        public Vector2 GetLandedAnchorPosition()
        {
            Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, landedAnchor.position);
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(area, screenPoint, Camera.main, out localPos);
            // The local point is relative to area's pivot; adding half of area's size offsets it
            // by half the rect on each axis.
            return localPos + new Vector2(area.rect.size.x / 2, area.rect.size.y / 2);
        }

        void MoveToLandedAnchor()
        {
            var current = GetComponent<RectTransform>().anchoredPosition;
            GetComponent<RectTransform>().anchoredPosition = new Vector2(current.x, GetLandedAnchorPosition().y);
        }
    }
}
