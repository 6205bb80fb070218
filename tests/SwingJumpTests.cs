/*
 * Drives the SwingJump scene with the arrow keys or the on-screen joystick and reads the swing
 * through Angle, the character's z rotation. Push steers every frame with the swing's movement or
 * against it. Swing then lets it run untouched and returns the largest absolute Angle. The first
 * test jumps at a rising angle and checks the printed distance and that the canvas scrolls after
 * the shoe; the second checks that nothing moves before a push and that pushing against the swing
 * damps it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class SwingJumpTests
{
    public SwingJumpTests()
    {
        Player.Load("SwingJump");
        Play.Run("click PlayStart");
    }

    static float Angle => Player.Find("Character").transform.rotation.eulerAngles.z;

    static string Key(bool right) => right ? "RightArrow" : "LeftArrow";

    // Pushes the way the swing moves (withSwing) or against it, by keys or by the joystick.
    static void Push(bool withSwing, float seconds, bool joystick = false)
    {
        float previous = Angle;
        bool? pushingRight = null;
        for (float time = 0f; time < seconds; time += Player.FrameTime)
        {
            // With withSwing true, a growing angle gives right and a shrinking one gives left;
            // withSwing false swaps the two.
            bool right = (Angle >= previous) == withSwing;
            previous = Angle;
            // A push already held in the right direction just lets a frame pass; a change drags
            // the joystick fully to that side, or releases the old key before pressing the new
            // one, so at most one arrow is held.
            if (pushingRight == right)
                Play.Run("wait 0");
            else if (joystick)
                Play.Run(right ? "drag Joystick 100 0" : "drag Joystick -100 0");
            else
            {
                if (pushingRight != null)
                    Play.Run("release " + Key(!right));
                Play.Run("press " + Key(right));
            }
            pushingRight = right;
        }
        // pushingRight.Value throws if seconds is zero or less, because the loop then never runs.
        Play.Run(joystick ? "drag Joystick 0 0" : $"release {Key(pushingRight.Value)}");
    }

    // The largest angle reached while the swing runs on its own.
    static float Swing(float seconds)
    {
        float largest = 0f;
        for (float time = 0f; time < seconds; time += Player.FrameTime)
        {
            Play.Run("wait 0");
            largest = Math.Max(Math.Abs(Angle), largest);
        }
        return largest;
    }

    [Fact]
    public void SwingPushedInTimeLaunchesAShoeThatTheCanvasFollows()
    {
        Push(true, 4f);
        Assert.True(Swing(2f) > 30f);
        float previous = Angle;
        // Jumps while the swing rises to the right through the sweet spot around 45°.
        Play.WaitUntil(() =>
        {
            // Comparing with the last frame picks the rising stroke, between 35° and 55°, not the
            // falling one.
            bool rising = Angle > previous;
            previous = Angle;
            return rising && Angle > 35f && Angle < 55f;
        });

        var output = Play.Output("press Space", "wait 4");
        // Substring(10) drops the ten characters of "Distance: ", and the invariant culture reads
        // the decimal point.
        var distance = float.Parse(output.Split('\n').Single(line => line.StartsWith("Distance: ")).Substring(10), CultureInfo.InvariantCulture);
        Assert.True(distance > 1000f, output);
        var shoe = Player.Find("Shoe").GetComponent<RectTransform>();
        var canvas = Player.Find("Canvas").GetComponent<RectTransform>();
        Assert.True(canvas.anchoredPosition.x < -distance / 2, canvas.anchoredPosition + " " + shoe.anchoredPosition);

        Play.Run("release Space", "click PlayStart", "wait 1");
        Assert.Equal(0f, Angle);
    }

    [Fact]
    public void NoSwingBeforeThePushAndPushingAgainstSlowsIt()
    {
        // Space and the play button before any push leave the angle at zero and no shoe shown.
        Play.Run("press Space", "release Space", "click OnPlayButton", "wait 1");
        Assert.Equal(0f, Angle);
        Assert.False(Play.IsActive("Shoe"));

        Push(true, 4f, joystick: true);
        float before = Swing(2f);
        Push(false, 1f, joystick: true);
        // One second of pushing against the swing must bring its peak below 30% of the earlier
        // one.
        Assert.True(Swing(2f) < before * 0.3f);
    }
}
