/*
 * Runs a three-screen flow (intro, play, result) by switching which panel or game object is
 * active. It also loads tuning values that GamePlay and PlayerController read through the static
 * instance. Awake reads the settings before any Start runs, so jump-input time, play time and
 * maximum jump power are set before play begins. Button handlers only call SetState with the
 * screen they lead to. Any state change also hides the manual panel.
 */
using System.Globalization;
using UnityEngine;
namespace Neolttwigi
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first GameManager to wake and left unchanged by later ones; other classes
        /// read settings and request state changes through it.
        /// </summary>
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
        public float jumpInput_duration;
        public float play_duration;
        public int maxjumppower;

        private void Awake()
        {
            if(instance == null)
            {
                instance = this;
            }

            LoadSetting();
        }

        void Start()
        {
            SetState(GameState.Intro);
        }

        /// <summary>
        /// Hides all four screens first, so afterwards only the one for the new state is visible.
        /// Play and Result call into their component after enabling it, so its start logic runs on
        /// an active object.
        /// </summary>
        public void SetState(GameState newState) // 게임 상태를 변경
        {
            introPanel.SetActive(false);    // 시작 패널 비활성화
            manualPanel.SetActive(false);   // 메뉴얼 패널 비활성화
            gamePlay.gameObject.SetActive(false);
            gameOver.gameObject.SetActive(false);

            currentState = newState; // 새로운 상태로 설정

            switch (currentState) // 현재 상태에 따라 행동 정의
            {
                case GameState.Intro:
                    introPanel.SetActive(true);    // 시작 패널 활성화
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

        /// <summary>
        /// Reads key=value or key|value lines from the Resources path Neolttwigi/setting; if the
        /// asset is missing, the inspector values stay in place. Keys match after trimming and
        /// lowercasing, so "JumpInput_Duration = 0.5" sets jumpInput_duration to 0.5. Floats are
        /// parsed with invariant culture, so a dot is the decimal separator on any device locale.
        /// </summary>
        private void LoadSetting()
        {
            var textAsset = Resources.Load<TextAsset>("Neolttwigi/setting");

            if (textAsset != null)
            {
                Debug.Log("textAsset : " + textAsset.text);
                var splitDatas = textAsset.text.Split('\n');
                for (int lineIndex = 0; lineIndex < splitDatas.Length; lineIndex++)
                {
                    // Any line containing '#' anywhere, not only at its start, is skipped whole,
                    // as are empty lines.
                    if (splitDatas[lineIndex].Contains("#") || string.IsNullOrEmpty(splitDatas[lineIndex]))
                    {
                        continue;
                    }

                    var columnDatas = splitDatas[lineIndex].Split(new char[] { '|', '=' });
                    for (int i = 0; i < columnDatas.Length; i++)
                    {
                        columnDatas[i] = columnDatas[i].Trim().ToLower();
                        if (columnDatas[0].Equals("jumpinput_duration"))
                        {
                            jumpInput_duration = float.Parse(columnDatas[1], CultureInfo.InvariantCulture);
                        }

                        if (columnDatas[0].Equals("play_duration"))
                        {
                            play_duration = float.Parse(columnDatas[1], CultureInfo.InvariantCulture);
                        }

                        if (columnDatas[0].Equals("maxjumppower"))
                        {
                            maxjumppower = int.Parse(columnDatas[1]);
                        }
                    }
                }
            }
        }

    }
}
