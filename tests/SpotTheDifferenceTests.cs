/*
 * Plays one SpotTheDifference stage. Clicking the three checkers scores them and marks both
 * pictures. Each miss on the picture box costs one of three lives, and the stage fails after three
 * misses or when its time runs out. Marks counts a picture's active children with a given name,
 * and Lives counts the energy icons whose Active child is shown.
 */
using System.Linq;
using Xunit;

public class SpotTheDifferenceTests
{
    public SpotTheDifferenceTests()
    {
        Player.Load("SpotTheDifference");
        Play.Run("click OnStartButton");
    }

    static int Marks(string picture, string mark)
    {
        return Player.Find(picture).transform.Cast<UnityEngine.Transform>().Count(child => child.name == mark && child.gameObject.activeSelf);
    }

    static int Lives => Enumerable.Range(1, 3).Count(i => Play.IsActive("Energy" + i) && Player.Find("Energy" + i).transform.Find("Active").gameObject.activeSelf);

    [Fact]
    public void FindingEveryDifferenceClearsTheStage()
    {
        for (int i = 0; i < 3; i++)
        {
            Play.Run("click Checker_" + i);
            Assert.Equal($"{i + 1}/3", Play.Text("CurrentScoreText"));
            Assert.False(Play.IsActive("Checker_" + i));
        }
        Assert.Equal((3, 3), (Marks("Picture_Main", "dummyIconSuccess"), Marks("Picture_Sub", "dummyIconSuccess")));
        Assert.False(Play.IsActive("SuccessEffect"));

        // The success effect shows only once a second has passed after the last find.
        Play.Run("wait 1");
        Assert.True(Play.IsActive("SuccessEffect"));
        Assert.False(Play.IsActive("FailEffect"));
    }

    [Fact]
    public void MissingThreeTimesOrRunningOutOfTimeFails()
    {
        // A click at 10 20 misses: it takes a life and shows one wrong mark, which has gone after
        // 1.6 s.
        Play.Run("click PictureBox 10 20");
        Assert.Equal(2, Lives);
        Assert.Equal(1, Marks("PictureBox", "dummyIconWrong"));
        Play.Run("wait 1.6");
        Assert.Equal(0, Marks("PictureBox", "dummyIconWrong"));
        Play.Run("click PictureBox", "click PictureBox");
        Assert.Equal(0, Lives);
        Play.Run("wait 1");
        Assert.True(Play.IsActive("FailEffect"));

        // After a restart the picture box is still up at 59 s, but the fail effect shows by 61.5
        // s.
        Play.Run("click OnReStartButton", "click OnStartButton", "wait 59");
        Assert.True(Play.IsActive("PictureBox"));
        Play.Run("wait 2.5");
        Assert.True(Play.IsActive("FailEffect"));
    }
}
