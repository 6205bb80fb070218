using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Weed;

namespace Weeding
{
    /// <summary>
    /// Runs the three weed-cutting stages: each stage has 180 seconds to cut currentStage * 10
    /// weeds, and a success adds the time used to totalSuccessTime.
    /// </summary>
    public class GamePlay : MonoBehaviour
    {
        public float spawnInterval = 1f;
        public TextMeshProUGUI step;
        public GameObject countParent;
        public Slider timeSlider;
        public TextMeshProUGUI timeText;
        public GameCharacter character;
        public GameObject weedPrefab;
        public Transform weedParent;
        /// <summary>
        /// Starts at 1 and is compared against MAX_STAGE; SetupStage uses it to size the target
        /// count and the spawn interval range.
        /// </summary>
        private int currentStage = 1; //현재 단계
        private Image[] countImages;
        private int currentCount;
        private int activateCount;
        private float timer;
        private float spawnTimer;
        const int MAX_STAGE = 3;
        public PlayStepResult resultPanel;
        private float totalSuccessTime; //각 스테이지별로 걸린 시간을 합산하여 총 성공시간을 계산한다. 
        public Sprite clearImage;
        public Sprite defaultImage;
        public GameObject[] joystickButtons;
        Vector2 initialCountPosition;
        public List<RectTransform> spawnAreas;
        void Start()
        {
            // On desktop players the on-screen joystick buttons are hidden because keyboard input
            // is used there.
            if(Application.platform == RuntimePlatform.WindowsPlayer 
                || Application.platform == RuntimePlatform.OSXPlayer
                || Application.platform == RuntimePlatform.LinuxPlayer)
            {
                foreach(GameObject g in joystickButtons)
                {
                    g.SetActive(false);
                }
            }
        }

        public void StartGame()
        {
            //countImages 이 null 이라면
            if(countImages == null || countImages.Length == 0)
            {
                // Cached once, including inactive children, so that images hidden by an earlier
                // stage are still found later.
                countImages = countParent.transform.GetComponentsInChildren<Image>(true);
                // The starting position is captured only on the first call, so every restart
                // returns the counter panel to its original place.
                initialCountPosition = countParent.GetComponent<RectTransform>().anchoredPosition;

            }

            countParent.GetComponent<RectTransform>().anchoredPosition = initialCountPosition;

            //캐릭터 위치를 초기화
            character.ResetPosition();

            //게임결과 Panel을 비활성화
            resultPanel.gameObject.SetActive(false);

            // 게임 시작 Stage를 1 로 설정
            currentStage = 1;
            totalSuccessTime = 0;
            // 게임 시작 스테이지 세팅하기
            SetupStage();
        }

        private void ClearWeeds()
        {
            foreach(Transform weed in weedParent)
            {
                Destroy(weed.gameObject);
            }
        }
        private void SetupStage()
        {
            // Weeds from the previous stage are destroyed before the new stage starts spawning.
            ClearWeeds();
            //스테이지가 시작하면 Count 초기화
            currentCount = 0;
            timeSlider.value = 1;
            // 180 seconds per stage; Update and OnStepSucceeded assume this same figure when they
            // use 180f.
            timer = 180;
            SetTimeText();
            //currentStage에 10을 곱한수로 activateCount의 활성화 할 이미지수를 정한다.
            activateCount = currentStage    *   10;

            // countParent needs at least MAX_STAGE * 10 = 30 child images, or stage 3 indexes past
            // the array.
            for (int i = 0; i < activateCount; i++)
            {
                countImages[i].gameObject.SetActive(true);
                countImages[i].sprite = defaultImage;
            }
            
            for (int i = activateCount; i < countImages.Length; i++)
            {
                countImages[i].gameObject.SetActive(false);
            }

            step.text = $"{currentStage}단계";

            //캐릭터를 움직일수 있도록하자.
            character.SetMoveable(true);

            //잡초 생성 간격을 다시 설정해주자.
            spawnTimer = spawnInterval;

            //잡초 생성 코루틴 시작
            StopAllCoroutines();
            StartCoroutine(SpawnWeedRoutine());
        }
        void SetTimeText()
        {
            //분
            int minute = Mathf.FloorToInt(timer / 60);
            //초
            int seconds = Mathf.FloorToInt(timer % 60);   
            // Example: 125.7 seconds left shows as "02 : 05".
            timeText.text = $"{minute:00} : {seconds:00}";
        }
        private void Update()
        {
            //만약 매뉴얼 페이지가 보여지고 있다면
            if (GameManager.instance.manualPanel.gameObject.activeSelf)
            {
                //아무것도 하지 않는다.
                return;
            }

            //만약 결과가 보여지고 있다면
            if(resultPanel.gameObject.activeSelf)
            {
                //아무것도 하지 않는다.
                return;
            }

            //타이머는 매프레임 마다 시간을 줄인다.
            timer -= Time.deltaTime;
            // OnStepFailed shows the result panel, which makes the next Update return early, so
            // failure is reported only once.
            if(timer <= 0)
            {
                timer = 0;
                //실패시 함수 호출
                OnStepFailed();
            }
            //시간 슬라이더에 남은 시간의 비율을 표시
            timeSlider.value = timer / 180f;
            SetTimeText();

            // The Return key ends the stage as a success straight away.
            if(Input.GetKeyDown(KeyCode.Return))
            {
                OnStepSucceeded();
            }
        }

