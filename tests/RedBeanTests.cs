/*
 * Plays the RedBean scene from its start button: choose one of three shapes, move on to stirring,
 * and reach the result. Stir clicks the stir button the given number of times, and ten stirs end
 * that step in these tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RedBeanTests
{
    public RedBeanTests()
    {
        Player.Load("RedBean");
        Play.Run("click OnStartButton");
    }

    static void Stir(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Play.Run("click OnClickShake");
        }
    }

    [Fact]
    public void RoundEndsWithTheChosenShape()
    {
        // Clicking the object named 1 picks the second shape, so only child 1 shows its Selected
        // mask and every shown bowl image uses that shape's texture.
        Play.Run("click 1");
        var shapes = Player.Find("Saealsims").transform;
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => shapes.GetChild(i).Find("Mask/Selected").gameObject.activeSelf));
        // Passing false leaves inactive images out, so only the three visible ones are compared.
        var bowl = Player.Find("Bowl").transform.GetComponentsInChildren<RawImage>(false);
        Assert.Equal(Enumerable.Repeat("하트 새알심", 3), bowl.Select(image => image.texture.name));

        Play.Run("click OnClickNextStep");
        Assert.Equal("팥죽을 10번 저으면\n다음으로 넘어가요.", Play.Text("ShakeCountText"));
        Stir(10);
        Assert.Equal("하트 새알심", Play.Text("ResultText"));
        Assert.Equal("하트 새알심", Player.Find("ResultImage").GetComponent<RawImage>().texture.name);
    }

    [Fact]
    public void NextStepWithoutAShapeAlertsAndStays()
    {
        Play.Run("click OnClickNextStep");
        Assert.Equal("새알심 모양을 선택해주세요.", Play.Text("AlertText"));
        Assert.True(Play.IsActive("GameStep_3"));
        // The alert closes by itself within two seconds while the game stays on step 3.
        Play.Run("wait 2");
        Assert.False(Play.IsActive("AlertPanel"));

        // A second round starts with no shape chosen.
        Play.Run("click 0", "click OnClickNextStep");
        Stir(10);
        // After the restart the earlier choice of shape 0 must be gone, so Next alerts again and
        // no portion is shown.
        Play.Run("click OnReStartButton", "click OnStartButton", "click OnClickNextStep");
        Assert.True(Play.IsActive("AlertPanel"));
        Assert.False(Play.IsActive("Portion"));
    }

    [Fact]
    public void StirCounterCountsUpAndTheStirsLeftDown()
    {
        Play.Run("click 2", "click OnClickNextStep");
        Stir(3);
        // Three stirs show 03 done and 07 left, nine show 09 and 01, and the tenth moves from step
        // 4 to the result panel.
        Assert.Equal(("03", "07회"), (Play.Text("Text_ShakeCount"), Play.Text("Text_TargetCount")));
        Stir(6);
        Assert.Equal(("09", "01회"), (Play.Text("Text_ShakeCount"), Play.Text("Text_TargetCount")));
        Assert.True(Play.IsActive("GameStep_4"));
        Stir(1);
        Assert.True(Play.IsActive("ResultPanel"));
    }
}
