/*
 * Drives the Quiz scene by clicks and checks three things: a ten-question round is scored from the
 * answers given, a second round or a restart scores afresh, and the hint button opens a page for
 * each question. The constructor loads a fresh scene for every test. Shown finds the question
 * whose text is on screen in the QuizManager's list, so Answer can click the button whose label
 * equals that entry's ANSWER, or one that differs.
 */
using System.Collections.Generic;
using System.Linq;
using Quiz;
using Xunit;

public class QuizTests
{
    public QuizTests()
    {
        Player.Load("Quiz");
    }

    // The question on screen, as the data holds it.
    static QuestionData Shown => Player.Find("QuizManager").GetComponent<QuizManager>().questions.Single(q => q.QUESTION == Play.Text("QuestionText"));

    static void Answer(bool right)
    {
        // First throws if no button qualifies, for instance when no label equals ANSWER and a
        // right answer is asked for.
        var answer = Enumerable.Range(1, 4).First(i => (Play.Text("Answer" + i) == Shown.ANSWER) == right);
        Play.Run("click Answer" + answer);
    }

    static void AnswerRound(int rightAnswers)
    {
        // Answers the first rightAnswers questions correctly and the rest wrongly, so
        // AnswerRound(10) gets the whole round right.
        for (int i = 0; i < 10; i++)
        {
            Answer(i < rightAnswers);
            Play.Run("click OnNextButton");
        }
    }

    [Fact]
    public void RoundIsScoredFromTheAnswersGiven()
    {
        Play.Run("click OnStartButton");
        for (int i = 0; i < 10; i++)
        {
            // Held here so the checks below compare against the question that was just answered.
            var question = Shown;
            Assert.Equal((i + 1).ToString(), Play.Text("QuestionNo"));
            // i % 3 == 0 holds for i = 0, 3, 6 and 9, so four answers are wrong and six are right,
            // which gives the 60 and the count of 6 checked after the loop.
            Answer(i % 3 != 0);
            Assert.Equal(i % 3 == 0, Play.IsActive("Wrong"));
            if (i % 3 == 0)
            {
                Assert.StartsWith("정답은", Play.Text("ResultText"));
                Assert.Contains(question.ANSWER, Play.Text("ResultText"));
            }
            Assert.Equal(question.EXPLANATION, Play.Text("ResultDescription"));
            Play.Run("click OnNextButton");
        }
        Assert.Equal("60", Play.Text("ScoreText"));
        Assert.Equal("총 6문제를\n맞혔어요!", Play.Text("CorrectCountText"));

        Play.Run("click OnCloseButton");
        Assert.True(Play.IsActive("IntroPanel"));
        Assert.NotNull(Player.Find("Background").GetComponent<UnityEngine.UI.Image>().sprite);
    }

    [Fact]
    public void SecondRoundAndRestartCountEachRightAnswerOnce()
    {
        Play.Run("click OnStartButton");
        AnswerRound(10);
        Assert.Equal("100", Play.Text("ScoreText"));
        Play.Run("click ShowManual", "click HideManual");
        Assert.True(Play.IsActive("ScoreText"));

        // One right answer in a new round, then a restart, must reset the counter to question 1
        // and must not add that answer to the next round's 100.
        Play.Run("click OnCloseButton", "click OnStartButton");
        Answer(true);
        Play.Run("click OnNextButton", "click OnRestartButton");
        Assert.Equal("1", Play.Text("QuestionNo"));
        AnswerRound(10);
        Assert.Equal("100", Play.Text("ScoreText"));
    }

    [Fact]
    public void HintOpensTheQuestionsAddressCleanedUp()
    {
        var opened = new Dictionary<int, string>();
        Play.Run("click OnStartButton");
        for (int i = 0; i < 10; i++)
        {
            int id = Shown.Id;
            // Keeps the first printed line starting with OpenURL under the question's Id, or null
            // when the hint prints none, so the checks do not depend on question order.
            opened[id] = Play.Output("click OnHintButton").Split('\n').FirstOrDefault(line => line.StartsWith("OpenURL"))?.Trim();
            Answer(true);
            Play.Run("click OnNextButton");
        }
        Assert.Equal("OpenURL https://ko.wikipedia.org/wiki/윷놀이", opened[1]);
        Assert.Equal("OpenURL https://ko.wikipedia.org/wiki/떡국", opened[2]);
        Assert.Equal("OpenURL https://ko.wikipedia.org/wiki/송편", opened[3]);
        Assert.Equal("OpenURL https://ko.wikipedia.org/wiki/제기차기", opened[8]);
        Assert.Null(opened[9]);
        Assert.Equal("OpenURL http://ko.wikipedia.org/wiki/강강술래", opened[10]);
    }
}
