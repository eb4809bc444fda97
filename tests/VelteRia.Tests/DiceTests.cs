/*
 * Checks the dice roller. A text expression returns a trace of each die and modifier with the
 * total, and repeats and comparisons add lines and verdicts. The numeric overloads return a total
 * or a bool.
 */
using System.Text.RegularExpressions;
using VelteRia.Trpg;

namespace VelteRia.Tests;

public class DiceTests
{
    [Fact]
    public void RollAddsDiceAndModifiers()
    {
        Assert.Matches(@"^\+2d6\[[1-6],[1-6]\] \+3 = \d+$", Dice.Roll("2d6+3"));
        // A die with one face always shows 1, so 2d1+3 totals 1+1+3 = 5 and the whole string can
        // be compared exactly.
        Assert.Equal("+2d1[1,1] +3 = 5", Dice.Roll("2d1+3"));
        Assert.Equal("+1d1[1] -1d1[1] -2 = -2", Dice.Roll("D1-d1-2"));
        // Spaces inside the expression are accepted, and trailing text becomes a label printed
        // before a colon.
        Assert.Equal("傷: +2d1[1,1] +3 = 5", Dice.Roll("2d1 + 3 傷"));
    }

    [Fact]
    public void RepeatedRollsCarryTheLabelAndTheJudge()
    {
        // 3r repeats the roll three times, one line each. 1d1 is 1, which meets <=1, so every line
        // succeeds and keeps the label.
        var lines = Dice.Roll("3r1d1<=1 攻撃").Split('\n');

        Assert.Equal(3, lines.Length);
        Assert.All(lines, line => Assert.Equal("攻撃: +1d1[1] = 1 → 成功", line));
        // 2d1 totals 2, which is above the limit 1, so the verdict is failure.
        Assert.Equal("+2d1[1,1] = 2 → 失敗", Dice.Roll("2d1<=1"));
    }

    [Fact]
    public void SingleD100JudgeHasCriticalAndFumbleBands()
    {
        // The roll is random, so it is repeated 300 times. The verdict is worked out from the
        // printed total: 3 gives critical, 97 fumble, 40 success, 60 failure.
        for (var i = 0; i < 300; i++)
        {
            var match = Regex.Match(Dice.Roll("1d100<=50"), @"= (\d+) → (.+)$");
            var total = int.Parse(match.Groups[1].Value);
            var expected = total <= 5 ? "クリティカル" : total >= 96 ? "ファンブル" : total <= 50 ? "成功" : "失敗";
            Assert.Equal(expected, match.Groups[2].Value);
        }
    }

    [Fact]
    public void NumericRollsGiveTheTotalOrTheJudge()
    {
        // Three one-faced dice total 3. A third argument is a target, met from below unless
        // isLowerBetter is false, where 3 does not reach 4.
        Assert.Equal(3, Dice.Roll(3, 1));
        Assert.True(Dice.Roll(3, 1, 3));
        Assert.False(Dice.Roll(3, 1, 4, isLowerBetter: false));
    }

    [Fact]
    public void UnparsableTextGivesTheFailureMessage()
    {
        Assert.Equal("入力式の解析に失敗しました", Dice.Roll("abc"));
        // A dice count or repeat count of 1001 gives the same message as text that does not parse.
        Assert.Equal("入力式の解析に失敗しました", Dice.Roll("1001d6"));
        Assert.Equal("入力式の解析に失敗しました", Dice.Roll("1001r1d6"));
    }
}
