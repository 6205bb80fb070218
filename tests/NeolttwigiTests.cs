using System.Globalization;
using Neolttwigi;
using Xunit;

public class NeolttwigiTests
{
    /// <summary>
    /// Every test starts from a freshly loaded game with the round already begun.
    /// </summary>
    public NeolttwigiTests()
    {
        Player.Load("Neolttwigi");
        Play.Run("click OnStartButton");
    }

    static bool PlayerIsJumping => Player.Find("Player").GetComponent<PlayerController>().isJumping;

    // Releases the charge once the NPC has landed and the input window is open.
    static void JumpInTime()
    {
        // Pressing while the NPC is in the air or before the window opens counts as a fail, as the
        // next test shows.
        Play.WaitUntil(() => Play.IsActive("InputTimerSign") && !PlayerIsJumping);
        Play.Run("press Space", "release Space");
    }

    [Fact]
    public void RoundCountsSuccessesUntilTheTimeIsUp()
    {
        JumpInTime();
        Assert.Equal("050", Play.Text("ScoreText"));
        Assert.Equal("+50", Play.Text("AddedScoreText"));
        JumpInTime();

        Play.WaitUntil(() => Play.IsActive("GameOver"), 60f);
        // Two successes at 50 each make 100.
        Assert.Equal("100<size=55%>점</size>", Play.Text("ResultScoreText"));
        Assert.Equal("총 2번의 널뛰기를\n성공했어요!", Play.Text("SuccessCountText"));
        Play.Run("click OnReStartButton");
        Assert.True(Play.IsActive("OnStartButton"));
    }

    [Fact]
    public void FailCostsFiftyDownToZeroAndEveryFifthSuccessInARowAddsAHundredFifty()
    {
        // Pressed at once, before the window opens, this fails; the score stays at 000 rather than
        // going below zero.
        Play.Run("press Space", "release Space");
        var jumpTester = Player.Find("PlayerController2").GetComponent<UnityEngine.Animator>();
        Assert.Equal(("JumpTrigger", 1000f), (jumpTester.lastTrigger, jumpTester.floats["JumpHeight"]));
        Assert.Equal("Fail", Player.Find("Player").GetComponent<UnityEngine.Animator>().lastTrigger);
        Assert.Equal("000", Play.Text("ScoreText"));
        Assert.Equal("-50", Play.Text("AddedScoreText"));

        Play.Run("press Space", "release Space");
        // Both fails left the score at 0, so four successes give 200.
        for (int i = 1; i <= 4; i++)
        {
            JumpInTime();
        }
        Assert.Equal("200", Play.Text("ScoreText"));
        JumpInTime();
        // The fifth success in a row adds its 50 and a bonus of 150, taking 200 to 400, while the
        // added text shows only +150.
        Assert.Equal("400", Play.Text("ScoreText"));
        Assert.Equal("+150", Play.Text("AddedScoreText"));

        Play.WaitUntil(() => !PlayerIsJumping);
        Play.WaitUntil(() => !Play.IsActive("InputTimerSign"));
        // Pressed after the window has closed, this fails: 400 less 50 is 350.
        Play.Run("press Space", "release Space");
        Assert.Equal("350", Play.Text("ScoreText"));
    }

    [Fact]
    public void SettingFileSetsTheRoundTheWindowAndTheJumpPower()
    {
        // Read the same where the locale writes decimals with a comma.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // Loaded again so the setting file is read under this culture.
        Player.Load("Neolttwigi");
        Play.Run("click OnStartButton");
        Assert.Equal("남은시간 00 : 59", Play.Text("GameTimerText"));
        // The NPC's first jump, at the setting's power of 1500, lands after 0.75 s.
        Play.Run("wait 0.7");
        Assert.False(Play.IsActive("InputTimerSign"));
        Play.Run("wait 0.1");
        Assert.True(Play.IsActive("InputTimerSign"));
        // The window of 0.5 s has closed by then.
        Play.Run("wait 0.55", "press Space", "release Space");
        Assert.Equal("-50", Play.Text("AddedScoreText"));
    }
}
