using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Quiz
{
    public class ResultManager : MonoBehaviour
    {
        public TextMeshProUGUI scoreText;
        public TextMeshProUGUI correctCountText;

        private QuizManager quizManager;

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Shows the score for one round; each correct answer is worth 10 points, e.g. 7 correct
        /// gives 70.
        /// </summary>
        public void SetShow(int correctCount)
        {
            if (quizManager == null)
            {
                // The manager is looked up once here, so OnCloseButton only works after SetShow
                // has run.
                quizManager = GameObject.FindObjectOfType<QuizManager>();  // QuizManager 찾아서 가져오기
            }
            // 점수 계산: 맞춘 문제마다 10점씩 부여
            int score = correctCount * 10;

            // UI 텍스트 업데이트
            scoreText.text = $"{score}";  // 점수 갱신
            correctCountText.text = "총 " + correctCount + "문제를\n맞혔어요!";  // 정답 개수 갱신
        }

        public void OnCloseButton()
        {
            quizManager.SetState(QuizManager.GameState.Intro);
        }
    }
}
