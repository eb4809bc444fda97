/*
 * Rolls dice from text such as "2r1d100<=50 label": Dice.Roll parses the text into a
 * DiceExpression, rejects oversized counts, rolls the terms once per repeat and joins one result
 * line per roll. DiceRoller sums signed terms and grades the total against the threshold, with
 * critical and fumble bands only for a lone 1d100. The integer overloads skip parsing and roll one
 * positive term.
 */
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace VelteRia.Trpg;

/// <summary>
/// Repeat defaults to 1 when there is no "Nr" prefix; JudgeThreshold is null without a "&lt;=" or
/// "≦" part.
/// </summary>
internal sealed record DiceExpression(
    int Repeat,
    List<DiceTerm> Terms,
    int? JudgeThreshold,
    string? Label
);

/// <summary>
/// A term is either dice or a constant; Sign holds the direction, so Count, Faces and Modifier stay
/// as written.
/// </summary>
internal sealed class DiceTerm
{
    public int Count { get; init; }
    public int Faces { get; init; }
    public int Modifier { get; private init; }
    public int Sign { get; init; } = 1;
    /// <summary>
    /// A term such as 2d0 parses with Faces 0, so it is treated as a modifier of 0.
    /// </summary>
    public bool IsDice => Faces > 0;

    /// <summary>
    /// Strips one leading sign, then splits on 'd': "-2d6" gives sign -1, count 2, faces 6; "d20"
    /// gives count 1; "+3" gives Modifier 3 with Faces 0. The caller lowercases the text first.
    /// </summary>
    public static DiceTerm Parse(string s)
    {
        int sign = 1;
        if (s.StartsWith('-'))
        {
            sign = -1;
            s = s[1..];
        }
        else if (s.StartsWith('+'))
        {
            s = s[1..];
        }
        if (s.Contains('d'))
        {
            var c = s.Split('d');
            int count = string.IsNullOrEmpty(c[0]) ? 1 : int.Parse(c[0]);
            int faces = int.Parse(c[1]);
            return new DiceTerm { Count = count, Faces = faces, Sign = sign };
        }
        else
        {
            int mod = int.Parse(s);
            return new DiceTerm { Modifier = mod, Sign = sign };
        }
    }
}

internal static partial class DiceExpressionParser
{
    public static DiceExpression? Parse(string input)
    {
        // Full-width plus and the minus sign are normalised to ASCII. Only the terms are lowercased
        // below, so "D" matches the 'd' in DiceTerm.Parse and the label keeps its case.
        input = input.Replace('＋', '+').Replace('−', '-');

        var match = InputRegex().Match(input);
        if (!match.Success) return null;

        int repeat = string.IsNullOrEmpty(match.Groups["repeat"].Value) ? 1 : int.Parse(match.Groups["repeat"].Value);
        string body = match.Groups["body"].Value;
        int? judge = match.Groups["judge"].Success ? int.Parse(match.Groups["judge"].Value) : null;
        // An unmatched group has an empty Value, so label is "" rather than null, and RollResult
        // then skips the prefix.
        string? label = match.Groups["label"].Value?.Trim();

        // +, - を保持して再度分解
        var termMatches = TermRegex().Matches(body);
        var terms = new List<DiceTerm>();

        foreach (Match m in termMatches)
        {
            string s = m.Value.Replace(" ", "").ToLower(); // 安全策：スペース除去
            if (string.IsNullOrWhiteSpace(s)) continue;
            terms.Add(DiceTerm.Parse(s));
        }

        return new DiceExpression(repeat, terms, judge, label);
    }

    /// <summary>
    /// Splits the body into signed terms, e.g. "2d6 + 3" into "2d6" and "+ 3"; the inner space is
    /// removed below.
    /// </summary>
    [GeneratedRegex(@"([+-]?\s*\d*d?\d+)", RegexOptions.IgnoreCase, "ja-JP")]
    private static partial Regex TermRegex();

    /// <summary>
    /// Example: "3r1d100&lt;=50 label" gives repeat 3, body "1d100", judge 50 and label "label";
    /// the label needs at least one space before it.
    /// </summary>
    [GeneratedRegex(
    @"^(?:(?<repeat>\d+)[rｒRＲ])?(?<body>[+\-]?\s*[\dd]+(?:\s*[+\-]\s*[\dd]+)*)(?:\s*(?:<=|≦)\s*(?<judge>\d+))?(?:\s+(?<label>.+))?$",
    RegexOptions.Compiled | RegexOptions.IgnoreCase, "ja-JP")]
    private static partial Regex InputRegex();
}

internal static class DiceTermExtensions
{
    public static string SignToString(this DiceTerm term) =>
        term.Sign < 0 ? "-" : "+";
}

internal sealed class RollResult(int total, List<(DiceTerm term, List<int> values)> rolls, string? judge)
{
    public int Total { get; } = total;
    List<(DiceTerm term, List<int> values)> Rolls { get; } = rolls;
    public string? Judge { get; } = judge;

    /// <summary>
    /// A critical counts as success; a fumble counts as failure.
    /// </summary>
    public bool IsSuccess => Judge == "成功" || Judge == "クリティカル";

