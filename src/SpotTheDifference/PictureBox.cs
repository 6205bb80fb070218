/*
 * Makes one spot-the-difference picture playable. Start turns each Button under Picture_Sub into
 * an invisible hit area, clones it at the same position into Picture_Main, and counts the spots.
 * Clicking either copy marks both pictures with a success brush, hides both copies and reports the
 * remaining count through actionSuccess. A click that lands on the box outside the buttons calls
 * actionWrong and leaves a fading wrong brush. GamePlay sets both actions right after it
 * instantiates the box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SpotTheDifference
{
    public class PictureBox : MonoBehaviour, IPointerClickHandler
    {
        Transform successEffectBrush;
        Transform wrongEffectBrush;
        Transform originPictureContainer;
        Transform wrongPictureContainer;

        internal Action<int> actionSuccess;
        internal Action actionWrong;

        public List<Button> sampleButtonList = new List<Button>();

        private int remainSpotCount;

        private void Awake()
        {
            originPictureContainer = transform.Find("Picture_Main");
            wrongPictureContainer = transform.Find("Picture_Sub");

            // The brush templates are looked up in the parent, so the box must already be under
            // the container that holds dummyIconSuccess and dummyIconWrong when Awake runs.
            successEffectBrush = transform.parent.Find("dummyIconSuccess");
            wrongEffectBrush = transform.parent.Find("dummyIconWrong");
            
            if (transform.Find("dummy") != null)
                transform.Find("dummy").gameObject.SetActive(false);
        }

        void Start()
        {
            sampleButtonList = wrongPictureContainer.GetComponentsInChildren<Button>(true).ToList();

            for (int i = 0; i < sampleButtonList.Count; i++)
            {
                Button originButton = sampleButtonList[i];
                // A ColorBlock with colorMultiplier 0 makes the button's state tint transparent,
                // so the difference areas stay unseen.
                originButton.colors = new ColorBlock() { colorMultiplier = 0 };
                // Both copies share the name Checker_i, so OnClickSuccess can find and hide the
                // pair by name whichever one was clicked.
                originButton.name = string.Format("Checker_{0}", i);
                originButton.onClick.AddListener(() => OnClickSuccess(originButton));

                Button copyButton = Instantiate(originButton, originPictureContainer);
                copyButton.GetComponent<RectTransform>().anchoredPosition = originButton.GetComponent<RectTransform>().anchoredPosition;
                copyButton.gameObject.SetActive(true);
                copyButton.name = string.Format("Checker_{0}", i);
                copyButton.onClick.AddListener(() => OnClickSuccess(copyButton));
            }

            // For example, five buttons under Picture_Sub give five spots, and the fifth hit
            // reports 0, which GamePlay treats as cleared.
            remainSpotCount = sampleButtonList.Count;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // 버튼 클릭이 아닌 빈 곳(배경)만 클릭했을 때 실패 이펙트 표시
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out Vector2 localPoint))
            {
                actionWrong?.Invoke();

                var brush = Instantiate(wrongEffectBrush, transform).GetComponent<RectTransform>();
                brush.anchoredPosition = localPoint;
                brush.gameObject.AddComponent<SelfDestroy>();
                brush.gameObject.SetActive(true);
            }
        }


        void OnClickSuccess(Button button)
        {
            // 다른 부분이 선택되었습니다.
            remainSpotCount--;
            actionSuccess?.Invoke(remainSpotCount);

            // 버튼은 사이즈가 일정하지 않아서 pointerPosition으로 위치를 알 수 없음
            Vector2 localPoint = button.GetComponent<RectTransform>().anchoredPosition;

            // 오른쪽 그림에 색칠하기
            RectTransform brush = Instantiate(successEffectBrush, originPictureContainer).GetComponent<RectTransform>();
            brush.anchoredPosition = localPoint;
            brush.gameObject.SetActive(true);

            // 왼쪽그림에 색칠하기
            RectTransform brush2 = Instantiate(successEffectBrush, wrongPictureContainer).GetComponent<RectTransform>();
            brush2.anchoredPosition = localPoint;
            brush2.gameObject.SetActive(true);

            // Hiding both copies means each spot can be hit only once.
            originPictureContainer.Find(button.name).gameObject.SetActive(false);
            wrongPictureContainer.Find(button.name).gameObject.SetActive(false);
        }
    }
}
