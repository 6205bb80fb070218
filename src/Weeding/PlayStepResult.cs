using TMPro;
using UnityEngine;

namespace Weeding
{
    /// <summary>
    /// The panel shown at the end of a stage: the stage, and its success or its failure. Its
    /// buttons call GamePlay's OnNextStepButton, OnRestartButton and OnHomeButton.
    /// </summary>
    public class PlayStepResult : MonoBehaviour
    {
        public TextMeshProUGUI stageText;
        public GameObject successObject;
        public GameObject failObject;

        public void SetShow(int stage, bool success)
        {
            gameObject.SetActive(true);
            stageText.text = $"{stage}단계";
            successObject.SetActive(success);
            failObject.SetActive(!success);
        }
    }
}