        public void OnCuttingWeed(GameObject weed)
        {
            //만약 weed 이 weedParent 의 자식이라면
            if(weed.transform.parent == weedParent)
            {

                //weed 의 Weed 컴포넌트에 OnCut() 함수호출
                weed.GetComponent<Weed.Weed>().OnCut();

                // Cuts beyond the target are not counted, which also keeps currentCount inside
                // countImages.
                if(currentCount < activateCount)
                {
                    countImages[currentCount].GetComponent<Animator>().SetTrigger("Clear");
                    countImages[currentCount].sprite = clearImage;

                    //잡초를 벤 개수를 증가시킨다.
                    currentCount++;

                    //잡초를 벤 갯수가 활성화 된 카운트 수 이상이라면
                    if(currentCount >= activateCount)
                    {
                        //성공시 함수 호출
                        Invoke(nameof(OnStepSucceeded), 1f);
                    }
                }
            }
        }

        private IEnumerator SpawnWeedRoutine()
        {
            // The first weed uses the inspector interval; after that the interval is picked from
            // the current stage's range.
            yield return new WaitForSeconds(spawnInterval);

            //남은 시간이 0보다 크다면
            while (timer > 0)
            {
                //잡초 구역중 하나를 선택
                RectTransform spawnArea = spawnAreas[UnityEngine.Random.Range(0, spawnAreas.Count)];

                //잡초가 게임 오브젝트에 겹치지 않는 위치를 찾아서 잡초를 생성
                Vector3 localSpawnPosition = Vector3.zero;
                bool validPosition = false;

                //구역안에서 잡초가 위치할수 있는 영역을 찾아 잡초를 생성하기
                for(int i = 0 ;  !validPosition && i < 100; i++)
                {
                    localSpawnPosition = new Vector3(
                        UnityEngine.Random.Range(-spawnArea.rect.width / 2, spawnArea.rect.width / 2),
                        UnityEngine.Random.Range(-spawnArea.rect.height / 2, spawnArea.rect.height / 2),
                        0
                    );

                    // Converting from spawn-area space to weedParent space lets the point be
                    // compared with weed localPositions.
                    Vector3 worldposition = spawnArea.TransformPoint(localSpawnPosition);
                    Vector3 checkPosition = weedParent.InverseTransformPoint(worldposition);

                    validPosition = true;
                    foreach (Transform weed in weedParent)
                    {
                        if(Vector3.Distance(weed.localPosition, checkPosition) < 150)
                        {
                            validPosition = false;
                            break;
                        }
                    }
                }

                if(!validPosition)
                {
                    Debug.LogWarning("잡초를 놓을 수 있는 위치를 찾지 못했습니다.");
                }

                if(validPosition)
                {
                    //valid position 을 찾았다면 장후 위치를 생성한다
                    GameObject w = Instantiate(weedPrefab, weedParent);
                    w.transform.position = spawnArea.TransformPoint(localSpawnPosition);
                    w.GetComponent<Weed.Weed>().StartLifeCycle();
                }

                if(currentStage == 1)
                {
                    //잡초 발생주기를 설정한다
                    spawnInterval = UnityEngine.Random.Range(3f, 5f);
                }
                else if(currentStage == 2) {
                    //잡초 발생주기를 설정한다
                    spawnInterval = UnityEngine.Random.Range(2f, 4f);
                }
                else if(currentStage == 3)
                {
                    //잡초 발생주기를 설정한다
                    spawnInterval = UnityEngine.Random.Range(1f, 3f);

                }
                yield return new WaitForSeconds(spawnInterval);
            }
        }
        void OnStepSucceeded()
        {
            //독립 움직임을 제한한다
            character.SetMoveable(false);
            //잡초 생성 코루틴을 멈춘다.
            StopAllCoroutines();
            // Adds the time used in this stage. Example: 130 s remaining adds 50 s.
            totalSuccessTime += (180f - timer);
            resultPanel.SetShow(currentStage, true);
        }
        void OnStepFailed()
        {
            //독립 움직임을 제한한다
            character.SetMoveable(false);
            //잡초 생성 코루틴을 멈춘다.
            StopAllCoroutines();
            CancelInvoke(nameof(OnStepSucceeded));
            //실패 결과를 보여준다
            resultPanel.SetShow(currentStage, false);
        }

        private void StartNextStage()
        {

            //다음 단계로 이동한다.
            currentStage++;
            //이동한 단계가 MAX_STAGE 보다 작거나 같다면
            if (currentStage <= MAX_STAGE)
            {
                //새로운 스테이지를 설정한다.
                SetupStage();
            }
            else
            {
                //결과 화면으로 설정한다.
                GameManager.instance.setState(GameManager.GameState.Result);
            }
        }

        public void OnNextStepButton()
        {
            resultPanel.gameObject.SetActive(false);
            StartNextStage();
        }

        public void OnHomeButton()
        {
            // The same Intro state is also set from ResultManager.
            GameManager.instance.setState(GameManager.GameState.Intro);
        }
        public void OnRestartButton()
        {
            StartGame();
        }

        public float GetTotalSuccessTime()
        {
            return totalSuccessTime;
        }
    }
}
