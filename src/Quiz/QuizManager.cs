/*
 * Drives the quiz screens. On start it loads the question bank from a Resources JSON text, then
 * SetState switches among the intro, quiz and result panels. Entering Quiz resets the
 * correct-answer count, shuffles all questions and hands the first ten to QuizPlay. QuizPlay calls
 * AddAnswer on each correct pick and SetState(Result) after the last question, and the result
 * panel then shows the count. The manual panel covers whatever state is current, and HideManual
 * brings back that state's panel.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Quiz
{
    public class QuizManager : MonoBehaviour
    {

        public enum GameState
        {
            Intro,
            Quiz,
            Result
        }

        public Sprite[] bgSprites;  // 배경 그림 저장 배열
        public QuestionData[] questions;

        public GameObject introPanel;
        public GameObject manualPanel;
        public QuizPlay quizPlay;
        public ResultManager resultPanel;
        public Image bgImage;
        public bool isTest = false;

        private int answerCount = 0;
        private GameState currentState;
        /// <summary>
        /// This is the number of questions per round; SetState(Quiz) takes this many from the
        /// shuffled bank, so the bank must hold at least this many or GetRange throws.
        /// </summary>
        private int questionCount = 10;

        // Start is called before the first frame update
        void Start()
        {
            LoadQuestionsFromJson();
            manualPanel.SetActive(false);
            SetState(GameState.Intro);
        }

        void LoadQuestionsFromJson()
        {
            // 파일 경로 지정
            TextAsset jsonText = Resources.Load<TextAsset>("Quiz/QuizData");
            // The resource holds a bare JSON array, which is wrapped under a "questions" key to
            // match QuestionDataWrapper's field before JsonUtility parses it.
            if (jsonText != null)
            {
                // JSON 문자열을 QuestionDataWrapper로 변환
                QuestionDataWrapper wrapper = JsonUtility.FromJson<QuestionDataWrapper>("{ \"questions\": " + jsonText.text + "}");

                // 변환된 데이터를 questions 배열에 저장
                questions = wrapper.questions;
                Debug.Log("문제 개수: " + questions.Length);
            }
            else
            {
                Debug.LogWarning("JSON 파일을 찾을 수 없습니다: QuizData");
            }
        }

        public void SetState(GameState newState)
        {
            // All three panels are hidden first, so only the new state's panel is shown
            // afterwards.
            introPanel.SetActive(false);
            quizPlay.gameObject.SetActive(false);
            resultPanel.gameObject.SetActive(false);
            currentState = newState;

            switch (currentState)
            {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    SetRandomBgImage();
                    break;
                case GameState.Quiz:
                    // The correct-answer count resets here, at the start of each round, and on a restart.
                    answerCount = 0;

                    // **문제 순서 섞기**
                    var list = questions.ToList();
                    // Ordering by a fresh random value per element shuffles the bank; for example,
                    // with 40 questions each round gets a random 10 of them.
                    list = list.OrderBy(x => Random.value).ToList();

                    quizPlay.QuizStart(list.GetRange(0, questionCount));
                    quizPlay.gameObject.SetActive(true);
                    break;
                case GameState.Result:
                    resultPanel.gameObject.SetActive(true);
                    resultPanel.SetShow(answerCount);
                    break;
            }
        }
        void SetRandomBgImage()
        {
            if (bgSprites.Length > 0)
            {
                int randomIndex = Random.Range(0, bgSprites.Length);
                bgImage.sprite = bgSprites[randomIndex];
                Debug.Log("배경 이미지 설정: " + bgSprites[randomIndex].name);
            }
            else
            {
                Debug.LogWarning("스프라이트가 없습니다!");
            }
        }

        public void OnStartButton()
        {
            SetState(GameState.Quiz);
        }

        public void ShowManual()
        {
            // currentState is left unchanged, so HideManual can bring back the panel that was
            // open.
            manualPanel.SetActive(true);
            introPanel.SetActive(false);
            quizPlay.gameObject.SetActive(false);
            resultPanel.gameObject.SetActive(false);
        }

        public void HideManual()
        {
            manualPanel.SetActive(false);
            if (currentState == GameState.Intro)
            {
                introPanel.SetActive(true);
            }
            else if (currentState == GameState.Quiz)
            {
                quizPlay.gameObject.SetActive(true);
            }
            else if (currentState == GameState.Result)
            {
                resultPanel.gameObject.SetActive(true);
            }
        }
        public void AddAnswer()
        {
            answerCount++;
        }
        public void ResetAnswer()
        {
            answerCount = 0;
        }
    }

}
