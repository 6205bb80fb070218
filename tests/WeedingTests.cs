/*
 * Plays the Weeding scene. Tests walk onto weeds until all ten stage-1 counts read Clear, cut the
 * last weed just before the 180-second limit, let the clock run out with the manual pausing it,
 * and add up three stage times. WalkTo turns a distance into how long to hold an arrow key at the
 * character's speed. ClearStageAfter ends a stage with Return and goes on to the next.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeedingTests
{
    public WeedingTests()
    {
        Player.Load("Weeding");
        Play.Run("click OnStartButton");
    }

    static Transform Character => Player.Find("Character").transform;

    // The count images shown for the stage.
    static Image[] Counts => Player.Find("CountParent").transform.GetComponentsInChildren<Image>(false);

    /// <summary>
    /// Cleared count images are told apart by their sprite's name.
    /// </summary>
    static int ClearedCounts => Counts.Count(image => image.sprite.name == "Clear");

    // Walks there with the arrow keys at the character's speed: across, then up or down.
    static void WalkTo(Vector3 target)
    {
        float speed = Character.GetComponent<Weeding.GameCharacter>().speed;
        // Moves along x and then along y, holding one key for each; a positive distance picks the
        // first key of the pair.
        foreach (var (distance, key) in new[] { (target.x - Character.position.x, "RightArrow|LeftArrow"), (target.y - Character.position.y, "UpArrow|DownArrow") })
        {
            var press = key.Split('|')[distance > 0 ? 0 : 1];
            // The hold is one frame shorter than distance over speed: 3 units at speed 2 hold for
            // 1.5 s less one frame.
            var seconds = (Math.Abs(distance) / speed - Player.FrameTime).ToString(CultureInfo.InvariantCulture);
            Play.Run("press " + press, "wait " + seconds, "release " + press);
        }
    }

    // Stages end at once with Return, a shortcut the game has.
    static void ClearStageAfter(float seconds)
    {
        // The invariant culture writes 10.5 with a point for the wait command.
        Play.Run("wait " + seconds.ToString(CultureInfo.InvariantCulture), "press Return", "release Return");
        Assert.True(Play.IsActive("OnNextStepButton"));
        Play.Run("click OnNextStepButton");
    }

    [Fact]
    public void CuttingTheStagesWeedsClearsIt()
    {
        while (ClearedCounts < 10)
        {
            int cleared = ClearedCounts;
            // Waits for a weed to appear and then walks to the first one; every walk must clear at
            // least one more count.
            Play.WaitUntil(() => Player.Find("WeedParent").transform.childCount > 0);
            WalkTo(Player.Find("WeedParent").transform.GetChild(0).position);
            Assert.True(ClearedCounts > cleared);
        }
        Assert.Equal(10, Counts.Length);
        Play.Run("wait 1");
        Assert.Equal("1단계", Play.Text("StageText"));
        Assert.Equal("성공!", Play.Text("SuccessText"));
        Play.Run("click OnNextStepButton");
        Assert.Equal("2단계", Play.Text("Step"));
        Assert.Equal(20, Counts.Length);
    }

    [Fact]
    public void LastWeedCutInTheStagesLastSecondStillFails()
    {
        // The stage's 180 s count from here. Weeds are cut as the character's touch cuts them.
        float start = Time.time;
        var gamePlay = Player.Find("GamePlay").GetComponent<Weeding.GamePlay>();
        var weeds = Player.Find("WeedParent").transform;
        for (int cut = 1; cut <= 10; cut++)
        {
            // The first nine weeds are cut as soon as they exist, and the tenth only after more
            // than 179.5 s, with WaitUntil allowed up to 180 s.
            Play.WaitUntil(() => weeds.childCount > 0 && (cut < 10 || Time.time - start > 179.5f), 180f);
            gamePlay.OnCuttingWeed(weeds.GetChild(0).gameObject);
        }
        Assert.Equal(10, ClearedCounts);
        // All ten counts are Clear, yet the stage must still end in failure.
        Play.Run("wait 1.5");
        Assert.Equal("실패!", Play.Text("FailText"));
        Assert.False(Play.IsActive("SuccessText"));
    }

    [Fact]
    public void StageFailsWhenTheTimeRunsOutAndTheManualStopsTheClock()
    {
        Play.Run("wait 0.5", "click ShowManual", "wait 5");
        // Half a second of play and then five seconds with the manual open still show 02 : 59, so
        // the clock stops while the manual is open.
        Assert.Equal("02 : 59", Play.Text("TimeText"));
        Play.Run("click HideManual", "wait 180");
        Assert.Equal("1단계", Play.Text("StageText"));
        Assert.Equal("실패!", Play.Text("FailText"));
        Assert.False(Play.IsActive("OnNextStepButton"));

        Play.Run("click OnRestartButton");
        Assert.Equal(("1단계", "02 : 59"), (Play.Text("Step"), Play.Text("TimeText")));
        Play.Run("wait 1", "press Return", "release Return", "click OnHomeButton");
        Assert.True(Play.IsActive("OnStartButton"));
    }

    [Fact]
    public void ResultAddsTheThreeStagesTimesOfThisGameOnly()
    {
        ClearStageAfter(10.5f);
        ClearStageAfter(20f);
        ClearStageAfter(30f);
        // 10.5 + 20 + 30 = 60.5 s shows as 01분 00초, so the half second is dropped; the next game's
        // 5 + 5 + 5.5 = 15.5 s shows 15초 and does not include the first game's time.
        Assert.Equal("총 01분 00초 만에\n벌초를 성공했어요!", Play.Text("TotalTimeText"));

        Play.Run("click OnHomeButton", "click OnStartButton");
        ClearStageAfter(5f);
        ClearStageAfter(5f);
        ClearStageAfter(5.5f);
        Assert.Equal("총 00분 15초 만에\n벌초를 성공했어요!", Play.Text("TotalTimeText"));
    }
}