    /// <summary>
    /// Every term gets its sign, even the first: 2d6 rolling 3 and 4 plus 1 gives "+2d6[3,4] +1 =
    /// 8", then " → " with the judgement, then a "label: " prefix.
    /// </summary>
    public string ToString(string? label)
    {
		var detailParts = Rolls.Select(t =>
		{
			var (term, values) = t;
			if (!term.IsDice)
			{
				return $"{term.SignToString()}{term.Modifier}";
			}
			else
			{
				return $"{term.SignToString()}{term.Count}d{term.Faces}[{string.Join(",", values)}]";
            }
        });

        string text = $"{string.Join(" ", detailParts)} = {Total}";
        if (Judge != null)
            text += $" → {Judge}";

        if (!string.IsNullOrEmpty(label))
            text = $"{label}: {text}";

        return text;
    }
}

internal static class DiceRoller
{
    private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

    /// <summary>
    /// Each dice term adds its sum times Sign, e.g. "1d6-2" rolling 4 gives 4 + 2 × -1 = 2.
    /// Modifiers are kept as one-value lists, so rolls holds one entry per term.
    /// </summary>
    public static RollResult Roll(List<DiceTerm> terms, int? judge, bool isLowerBetter = true)
    {
        var rolls = new List<(DiceTerm term, List<int> values)>();
        int total = 0;

        foreach (var t in terms)
        {
            var values = new List<int>();
            if (t.IsDice)
            {
                for (int i = 0; i < t.Count; i++)
                    values.Add(RollDie(t.Faces));
                total += values.Sum() * t.Sign;
            }
            else
            {
                values.Add(t.Modifier);
                total += t.Modifier * t.Sign;
            }

            rolls.Add((t, values));
        }

        string? resultJudge = judge.HasValue ? EvaluateJudge(total, judge.Value, rolls, isLowerBetter) : null;

        return new RollResult(total, rolls, resultJudge);
    }

    private static int RollDie(int faces)
    {
        var buffer = new byte[4];
        rng.GetBytes(buffer);
        // The sign bit is masked off, so the value runs from 0 to 2^31-1. The modulo skews slightly
        // toward low faces unless faces divides 2^31.
        int value = BitConverter.ToInt32(buffer, 0) & int.MaxValue;
        return (value % faces) + 1;
    }

    /// <summary>
    /// 1d100 かつ 判定値が設定されている場合 のみ クリティカル/成功/ファンブル/失敗 を判定。
    /// それ以外は 成功/失敗 を判定。
    /// </summary>
    private static string EvaluateJudge(int total, int judge, List<(DiceTerm term, List<int> values)> rolls, bool isLowerBetter = true)
    {
        // Only a single 1d100 term gets the bands; "1d100+5" has two terms and is judged plainly.
        // Bands come first, so with judge 99 a roll of 97 is still a fumble.
        if (rolls.Count == 1 && rolls[0].term.Count == 1 && rolls[0].term.Faces == 100)
        {
			return total <= 5
				? "クリティカル"
				: total >= 96  // 100-5+1
				? "ファンブル"
				: isLowerBetter ? total <= judge ? "成功" : "失敗" : total >= judge ? "成功" : "失敗";
        }
        else
        {
			// A total equal to the threshold succeeds in both directions.
			return isLowerBetter ? total <= judge ? "成功" : "失敗" : total >= judge ? "成功" : "失敗";
        }
    }
}

public class Dice
{
    /// <summary>
    /// 一度に振るダイスの個数と、繰り返し回数の上限
    /// </summary>
    private const int MaxCount = 1000;

    public static string Roll(string input)
    {
        DiceExpression? parsed;
        // int.Parse throws OverflowException for numbers beyond int range; that case is reported
        // as a parse failure.
        try { parsed = DiceExpressionParser.Parse(input); }
        catch (OverflowException) { parsed = null; }
        if (parsed == null || parsed.Repeat > MaxCount || parsed.Terms.Any(t => t.Count > MaxCount))
            return "入力式の解析に失敗しました";
        var results = new List<RollResult>();
        for (int i = 0; i < parsed.Repeat; i++)
        {
            results.Add(DiceRoller.Roll(parsed.Terms, parsed.JudgeThreshold));
        }

        return string.Join("\n", results.Select(r => r.ToString(parsed.Label)));
    }

    /// <summary>
    /// 指定されたサイコロを振り、結果を返します。
    /// </summary>
    /// <param name="n">ダイスの個数</param>
    /// <param name="f">ダイスの面数</param>
    /// <returns></returns>
    public static int Roll(int n, int f)
    {
        return DiceRoller.Roll([new DiceTerm() { Count = n, Faces = f, Sign = 1 }], null).Total;
    }

    /// <summary>
    /// 指定されたサイコロを振り、成功または失敗を返します。
    /// </summary>
    /// <param name="n">ダイスの個数</param>
    /// <param name="f">ダイスの面数</param>
    /// <param name="threshold">判定に使う値</param>
    /// <param name="isLowerBetter">この値以下が成功か</param>
    /// <returns>目標値以上が成功した場合は真。</returns>
    public static bool Roll(int n, int f, int threshold, bool isLowerBetter = true)
    {
        // With n=1 and f=100 the 1d100 bands apply, so a roll of 3 succeeds even against threshold
        // 1.
        return DiceRoller.Roll([new DiceTerm() { Count = n, Faces = f, Sign = 1 }], threshold, isLowerBetter).IsSuccess;
    }
}
