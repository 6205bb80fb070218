/*
 * Runs the porridge play as two steps: only the step named by currentState is active, and its
 * Initialize runs on entry. A timed alert can be laid over whichever step is showing. StartGame
 * hides any leftover alert and begins at Step_3. Awake stores this object in the static instance,
 * so other scripts reach it without a reference; a later GamePlay would replace it.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using RedBeanGame;

namespace RedBean
{
    public enum PlayState
    {
        Step_3, // 새알심 고르기
        Step_4  // 팥죽 젓기
    }

    /// <summary>
    /// Porridge play: shows one step at a time, and a short alert over it.
    /// </summary>
    public class GamePlay : MonoBehaviour
    {
        public static GamePlay instance;
        public GameStep_3 gameStep_3;
        public GameStep_4 gameStep_4;
        public GameObject alertPanel;
        public TextMeshProUGUI alertText;
        public float alertDuration = 1.5f;
        public PlayState currentState;

        void Awake()
        {
            instance = this;
        }

        public void StartGame()
        {
            alertPanel.SetActive(false);
            SetState(PlayState.Step_3);
        }

        public void SetState(PlayState newState)
        {
            currentState = newState;
            // Both steps are set on every call, so the one not matching newState is always turned
            // off.
            gameStep_3.gameObject.SetActive(newState == PlayState.Step_3);
            gameStep_4.gameObject.SetActive(newState == PlayState.Step_4);

            switch (currentState)
            {
                case PlayState.Step_3:
                    gameStep_3.Initialize();
                    break;
                case PlayState.Step_4:
                    gameStep_4.Initialize();
                    break;
            }
        }

        public void ShowAlert(string message)
        {
            alertText.text = message;
            alertPanel.SetActive(true);
            // Stopping all coroutines first cancels the pending hide of an earlier alert. A new
            // message then stays its full alertDuration (1.5 by default) instead of vanishing on
            // the old timer. Any other coroutine on this object stops as well.
            StopAllCoroutines();
            StartCoroutine(HideAlert());
        }

        /// <summary>
        /// Waits alertDuration seconds of scaled game time, then hides the panel.
        /// </summary>
        IEnumerator HideAlert()
        {
            yield return new WaitForSeconds(alertDuration);
            alertPanel.SetActive(false);
        }
    }
}
