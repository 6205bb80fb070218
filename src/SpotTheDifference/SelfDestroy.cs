/*
 * Removes a temporary effect: one second after it starts, it fades the object's CanvasGroup alpha
 * to zero over fadeDuration and then destroys it, so the object needs a CanvasGroup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SpotTheDifference
{
    public class SelfDestroy : MonoBehaviour
    {
        public float fadeDuration = 0.5f;

        private CanvasGroup canvasGroup;

        private void Start()
        {
            // CanvasGroup 컴포넌트 찾기
            canvasGroup = GetComponent<CanvasGroup>();

            // 코루틴으로 사라지는 애니메이션 & 파괴 처리
            StartCoroutine(FadeOutAndDestroy());
        }

        private IEnumerator FadeOutAndDestroy()
        {
            float startAlpha = canvasGroup.alpha;
            float elapsed = 0f;

            yield return new WaitForSeconds(1f); // 1초 대기

            while (elapsed < fadeDuration)
            {
                elapsed += Time.deltaTime;
                // For example, with fadeDuration 0.5 and a starting alpha of 1, alpha is 0.5 after
                // 0.25 seconds of fading.
                canvasGroup.alpha = Mathf.Lerp(startAlpha, 0, elapsed / fadeDuration);
                yield return null;
            }

            Destroy(gameObject);
        }
    }
}
