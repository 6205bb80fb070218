/*
 * Builds the quiz scene: a QuizManager given two placeholder background sprites, a background
 * image and isTest off, plus intro and manual panels wired to its handlers. The play screen holds
 * a question panel with four answer buttons, each labelled by a child text, a result panel with
 * Correct and Wrong markers, and next, hint and restart buttons. The result screen has score and
 * correct-count texts with close and manual buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Quiz;

public static partial class Scenes
{
    static void Quiz()
    {
        var canvas = Node("Canvas").transform;
        var manager = Add<QuizManager>("QuizManager", canvas);
        manager.bgSprites = new[] { new Sprite { name = "Background1" }, new Sprite { name = "Background2" } };
        manager.bgImage = Add<Image>("Background", canvas);
        manager.isTest = false;

        manager.introPanel = Panel("IntroPanel", canvas, manager.OnStartButton, manager.ShowManual);
        manager.manualPanel = Panel("ManualPanel", canvas, manager.HideManual);

        var quizPlay = manager.quizPlay = Add<QuizPlay>("QuizPlay", canvas);
        quizPlay.questionPanel = Node("QuestionPanel", quizPlay.transform);
        quizPlay.questionNo = Text("QuestionNo", quizPlay.questionPanel.transform);
        quizPlay.questionText = Text("QuestionText", quizPlay.questionPanel.transform);
        // The loop fills every slot, so changing this length changes how many button-and-label
        // pairs the question panel gets.
        quizPlay.answerItems = new UIButton[4];
        for (int i = 0; i < quizPlay.answerItems.Length; i++)
        {
            // The label shares its button's name, so that `show` pairs them.
            quizPlay.answerItems[i] = Add<UIButton>("Answer" + (i + 1), quizPlay.questionPanel.transform);
            Text("Answer" + (i + 1), quizPlay.answerItems[i].transform);
        }
        quizPlay.resultPanel = Node("ResultPanel", quizPlay.transform);
        // Index 0 is the Correct marker and index 1 the Wrong one. The result text is a child of
        // Wrong, so it shows only while Wrong is active.
        quizPlay.resultImage = new[] { Node("Correct", quizPlay.resultPanel.transform), Node("Wrong", quizPlay.resultPanel.transform) };
        quizPlay.resultText = Text("ResultText", quizPlay.resultImage[1].transform);
        quizPlay.resultDescription = Text("ResultDescription", quizPlay.resultPanel.transform);
        // Button names each button after its handler, so this one is reached with `click
        // OnNextButton`.
        Button(quizPlay.resultPanel.transform, quizPlay.OnNextButton);
        Button(quizPlay.transform, quizPlay.OnHintButton);
        Button(quizPlay.transform, quizPlay.OnRestartButton);

        var result = manager.resultPanel = Add<ResultManager>("ResultManager", canvas);
        result.scoreText = Text("ScoreText", result.transform);
        result.correctCountText = Text("CorrectCountText", result.transform);
        Button(result.transform, result.OnCloseButton);
        // ShowManual hides whichever screen is up, so the result screen has a manual button too.
        Button(result.transform, manager.ShowManual);
    }
}
