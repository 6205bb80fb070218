/*
 * Builds the Neolttwigi scene in code: a canvas with a GameManager whose intro, manual, play and
 * game-over objects are created here and assigned to its fields, with each panel's buttons wired
 * to the manager's handlers. The play object gets a 1000 by 600 area holding two jumpers at
 * mirrored x offsets, each with its own Animator and a landing anchor in the same area. A separate
 * PlayerController2 with its own Animator sits directly on the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using Neolttwigi;

public static partial class Scenes
{
    static void Neolttwigi()
    {
        var canvas = Node("Canvas").transform;
        var manager = Add<GameManager>("GameManager", canvas);

        manager.introPanel = Panel("IntroPanel", canvas, manager.OnStartButton, manager.ShowManual);
        manager.manualPanel = Panel("ManualPanel", canvas, manager.HideManual);

        var gamePlay = manager.gamePlay = Add<GamePlay>("GamePlay", canvas);
        var area = Size(Node("Area", gamePlay.transform).transform, 1000f, 600f);
        // Player and NPC sit at x -300 and 300 in the 1000-wide area, so their anchors, which
        // share those x values, fall one under each jumper.
        gamePlay.player = Jumper("Player", area, -300f);
        gamePlay.npcPlayer = Jumper("NPC", area, 300f);
        gamePlay.jumpPowerSlider = Add<Slider>("JumpPowerSlider", gamePlay.transform);
        gamePlay.neolttwigiAnimator = Add<Animator>("Neolttwigi", gamePlay.transform);
        gamePlay.inputTimerSign = Node("InputTimerSign", gamePlay.transform);
        gamePlay.gameTimerText = Text("GameTimerText", gamePlay.transform);
        gamePlay.scoreText = Text("ScoreText", gamePlay.transform);
        gamePlay.addedScoreText = Text("AddedScoreText", gamePlay.transform);

        manager.gameOver = Add<GameOver>("GameOver", canvas);
        manager.gameOver.scoreText = Text("ResultScoreText", manager.gameOver.transform);
        manager.gameOver.successCountText = Text("SuccessCountText", manager.gameOver.transform);
        Button(manager.gameOver.transform, manager.OnReStartButton);

        var jumpTester = Add<PlayerController2>("PlayerController2", canvas);
        jumpTester.animator = jumpTester.gameObject.AddComponent<Animator>();
    }

    // A character on one end of the seesaw, landing on its anchor in the area.
    static PlayerController Jumper(string name, RectTransform area, float x)
    {
        var jumper = Add<PlayerController>(name, area, x);
        jumper.gameObject.AddComponent<Animator>();
        // The cast needs the node's transform to be a RectTransform. The anchor keeps the jumper's
        // x but sits at y -200 in the area, not under the jumper itself.
        jumper.landedAnchor = (RectTransform)Node(name + "Anchor", area, x, -200f).transform;
        jumper.area = area;
        return jumper;
    }
}
