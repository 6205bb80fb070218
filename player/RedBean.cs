/*
 * Builds the red bean porridge scene: a RedBeanGameManager with an audio source and a button clip,
 * and an intro panel whose only button starts play. GamePlay gets two steps and an alert panel
 * that starts hidden. The result panel has a text, an image and a restart button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RedBean;
using RedBeanGame;

public static partial class Scenes
{
    static void RedBean()
    {
        var canvas = Node("Canvas").transform;
        var manager = Add<RedBeanGameManager>("RedBeanGameManager", canvas);
        manager.audioSource = manager.gameObject.AddComponent<AudioSource>();
        manager.buttonClip = new AudioClip { name = "button" };

        manager.introPanel = Panel("IntroPanel", canvas, manager.OnStartButton);

        var gamePlay = manager.gamePlay = Add<GamePlay>("GamePlay", canvas);
        var step3 = gamePlay.gameStep_3 = Add<GameStep_3>("GameStep_3", gamePlay.transform);
        step3.selectedSaealsimParent = Node("Saealsims", step3.transform).transform;
        step3.redBeanSoupBowl = Node("Bowl", step3.transform).transform;
        step3.saealsimResources = new List<GameStep_3.SaealsimResource>();
        // For each of the three shapes, the loop adds a button in the choice row with an image and
        // a Mask/Selected child, a Portion image in the bowl, and a resource entry. Buttons,
        // portions and resources therefore share one index, in this order.
        foreach (var shape in new[] { "동그라미 새알심", "하트 새알심", "별 새알심" })
        {
            var texture = new Texture { name = shape };
            var saealsim = Add<Button>(shape, step3.selectedSaealsimParent);
            Add<RawImage>("Image", saealsim.transform).texture = texture;
            Node("Selected", Node("Mask", saealsim.transform).transform);
            Add<RawImage>("Image", Node("Portion", step3.redBeanSoupBowl).transform);
            // The entry's name is the shape string and its image the same texture the button
            // shows. The manager's result screen reads both at the index GetSaealsimIndex returns.
            step3.saealsimResources.Add(new GameStep_3.SaealsimResource { name = shape, image = texture });
        }
        Button(step3.transform, step3.OnClickNextStep);

        var step4 = gamePlay.gameStep_4 = Add<GameStep_4>("GameStep_4", gamePlay.transform);
        step4.shakeCountText = Text("ShakeCountText", step4.transform);
        step4.cookingPotAnimator = Add<Animator>("CookingPot", step4.transform);
        step4.shakeScoreBoard = Node("ShakeScoreBoard", step4.transform).transform;
        // The shake counter text carries its own Animator; the target text beside it has none.
        Text("Text_ShakeCount", step4.shakeScoreBoard).gameObject.AddComponent<Animator>();
        Text("Text_TargetCount", step4.shakeScoreBoard);
        Button(step4.transform, step4.OnClickShake);

        // Starts inactive. GamePlay.StartGame hides it again and ShowAlert opens it.
        gamePlay.alertPanel = Node("AlertPanel", gamePlay.transform, active: false);
        gamePlay.alertText = Text("AlertText", gamePlay.alertPanel.transform);

        manager.resultPanel = Node("ResultPanel", canvas);
        manager.resultText = Text("ResultText", manager.resultPanel.transform);
        manager.resultImage = Add<RawImage>("ResultImage", manager.resultPanel.transform);
        Button(manager.resultPanel.transform, manager.OnReStartButton);
    }
}
