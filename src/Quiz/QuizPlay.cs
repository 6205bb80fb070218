/*
 * Runs one quiz round over the question list given by QuizManager. Each question is shown with its
 * choices shuffled onto the answer buttons, and a click is judged by comparing the button's label
 * with the answer. A correct or wrong result is then shown along with the explanation. Next
 * advances the index and, after the last question, asks QuizManager to switch to the result state.
 * Correct picks are counted in QuizManager rather than here, and Restart clears that count and
 * returns to the first question.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Quiz
{
    [System.Serializable]
    public class QuestionDataArray
    {
        public QuestionData[] questions;
    }

    public class QuizPlay : MonoBehaviour
    {
        public TextMeshProUGUI questionNo;
        public TextMeshProUGUI questionText;
        /// <summary>
        /// UpdateQuestionUI fills button i with shuffled answer i, and GetShuffledAnswers returns
        /// four answers.
        /// </summary>
        public UIButton[] answerItems;

        public GameObject questionPanel;
        public GameObject resultPanel;
        public GameObject[] resultImage;
        public TextMeshProUGUI resultText;
        public TextMeshProUGUI resultDescription;

        private QuizManager quizManager;
        List<QuestionData> questions;  // 문제들을 저장할 리스트
        int currentQuestionIndex;      // 현재 문제 인덱스

        // Start is called before the first frame update
        void Start()
        {
            
        }
        public void QuizStart(List<QuestionData> questionList)
        {
            if (quizManager == null)
            {
                // The manager is found once on first use and cached for later calls.
                quizManager = GameObject.FindObjectOfType<QuizManager>();
            }

            questions = questionList;
            currentQuestionIndex = 0;

            // 각 선택지에 클릭 리스너 추가
            for (int i = 0; i < answerItems.Length; i++)
            {
                int index = i;  // 클로저 문제 방지
                // Listeners are cleared first so that repeated rounds don't stack extra
                // CheckAnswer calls on each click.
                answerItems[index].onClick.RemoveAllListeners();
                // The answer is read from the button's label at click time, so it matches whatever
                // UpdateQuestionUI last wrote there.
                answerItems[index].onClick.AddListener(() => CheckAnswer(answerItems[index].GetComponentInChildren<TextMeshProUGUI>().text));  
            }

            OnStart();
        }


        /// <summary>
        /// 시작버튼 텍스트 클릭 처리
        /// </summary>
        void OnStart()
        {
            currentQuestionIndex = 0;            
            UpdateQuestionUI(questions[currentQuestionIndex]);
        }

        private void CheckAnswer(string selectedAnswer)
        {
            // 정답 확인
            if (questions[currentQuestionIndex].CheckAnswer(selectedAnswer))
            {
                ShowResult(true);  // 정답일 경우 결과 true 전달
            }
            else
            {
                ShowResult(false); // 오답일 경우 결과 false 전달
            }
        }

        public void UpdateQuestionUI(QuestionData question)
        {
            resultPanel.SetActive(false);
            questionPanel.SetActive(true);

            questionText.text = question.QUESTION;
            if(quizManager.isTest)
            {
                // In test mode the correct answer is appended to the question text.
                questionText.text += "(" + question.ANSWER + ")";
            }
            string[] shuffledAnswers = question.GetShuffledAnswers();
            for (int i = 0; i < answerItems.Length; i++)
            {
                answerItems[i].GetComponentInChildren<TextMeshProUGUI>().text = shuffledAnswers[i];
            }

            // The number is shown 1-based, so index 0 displays "1".
            questionNo.text = (currentQuestionIndex + 1).ToString();
        }

        // 결과화면을 표시하는 함수
        public void ShowResult(bool result)
        {
            questionPanel.SetActive(false);
            resultPanel.SetActive(true);

            if (result)
            {
                quizManager.AddAnswer();
            }
            else
            {
                resultText.text = "정답은 ";
                // Answers longer than three characters start on a new line; for example, a
                // five-character answer puts the enlarged answer under the prefix.
                if (questions[currentQuestionIndex].ANSWER.Length > 3)
                    resultText.text += "\n";
                resultText.text += "<size=110>" + questions[currentQuestionIndex].ANSWER + "</size>";
            }
            resultDescription.text = questions[currentQuestionIndex].EXPLANATION;

            // resultImage[0] is shown on a correct pick and resultImage[1] on a wrong one.
            resultImage[0].SetActive(result);
            resultImage[1].SetActive(!result);
        }

        // 결과 화면 숨기기
        public void HideResult()
        {
            resultPanel.SetActive(false);
        }

        public void OnNextButton()
        {
            resultPanel.SetActive(false);
            currentQuestionIndex++;
            // After the last question (index 10 in a 10-question list), control goes to the result
            // state instead.
            if (currentQuestionIndex < questions.Count)
            {
                UpdateQuestionUI(questions[currentQuestionIndex]); // 다음 문제로 UI 업데이트
            }
            else
            {
                HideResult();
                quizManager.SetState(QuizManager.GameState.Result);  // 결과 화면으로 전환
            }
        }
        public void OnRestartButton() // 다시시작
        {
            quizManager.ResetAnswer();
            // The same question list is reused, in the same order.
            OnStart();
        }
        public void OnManualButton()
        {
            quizManager.manualPanel.SetActive(true);
        }
        public void OnHintButton()
        {
            Debug.Log("힌트버튼 클릭 - " + questions[currentQuestionIndex].URL);
            if (!string.IsNullOrEmpty(questions[currentQuestionIndex].URL))
            {
                string url = questions[currentQuestionIndex].URL;
                url = url.Replace("@", "").Replace("\\", ""); // 라벨 제거
                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    url = "https://" + url;
                }
                Debug.Log("힌트버튼 클릭 - " + url);
                Application.OpenURL(url); // 유니티 API를 사용하여 URL 열기
            }
        }
    }
}
