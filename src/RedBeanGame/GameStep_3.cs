/*
 * Lets the player pick one saealsim option from the children of selectedSaealsimParent. Initialize
 * names each child by its position, clears the highlights and hides the bowl contents. A click
 * highlights the picked child and copies its texture onto every object in the bowl. The next-step
 * button moves play to Step_4 only once something is picked, and GetSaealsimIndex turns the picked
 * child's name back into its position.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RedBean;

namespace RedBeanGame
{
    public class GameStep_3 : MonoBehaviour
    {
        [System.Serializable]
        public class SaealsimResource
        {
            public string name;
            public Texture image;
        }

        public List<SaealsimResource> saealsimResources;
        public Transform selectedSaealsimParent;
        public Transform redBeanSoupBowl;

        /// <summary>
        /// Holds the picked child's name, which Initialize sets to its index; an empty string means
        /// nothing is picked.
        /// </summary>
        string selectedSaealsimName;

        public void OnClickNextStep()
        {
            RedBeanGameManager.instance.PlaySound(RedBeanGameManager.SoundType.Button);
            if(selectedSaealsimName == "")
            {
                GamePlay.instance.ShowAlert("새알심 모양을 선택해주세요.");
                return;
            }

            GamePlay.instance.SetState(PlayState.Step_4);
        }


        public void Initialize() 
        {
            Debug.Log("GameStep_3 초기화 팥죽 새알심 넣기");
            selectedSaealsimName = "";

            int count = 0;
            foreach (Transform child in selectedSaealsimParent)
            {
                // Renaming the children 0, 1, 2 and so on lets GetSaealsimIndex recover the
                // position with int.Parse.
                child.name = count.ToString();
                child.Find("Mask/Selected").gameObject.SetActive(false);
                child.GetComponent<Button>().onClick.RemoveAllListeners();
                child.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickSaealsim(child);
                });
                count++;
            }

            foreach(Transform child in redBeanSoupBowl)
            {
                child.gameObject.SetActive(false);
            }
        }

        public void OnClickSaealsim(Transform saealsim)
        {
            foreach (Transform child in selectedSaealsimParent)
            {
                // The highlight is updated before the duplicate check, so a repeat click still
                // leaves only that child highlighted.
                child.Find("Mask/Selected").gameObject.SetActive(child == saealsim);
            }

            if(selectedSaealsimName == saealsim.name)
            {
                Debug.Log("이미 선택된 새알심입니다.");
                return;
            }

            selectedSaealsimName = saealsim.name;

            foreach(Transform child in redBeanSoupBowl)
            {
                child.gameObject.SetActive(true);
                child.GetComponentInChildren<RawImage>().texture = saealsim.GetComponentInChildren<RawImage>().texture;
            }
        }

        public int GetSaealsimIndex()
        {
            return int.Parse(selectedSaealsimName);
        }
    }
}
