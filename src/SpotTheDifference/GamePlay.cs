using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Data;
using TMPro;
using Random = UnityEngine.Random;

namespace SpotTheDifference
{
    public class GamePlay : MonoBehaviour
    {
        [Serializable]
        public class StageInstance
        {
            public List<PictureBox> prefabList;
        }
        public List<StageInstance> stageInstanceList = new List<StageInstance>();
        public Transform pictureContainer;
        public Transform energyIcons;
        public Slider gameTimerSlider;
        public TextMeshProUGUI gameTimerText;
        public TextMeshProUGUI currentScoreText;

        private float remainingTime;
        private int energyCount;
        private int currentScore;

        public enum PlayState
        {
            Playing,
            MissionClear, // 성공
            MissionFail // 실패
        }

        private PictureBox currentPicture;
        private PlayState gameState;

        private int selectedStageIndex = -1;
        private int lastPrefabIndex = -1;

        float totalGameTime = -1;
        private List<StageInstance> shuffledStageInstanceList;
        private int currentStageIndex = 0;

        private void Awake()
        {
            ShufflePrefabsStage();
        }

        void ShufflePrefabsStage()
        {
            shuffledStageInstanceList = stageInstanceList.OrderBy(x => Guid.NewGuid()).ToList();
        }

        internal bool IsMissionCleared()
        {
            return gameState == PlayState.MissionClear;
        }
        internal void StartGame()
        {
            gameState = PlayState.Playing;

            energyCount = energyIcons.childCount;
            UpdateEnergyIcons(energyCount);

            currentScore = 0;

            totalGameTime = GameManager.instance.stage_duration;
            if (totalGameTime <= 0)
            {
                totalGameTime = 120.0f;
            }

            remainingTime = totalGameTime;

            StartCoroutine(GameTimer());
            LoadStagePrefab();
        }


        void LoadStagePrefab()
        {
            if (currentPicture != null)
            {
                Destroy(currentPicture.gameObject);
            }

            selectedStageIndex = currentStageIndex;
            currentStageIndex = (currentStageIndex + 1) % shuffledStageInstanceList.Count;

            int prefabIndex = (lastPrefabIndex + 1) % shuffledStageInstanceList[selectedStageIndex].prefabList.Count;
            lastPrefabIndex = prefabIndex;

            Debug.Log(string.Format("LoadStagePrefab {0}  {1}", currentStageIndex, lastPrefabIndex));

            currentPicture = Instantiate(shuffledStageInstanceList[selectedStageIndex].prefabList[prefabIndex], pictureContainer).GetComponent<PictureBox>();
            currentPicture.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            currentPicture.actionSuccess = OnClickSuccess;
            currentPicture.actionWrong = OnClickWrong;

            pictureContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
            Debug.Log(string.Format("선택된 Stage{0} currentStageIndex{1}", selectedStageIndex, currentStageIndex));
        }

        void UpdateScoreText(int score)
        {
            currentScoreText.text = string.Format("{0}/{1}", score, currentPicture.sampleButtonList.Count);
            // 흔들어 주세요
            currentScoreText.transform.parent.GetComponent<Animator>().SetTrigger("Shake");
#if UNITY_EDITOR
            Debug.Log("UpdateScoreText() currentScore: " + score);
#endif
        }

        private void UpdateEnergyIcons(int energyCount)
        {
            energyIcons.GetComponent<Animator>().SetTrigger("EnergyUpdate");
            for (int i = 0; i < energyIcons.childCount; i++)
            {
                energyIcons.GetChild(i).Find("Active").gameObject.SetActive(i < energyCount);
            }
        }

        void OnClickWrong()
        {
            energyCount--;
            UpdateEnergyIcons(energyCount);

            if (energyCount <= 0)
            {
                gameState = PlayState.MissionFail;
                StopAllCoroutines();
                StartCoroutine(DelayedGameOver());
            }
        }

        /// <summary>
        /// 정답 찾기
        /// </summary>
        void OnClickSuccess(int remainSpotCount)
        {
            currentScore = currentPicture.sampleButtonList.Count - remainSpotCount;
            UpdateScoreText(currentScore);
            Debug.Log(string.Format("OnClickSuccess {0}/{1} {2}", currentScore, currentPicture.sampleButtonList.Count, remainSpotCount));
            // 게임 성공!!!
            if (remainSpotCount <= 0)
            {
                gameState = PlayState.MissionClear;
                StopAllCoroutines();
                StartCoroutine(DelayedGameOver());
            }
        }

        IEnumerator DelayedGameOver()
        {
            pictureContainer.GetComponent<CanvasGroup>().blocksRaycasts = false;
            yield return new WaitForSeconds(1.0f);
            GameManager.instance.OnClickGameOver();
        }


        IEnumerator GameTimer()
        {
            while (remainingTime > 0)
            {
                remainingTime -= Time.deltaTime;
                gameTimerSlider.value = remainingTime / totalGameTime;
                int minutes = (int)Math.Ceiling(remainingTime) / 60;
                int seconds = (int)Math.Ceiling(remainingTime) % 60;
                gameTimerText.text = string.Format("남은시간 {0:00} : {1:00}", minutes, seconds);

                yield return null;
            }

            gameState = PlayState.MissionFail;
            StartCoroutine(DelayedGameOver());
        }
    }
}
