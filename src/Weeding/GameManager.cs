/*
 * Shows one of the weeding game's screens at a time from currentState. Start opens the intro, the
 * start button moves to play and calls GamePlay.StartGame, and the result state shows
 * ResultManager with GamePlay's total success time. The manual panel opens and closes on its own
 * over any screen, but every state change hides it. Awake stores this object in the static
 * instance.
 */
using UnityEngine;

namespace Weeding
{
    /// <summary>
    /// Switches the weeding game between its intro, play and result panels.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public enum GameState
        {
            Intro,
            Play,
            Result
        }
        public GameObject introPanel;
        public GameObject manualPanel;
        public GameState currentState;
        public GamePlay gamePlay;
        public ResultManager resultManager;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            setState(GameState.Intro);
        }

        public void setState(GameState newState)
        {
            // Hiding all four first means each state only turns on its own screen, and a state
            // change also closes an open manual.
            introPanel.SetActive(false);
            manualPanel.SetActive(false);
            gamePlay.gameObject.SetActive(false);
            resultManager.gameObject.SetActive(false);

            currentState = newState;

            switch (currentState)
            {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Play:
                    gamePlay.gameObject.SetActive(true);
                    gamePlay.StartGame();
                    break;
                case GameState.Result:
                    resultManager.gameObject.SetActive(true);
                    // GamePlay was deactivated above, but a plain method call on it still runs, so
                    // its total can be read here.
                    resultManager.SetShow(gamePlay.GetTotalSuccessTime());
                    break;
            }
        }

        public void OnStartButton()
        {
            setState(GameState.Play);
        }

        public void ShowManual()
        {
            // Only toggles the panel, leaving currentState and the other screens as they are.
            manualPanel.SetActive(true);
        }

        public void HideManual()
        {
            manualPanel.SetActive(false);
        }
    }
}
