/*
 * Runs a timed round of a two-player seesaw game in which the NPC and the player alternate jumps,
 * each landing passing the turn through callbacks wired into both PlayerControllers. When the NPC
 * lands, an input window opens. The player holds space or the mouse button to charge power, then
 * releases: a release inside the window jumps and scores, and one outside it fails, costs points
 * and waits for another release. A coroutine counts down play time and then hands over to
 * GameManager's result screen.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Neolttwigi
{
    public class GamePlay : MonoBehaviour
    {
        public enum PlayState
        {
            Playing,
            JumpFail,
            GameOver
        }
        /// <summary>
        /// Playing accepts charge-and-release input, JumpFail waits for a release to restart the
        /// exchange, and GameOver stops Update entirely.
        /// </summary>
        PlayState gameState = PlayState.Playing;
        public PlayerController player;
        public PlayerController npcPlayer;
        float jumpPower;

        public Slider jumpPowerSlider;

        public Animator neolttwigiAnimator;

        public GameObject gameOverPanel;

        
        /// <summary>
        /// Seconds left in the player's jump window; it counts down in Update, and any negative
        /// value means the window is closed.
        /// </summary>
        float inputPlayerJumpTimer;

        public GameObject inputTimerSign;

        public static GamePlay instance;

        public int score;
        public int consecutiveSuccesses;
        public int jumpSuccessCount;

        float remainingTime;

        public enum NeolAnimation
        {
            Idle,
            LeftDown,
            RightDown
        }

        float totalGameTime = 120f;

        void Awake()
        {
            if(instance == null)
            {
                instance= this;
            }
        }

        /// <summary>
        /// Called by GameManager when play begins and by Update after a failed jump. The timer
        /// coroutine restarts only in the first case, so a failure keeps the remaining time
        /// running. The exchange restarts with an NPC jump at full power, 100 on the 0–100 scale.
        /// </summary>
        internal void StartGame()
        {
            if(gameState != PlayState.JumpFail)
            {
                StopAllCoroutines();
                StartCoroutine(GameTimer());
            }
            gameState = PlayState.Playing;
            inputTimerSign.SetActive(false);
            player.OnLandingAction = PlayerLandingSuccess;
            npcPlayer.OnLandingAction = NPCLandingSuccess;

            player.OnJumpAction = PlayerJumping;
            npcPlayer.OnJumpAction = NPCTryJumping;
            npcPlayer.Jump(100);
            SetTriggerAnimator(player, PlayerAnimation.Idle);
        }

        private void PlayerJumping()
        {
            neolttwigiAnimator.SetTrigger(NeolAnimation.LeftDown.ToString());
            SetTriggerAnimator(player, PlayerAnimation.Jump);
        }

        private void NPCTryJumping()
        {
            neolttwigiAnimator.SetTrigger(NeolAnimation.RightDown.ToString());
            SetTriggerAnimator(npcPlayer, PlayerAnimation.Jump);
            addedScoreText.gameObject.SetActive(false);
        }

        private void PlayerLandingSuccess()
        {
            SetTriggerAnimator(player, PlayerAnimation.Idle);
            // The NPC answers with a random power between 20 and 100, on the same scale the slider
            // uses.
            npcPlayer.Jump(Random.Range(20f, 100f));
        }

        private void NPCLandingSuccess()
        {
            SetTriggerAnimator(npcPlayer, PlayerAnimation.Idle);
            // Opens the window for the configured duration, or 0.25 s when the setting is zero or
            // negative.
            inputPlayerJumpTimer = GameManager.instance.jumpInput_duration;
            if(inputPlayerJumpTimer <= 0)
            {
                inputPlayerJumpTimer = 0.25f;
            }
            inputTimerSign.SetActive(true);
        }

        public void GameOver()
        {
            gameState = PlayState.GameOver;
        }

        /// <summary>
        /// Resets counters and texts, falls back to 120 s when the configured play time is zero or
        /// less, then subtracts each frame's delta. The display truncates to whole seconds, so 75.9
        /// s left shows 01 : 15.
        /// </summary>
        IEnumerator GameTimer()
        {
            score = 0;
            consecutiveSuccesses = 0;
            jumpSuccessCount = 0;
            scoreText.text = "000";
            addedScoreText.text = "";
            gameTimerText.text = "00:00.00";

            totalGameTime = GameManager.instance.play_duration;
            if(totalGameTime <= 0)
            {
                totalGameTime = 120;
            }

            remainingTime = totalGameTime;

            while(remainingTime > 0f)
            {
                remainingTime -= Time.deltaTime;
                int min = (int)remainingTime / 60;
                int sec = (int)remainingTime % 60;
                gameTimerText.text = $"남은시간 {min:00} : {sec:00}";

                yield return null;
            }

            gameState = PlayState.GameOver;
            Debug.Log("게임 종료");
            GameManager.instance.OnClickGameOver();
        }

        public TextMeshProUGUI gameTimerText;

        public TextMeshProUGUI scoreText;
        public TextMeshProUGUI addedScoreText;

        // Update is called once per frame
        void Update()
        {
            if(gameState == PlayState.GameOver)
            {
                return;   
            }
            
            // Counts down in every state except GameOver; once negative, the window sign is
            // hidden.
            if(inputPlayerJumpTimer >= 0f)
            {
                inputPlayerJumpTimer -= Time.deltaTime;
            }
            else
            {
                inputTimerSign.SetActive(false);
            }

            if(gameState == PlayState.Playing)
            {
                if(Input.GetKey(KeyCode.Space) || Input.GetMouseButton(0))
                {
                    SpaceKeyDown();
                }

                if(Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0))
                {
                    // A release while the player is still airborne is ignored and does not clear
                    // the charge.
                    if(player.isJumping == false) { 
                        if (inputPlayerJumpTimer >= 0f)
                        {
                            JumpSuccessAnimation();
                        }
                        else
                        {
                            JumpFailAnimation();
                        }

                        jumpPowerSlider.value = 0f;
                        jumpPower = 0;
                    }
                }

            }
            else if(gameState == PlayState.JumpFail)
            {
                if (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0))
                {
                    StartGame();
                }
            }

            

            
        }
        
        /// <summary>
        /// Each success adds 50; the fifth in a row adds a further 150 and resets the streak.
        /// Successes 1–5 therefore total 50×4 + 200 = 400, and the popup shows +150 for the fifth.
        /// </summary>
        public void UpdateScoreOnSuccess()
        {
            int addedScore = 50;
            score += addedScore;
            consecutiveSuccesses++;

            jumpSuccessCount++;
            if(consecutiveSuccesses >=5)
            {
                addedScore += 100;
                score += addedScore;
                consecutiveSuccesses = 0;
            }
            UpdateScoreText(addedScore);
        }

        /// <summary>
        /// Subtracts 50 but floors the score at zero, so a score of 30 becomes 0 while the popup
        /// still shows -50.
        /// </summary>
        public void UpdateScoreOnFail()
        {
           
            int addedScore = -50;
            score += addedScore;
            score = Mathf.Max(score, 0);
            consecutiveSuccesses = 0;
            UpdateScoreText(addedScore);
        }

        private void UpdateScoreText(int addedScore)
        {
            Debug.Log($"현재 점수: {score}");
            // Pads to at least three digits, so 50 shows as 050.
            scoreText.text = $"{score:000}";
            if(addedScore < 0)
            {
                addedScoreText.text = $"-{Mathf.Abs(addedScore)}";
            }
            else
            {
                addedScoreText.text = $"+{Mathf.Abs(addedScore)}";
            }
            addedScoreText.gameObject.SetActive(true);
        }
        private void JumpFailAnimation()
        {
            Debug.Log("플레이어 점프 실패");
            player.GetComponent<Animator>().SetTrigger(PlayerAnimation.Fail.ToString());
            gameState = PlayState.JumpFail;

            UpdateScoreOnFail();

        }

        private void JumpSuccessAnimation()
        {
            Debug.Log("플레이어 점프 공");
            player.Jump(jumpPowerSlider.value);
            // Closes the window at once so the same window cannot yield a second success.
            inputPlayerJumpTimer = -1f;

            UpdateScoreOnSuccess();
            
        }

        public void SpaceKeyDown()
        {
            // Charge rises 150 units per second, so reaching the clamp of 100 takes about 0.67 s
            // of holding.
            jumpPower += Time.deltaTime * 100f * 1.5f;
            jumpPower = Mathf.Clamp(jumpPower, 0f, 100f);
            jumpPowerSlider.value = jumpPower;
        }

        public enum PlayerAnimation
        {
            Idle,
            Fail,
            Jump
        }

        /// <summary>
        /// Trigger names come from the enum member names, so the Animator triggers must be named
        /// Idle, Fail and Jump.
        /// </summary>
        private void SetTriggerAnimator(PlayerController player, PlayerAnimation triggerName)
        {
            player.GetComponent<Animator>().SetTrigger(triggerName.ToString());
        }

    }
}
