/*
 * Holds the settings for one call of a text-to-speech command line, turns them into a single
 * argument string, and reads or writes them as JSON. GenerateArguments quotes each text value
 * through Quote, so spaces, quotes and backslashes survive as one argument each.
 */
using System.Text;
using System.Text.Json.Serialization;

namespace VelteRia.Voicepeak;

/// <summary>
/// Voicepeakパラメータを提供する構造
/// </summary>
public class VoicepeakParameters
{
    /// <summary> 会話させるテキスト </summary>
    public string? SayText { get; set; }

    /// <summary> 会話させるテキストが記述されたファイルのパス </summary>
    public string? TextFilePath { get; set; }

    /// <summary> 出力する音声ファイルのパス </summary>
    public string OutputPath { get; set; } = string.Empty;

    /// <summary> 依り代にするナレーター </summary>
    public string? Narrator { get; set; }

    /// <summary> 変換時の声のパラメータ </summary>
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    public Dictionary<string, int> Emotions { get; } = new Dictionary<string, int>();

    /// <summary> 話速の指定値 (50~200) 未入力時は 100 で変換 </summary>
    public int? Speed { get; set; }

    /// <summary> 音程の指定値 (-300~300) 未入力時は 0 で変換 </summary>
    public int? Pitch { get; set; }

    /// <summary> コマンドライン実行時の引数を生成する </summary>
    /// <returns></returns>
    public string GenerateArguments()
    {
        // Arguments come in a fixed order: text, output, narrator, emotions, speed, pitch. SayText
        // wins over TextFilePath when both are set; with nothing set the result is an empty
        // string.
        List<string> args = new List<string>();

        // テキスト入力 🡒テキストファイル入力に割り当て
        if (!string.IsNullOrEmpty(this.SayText)) args.Add($"-s {Quote(this.SayText)}");
        else if (!string.IsNullOrEmpty(this.TextFilePath)) args.Add($"-t {Quote(this.TextFilePath)}");

        if (!string.IsNullOrEmpty(this.OutputPath)) args.Add($"-o {Quote(this.OutputPath)}");
        if (!string.IsNullOrEmpty(this.Narrator)) args.Add($"-n {Quote(this.Narrator)}");

        if (Emotions.Any())
        {
            // All pairs go into one quoted argument, e.g. "a=10,b=20", in the dictionary's
            // enumeration order.
            var emotionPart = string.Join(",", Emotions.Select(e => $"{e.Key}={e.Value}"));
            args.Add($"-e {Quote(emotionPart)}");
        }
        // The ranges in the property comments are not checked here; the numbers are passed as
        // written.
        if (this.Speed.HasValue) args.Add($"--speed {Speed.Value}");
        if (this.Pitch.HasValue) args.Add($"--pitch {Pitch.Value}");
        return string.Join(" ", args);
    }

    /// <summary> 値を一つの引数として引用符で囲み、内部の引用符と直前の円記号をエスケープする </summary>
    private static string Quote(string value)
    {
        // Backslashes are counted and written out only when another character follows. Before a
        // quote they double and gain one for the escape: a\"b becomes "a\\\"b". At the end they
        // double before the closing quote: C:\dir\ becomes "C:\dir\\".
        var sb = new StringBuilder("\"");
        int backslashes = 0;
        foreach (var ch in value)
        {
            if (ch == '\\')
            {
                backslashes++;
                continue;
            }
            sb.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
            backslashes = 0;
            sb.Append(ch);
        }
        sb.Append('\\', backslashes * 2).Append('"');
        return sb.ToString();
    }

    /// <summary>
    /// Voicepeakパラメータが記述されたJSON文字列から、パラメータ構造体を生成します。
    /// </summary>
    /// <param name="json">Voicepeakパラメータが記述されたJSON文字列</param>
    /// <returns>Voicepeakパラメータ構造体</returns>
    /// <exception cref="InvalidOperationException">変換に失敗した場合にスローされます。</exception>
    public static VoicepeakParameters FromJson(string json)
    {
        // Emotions has no setter; the Populate attribute lets the serializer fill the existing
        // dictionary. The JSON text "null" yields null and throws below.
        var result = System.Text.Json.JsonSerializer.Deserialize<VoicepeakParameters>(json);
        if (result == null)
        {
            throw new InvalidOperationException("JSONの解析に失敗しました。");
        }

        return result;
    }

    /// <summary>
    /// VoicepeakパラメータをインデントされたJSON文字列に変換します
    /// </summary>
    /// <returns>インデントされたJSON文字列</returns>
    public string ToJson()
    {
        // Default naming keeps the property names as declared, so the output reads back through
        // FromJson, which also uses default options.
        var options = new System.Text.Json.JsonSerializerOptions { WriteIndented = true };
        return System.Text.Json.JsonSerializer.Serialize(this, options);
    }
}
