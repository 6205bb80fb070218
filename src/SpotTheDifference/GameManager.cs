/*
 * Acts as the central state switch for the spot-the-difference game, reachable through the static
 * instance. SetState hides the intro, manual, play and result panels, then shows and starts only
 * the one for the new state. The start button leads from Intro to Play, GamePlay calls
 * OnClickGameOver to move from Play to Result, and restart returns to Intro. Awake also reads
 * stage_duration from a text resource, and GamePlay reads that value when a game starts.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SpotTheDifference
{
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
        public GameOver gameOver;
        public int stage_duration;

        private void Awake()
        {
            // Only the first instance is kept in the static field; later ones still run but cannot
            // be reached through it.
            if (instance == null)
                instance = this;

            LoadSetting();
        }
        void Start()
        {
            SetState(GameState.Intro);
        }

        public void SetState(GameState newState)
        {
            introPanel.SetActive(false);
            manualPanel.SetActive(false);
            gamePlay.gameObject.SetActive(false);
            gameOver.gameObject.SetActive(false);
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
                    gameOver.gameObject.SetActive(true);
                    gameOver.ShowResult();
                    break;
            }
        }

        public void OnClickGameOver()
        {
            SetState(GameState.Result);
        }

        public void OnStartButton()
        {
            SetState(GameState.Play);
        }

        public void OnReStartButton()
        {
            SetState(GameState.Intro);
        }

        public void ShowManual()
        {
            manualPanel.SetActive(true);
        }

        public void HideManual()
        {
            manualPanel.SetActive(false);
        }


        void LoadSetting()
        {
            TextAsset textAsset = Resources.Load<TextAsset>("SpotTheDifference/setting");
            Debug.Log("textAsset : " + (textAsset != null ? textAsset.text : ""));
            if (textAsset != null)
            {
                string[] settingValues = textAsset.text.Split('\n');
                foreach (string settingValue in settingValues)
                {
                    // Lines containing '#' anywhere, and empty lines, are skipped.
                    if (!settingValue.Contains("#") && !String.IsNullOrEmpty(settingValue))
                    {
                        // A key and value may be separated by '|' or '='. For example,
                        // "Stage_Duration = 90" splits into "Stage_Duration " and " 90", and the
                        // key matches after trimming and lowering, while int.Parse accepts the
                        // surrounding spaces in the value.
                        string[] values = settingValue.Split('|', '=');
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = values[i].Trim().ToLower();
                            Debug.Log(values[i]);
                            if (values[0].Equals("stage_duration"))
                            {
                                stage_duration = int.Parse(values[1]);
                            }
                        }
                    }
                }
            }
        }
    }
}
