/*
 * Shows a total time as zero-padded whole minutes and seconds, so 125.7 s reads 02 and 05. Its
 * home button returns GameManager to the intro screen.
 */
using TMPro;
using UnityEngine;

namespace Weeding
{
    public class ResultManager : MonoBehaviour
    {
        public TextMeshProUGUI totalTimeText;

        void Start()
        {

        }

        public void SetShow(float totalTime)
        {
            int min = Mathf.FloorToInt(totalTime / 60);
            int sec = Mathf.FloorToInt(totalTime % 60);
            totalTimeText.text = string.Format("총 {0:00}분 {1:00}초 만에\n벌초를 성공했어요!", min,sec);
        }

        public void OnHomeButton()
        {
            GameManager.instance.setState(GameManager.GameState.Intro);
        }
    }
}
