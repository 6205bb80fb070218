/*
 * Builds the weeding scene around a GameManager whose intro, manual, play and result objects are
 * assigned here. The play object gets a step text, thirty animated count images, a time slider and
 * text, and clear and default sprites. It also gets a field with two spawn areas, a weed parent
 * and a joystick-driven character with a collider. A weed prefab sits under an inactive root, and
 * a stage result panel carries next, restart and home buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Weeding;

public static partial class Scenes
{
    static void Weeding()
    {
        var canvas = Node("Canvas").transform;
        var manager = Add<GameManager>("GameManager", canvas);

        manager.introPanel = Panel("IntroPanel", canvas, manager.OnStartButton);
        // The manual can be opened during play too, so its button stays on the canvas.
        Button(canvas, manager.ShowManual);
        manager.manualPanel = Panel("ManualPanel", canvas, manager.HideManual);

        var gamePlay = manager.gamePlay = Add<GamePlay>("GamePlay", canvas);
        gamePlay.step = Text("Step", gamePlay.transform);
        gamePlay.countParent = Node("CountParent", gamePlay.transform);
        // Thirty count images, named Count1 to Count30, each with its own Animator.
        for (int i = 1; i <= 30; i++)
        {
            Add<Image>("Count" + i, gamePlay.countParent.transform).gameObject.AddComponent<Animator>();
        }
        gamePlay.timeSlider = Add<Slider>("TimeSlider", gamePlay.transform);
        gamePlay.timeText = Text("TimeText", gamePlay.transform);
        gamePlay.clearImage = new Sprite { name = "Clear" };
        gamePlay.defaultImage = new Sprite { name = "Default" };

        var field = Node("Field", gamePlay.transform).transform;
        gamePlay.weedParent = Node("WeedParent", field).transform;
        // Each area is 400 by 600, placed at x -300 and 300 in the field, so the two sit side by
        // side with 200 units between their centres' inner edges.
        gamePlay.spawnAreas = new List<RectTransform>
        {
            Size(Node("SpawnArea1", field, -300f).transform, 400f, 600f),
            Size(Node("SpawnArea2", field, 300f).transform, 400f, 600f),
        };
        var character = gamePlay.character = Add<GameCharacter>("Character", field, 0f, -450f);
        // The character's 100 by 100 box and the weed's 80 by 80 box are what GameCharacter's
        // OnTriggerEnter2D relies on to hear about a touched weed.
        character.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100f, 100f);
        // The character reports each cut weed back to this GamePlay.
        character.gamePlay = gamePlay;
        character.joystick = Add<UltimateJoystick>("Joystick", gamePlay.transform, -600f, -400f);
        // The joystick is the only entry in joystickButtons.
        gamePlay.joystickButtons = new[] { character.joystick.gameObject };

        var weed = Add<Weed.Weed>("Weed", Prefabs());
        weed.gameObject.AddComponent<Animator>();
        weed.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(80f, 80f);
        gamePlay.weedPrefab = weed.gameObject;

        var stepResult = gamePlay.resultPanel = Add<PlayStepResult>("PlayStepResult", gamePlay.transform);
        stepResult.stageText = Text("StageText", stepResult.transform);
        stepResult.successObject = Node("Success", stepResult.transform);
        Text("SuccessText", stepResult.successObject.transform).text = "성공!";
        // Next sits under Success and restart under Fail. PlayStepResult.SetShow turns on just one
        // of the two, so it also decides which button can be clicked. Home stays on the panel
        // itself.
        Button(stepResult.successObject.transform, gamePlay.OnNextStepButton);
        stepResult.failObject = Node("Fail", stepResult.transform);
        Text("FailText", stepResult.failObject.transform).text = "실패!";
        Button(stepResult.failObject.transform, gamePlay.OnRestartButton);
        Button(stepResult.transform, gamePlay.OnHomeButton);

        var result = manager.resultManager = Add<ResultManager>("ResultManager", canvas);
        result.totalTimeText = Text("TotalTimeText", result.transform);
        Button(result.transform, result.OnHomeButton);
    }
}
