/*
 * Builds the spot-the-difference scene: a GameManager with intro, manual, play and game-over
 * screens. GamePlay gets two stages of picture pairs kept under an inactive prefab root: two
 * pictures in the first stage and one in the second, each with three spot buttons on its sub
 * picture. The play screen also has a CanvasGroup picture container with hidden success and wrong
 * icons, three energy icons with Active children, a timer slider and text, and a score text under
 * an animated board. Game over has success and fail effects and a restart button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SpotTheDifference;

public static partial class Scenes
{
    static void SpotTheDifference()
    {
        var canvas = Node("Canvas").transform;
        var manager = Add<GameManager>("GameManager", canvas);

        manager.introPanel = Panel("IntroPanel", canvas, manager.OnStartButton, manager.ShowManual);
        manager.manualPanel = Panel("ManualPanel", canvas, manager.HideManual);

        var gamePlay = manager.gamePlay = Add<GamePlay>("GamePlay", canvas);
        var prefabs = Prefabs();
        gamePlay.stageInstanceList = new List<GamePlay.StageInstance>
        {
            new GamePlay.StageInstance { prefabList = new List<PictureBox> { PictureBox(prefabs, -100f, 50f), PictureBox(prefabs, 0f, -150f) } },
            new GamePlay.StageInstance { prefabList = new List<PictureBox> { PictureBox(prefabs, 120f, 100f) } },
        };
        var pictureContainer = gamePlay.pictureContainer = Add<CanvasGroup>("PictureContainer", gamePlay.transform).transform;
        Node("dummyIconSuccess", pictureContainer, active: false);
        // Only the wrong icon carries a CanvasGroup.
        Node("dummyIconWrong", pictureContainer, active: false).AddComponent<CanvasGroup>();
        gamePlay.energyIcons = Add<Animator>("EnergyIcons", gamePlay.transform).transform;
        for (int i = 1; i <= 3; i++)
        {
            Node("Active", Node("Energy" + i, gamePlay.energyIcons).transform);
        }
        gamePlay.gameTimerSlider = Add<Slider>("GameTimerSlider", gamePlay.transform);
        gamePlay.gameTimerText = Text("GameTimerText", gamePlay.transform);
        gamePlay.currentScoreText = Text("CurrentScoreText", Add<Animator>("ScoreBoard", gamePlay.transform).transform);

        manager.gameOver = Add<GameOver>("GameOver", canvas);
        manager.gameOver.successEffectObject = Node("SuccessEffect", manager.gameOver.transform);
        Text("SuccessText", manager.gameOver.successEffectObject.transform).text = "성공!";
        manager.gameOver.failEffectObject = Node("FailEffect", manager.gameOver.transform);
        Text("FailText", manager.gameOver.failEffectObject.transform).text = "실패!";
        Button(manager.gameOver.transform, manager.OnReStartButton);
    }

    // A picture pair: three differences on the sub picture, placed from the first one's position.
    static PictureBox PictureBox(Transform prefabs, float x, float y)
    {
        var pictureBox = Add<PictureBox>("PictureBox", prefabs);
        Size(pictureBox, 1200f, 600f);
        // Main picture on the left at -300 and sub picture on the right at 300 inside the 1200 by
        // 600 box. Only the sub picture holds spots.
        Node("Picture_Main", pictureBox.transform, -300f);
        var sub = Node("Picture_Sub", pictureBox.transform, 300f).transform;
        for (int i = 0; i < 3; i++)
        {
            // Each spot sits 80 right of and 60 below the previous one. Starting from (-100, 50),
            // the spots are at (-100, 50), (-20, -10) and (60, -70), each 60 by 60.
            Size(Add<Button>("Spot", sub, x + 80f * i, y - 60f * i), 60f, 60f);
        }
        return pictureBox;
    }
}
