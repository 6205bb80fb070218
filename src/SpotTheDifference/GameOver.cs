/*
 * Shows the end-of-game effect: both effect objects are hidden, then the success one is shown if
 * GamePlay's last game was cleared and the fail one otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace SpotTheDifference
{
    public class GameOver : MonoBehaviour
    {
        public GameObject successEffectObject;
        public GameObject failEffectObject;

        internal void ShowResult()
        {
            successEffectObject.gameObject.SetActive(false);
            failEffectObject.gameObject.SetActive(false);

            if (GameManager.instance.gamePlay.IsMissionCleared())
            {
                successEffectObject.gameObject.SetActive(true);
            }
            else
            {
                failEffectObject.gameObject.SetActive(true);
            }
        }
    }
}
