/*
 * Counts stir clicks on the pot. Initialize reads the target count from RedBeanGameManager and
 * falls back to 30 when it is zero or negative. Each click raises the count, refreshes the
 * counters and animation, and tries to finish, and the game ends through RedBeanGameManager once
 * the count reaches the target.
 */
using CsvHelper;
using CsvHelper.Configuration;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using RedBean;

namespace RedBeanGame
{
    public class GameStep_4 : MonoBehaviour
    {
        int shakeCount;
        int maxShakeCount;

        public TextMeshProUGUI shakeCountText;
        public Animator cookingPotAnimator;

        public Transform shakeScoreBoard;
        public void OnClickNextStep()
        {
            // This runs after every click, so the game ends on the click that reaches
            // maxShakeCount.
            if (shakeCount < maxShakeCount)
            {
                Debug.Log("팥죽 흔들기 횟수가 부족합니다.");
                return;
            }
            RedBeanGameManager.instance.OnClickGameOver();
        }


        public void Initialize()
        {
            Debug.Log("GameStep_4 초기화 팥죽 끓이기");
            maxShakeCount = RedBeanGameManager.instance.cook_shake_count;
            if(maxShakeCount <= 0)
            {
                maxShakeCount = 30;
            }
            Debug.Log("maxShakeCount : " + maxShakeCount);
            shakeCountText.text = "팥죽을 " + maxShakeCount + "번 저으면\n다음으로 넘어가요.";
            shakeCount = 0;
            UpdateShakeCountDisplay(shakeCount);
        }


        public void OnClickShake()
        {
            shakeCount++;
            Debug.Log("팥죽 흔들기 " + shakeCount);
            UpdateShakeCountDisplay(shakeCount);
            cookingPotAnimator.SetTrigger("shake");
            OnClickNextStep();
        }

        void UpdateShakeCountDisplay(int shakeCount)
        {
            shakeScoreBoard.Find("Text_ShakeCount").GetComponent<Animator>().SetTrigger("Shake");
            shakeScoreBoard.Find("Text_ShakeCount").GetComponent<TextMeshProUGUI>().text = shakeCount.ToString("D2");
            // D2 pads to two digits; for example, 7 stirs of 30 shows "07" and "23회" remaining.
            shakeScoreBoard.Find("Text_TargetCount").GetComponent<TextMeshProUGUI>().text = (maxShakeCount - shakeCount).ToString("D2") + "회";
        }
    }
}
