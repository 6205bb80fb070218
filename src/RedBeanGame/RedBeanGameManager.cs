/*
 * Holds the porridge game's top-level state and shows one of its three screens at a time. Awake
 * sets the static instance and reads the setting file, and Start opens the intro. The start button
 * moves to play, OnClickGameOver moves to the result, and restart returns to the intro. The
 * result's text and image come from the shape chosen in step 3. Within this class,
 * cook_shake_count is only set, by LoadSetting.
 */
using System.Globalization;
using System.IO;
using CsvHelper;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RedBeanGame;

namespace RedBean
{
    /// <summary>
    /// Switches the porridge game between its intro, play and result panels, reads the number of
    /// stirs from Resources/RedBean/setting (key,value rows) and plays the button sound.
    /// </summary>
    public class RedBeanGameManager : MonoBehaviour
    {
        public static RedBeanGameManager instance;
        public enum GameState
        {
            Intro,
            Play,
            Result
        }
        public enum SoundType
        {
            Button
        }
        public GameObject introPanel;
        public GameObject resultPanel;
        public TextMeshProUGUI resultText;
        public RawImage resultImage;
        public GameState currentState;
        public GamePlay gamePlay;
        public AudioSource audioSource;
        public AudioClip buttonClip;
        public int cook_shake_count;

        void Awake()
        {
            instance = this;
            LoadSetting();
        }

        void Start()
        {
            SetState(GameState.Intro);
        }

        public void SetState(GameState newState)
        {
            // Everything is hidden first, so each state only has to turn on its own screen,
            // whatever was showing before.
            introPanel.SetActive(false);
            gamePlay.gameObject.SetActive(false);
            resultPanel.SetActive(false);

            currentState = newState;

            switch (currentState)
            {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Play:
                    gamePlay.gameObject.SetActive(true);
                    // GamePlay is activated before StartGame, so the step it turns on sits under
                    // an active parent.
                    gamePlay.StartGame();
                    break;
                case GameState.Result:
                    resultPanel.SetActive(true);
                    // The result shows the shape chosen in step 3.
                    GameStep_3 step3 = gamePlay.gameStep_3;
                    // GetSaealsimIndex has to return an index inside saealsimResources, or this
                    // throws. The scene fills that list in the same order as the shape buttons.
                    GameStep_3.SaealsimResource saealsim = step3.saealsimResources[step3.GetSaealsimIndex()];
                    resultText.text = saealsim.name;
                    resultImage.texture = saealsim.image;
                    break;
            }
        }

        public void OnStartButton()
        {
            PlaySound(SoundType.Button);
            SetState(GameState.Play);
        }

        public void OnClickGameOver()
        {
            SetState(GameState.Result);
        }

        public void OnReStartButton()
        {
            PlaySound(SoundType.Button);
            SetState(GameState.Intro);
        }

        public void PlaySound(SoundType soundType)
        {
            switch (soundType)
            {
                case SoundType.Button:
                    // PlayOneShot lets quick clicks overlap instead of cutting off a sound still
                    // playing.
                    audioSource.PlayOneShot(buttonClip);
                    break;
            }
        }

        void LoadSetting()
        {
            // If the file is missing, the inspector value stays in effect.
            TextAsset textAsset = Resources.Load<TextAsset>("RedBean/setting");
            if (textAsset == null)
            {
                return;
            }

            // Each row's first field is trimmed and lower-cased before comparison, so "
            // Cook_Shake_Count" also matches. For a row cook_shake_count,30 the field becomes 30.
            // If the key repeats, the last row wins, and a value that isn't an integer makes
            // int.Parse throw.
            using (var csv = new CsvReader(new StringReader(textAsset.text), CultureInfo.InvariantCulture))
            {
                while (csv.Read())
                {
                    if (csv.GetField(0).Trim().ToLower() == "cook_shake_count")
                    {
                        cook_shake_count = int.Parse(csv.GetField(1));
                    }
                }
            }
        }
    }
}
