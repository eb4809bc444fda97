/*
 * Checks how VOICEPEAK parameters become command-line arguments and survive a JSON round trip.
 */
using VelteRia.Voicepeak;

namespace VelteRia.Tests;

public class VoicepeakTests
{
    [Fact]
    public void GenerateArgumentsQuotesEachValue()
    {
        // TextFilePath is set but does not appear in the result, because SayText is used when both
        // are present.
        var parameters = new VoicepeakParameters
        {
            SayText = "こんにちは \"世界\"",
            TextFilePath = "unused.txt",
            OutputPath = @"C:\out\",
            Narrator = Narrators.MiyamaiMoca.Name,
            Speed = 120,
        };
        parameters.Emotions["happy"] = 50;
        parameters.Emotions["sad"] = 20;

        // Each value is quoted and inner quotes are backslash-escaped. The path's trailing
        // backslash is doubled so it does not escape the closing quote, emotions join as
        // name=value pairs, and only options that were set appear.
        Assert.Equal(@"-s ""こんにちは \""世界\"""" -o ""C:\out\\"" -n ""Miyamai Moca"" -e ""happy=50,sad=20"" --speed 120",
            parameters.GenerateArguments());
    }

    [Fact]
    public void GenerateArgumentsReadsTheTextFileWithoutSayText()
    {
        // Without SayText the file path is passed with -t, and a negative pitch is written as it
        // is.
        var parameters = new VoicepeakParameters { TextFilePath = "a.txt", Pitch = -50 };

        Assert.Equal(@"-t ""a.txt"" --pitch -50", parameters.GenerateArguments());
    }

    [Fact]
    public void JsonRoundTripKeepsTheArguments()
    {
        var parameters = new VoicepeakParameters { SayText = "テスト", Narrator = Narrators.MiyamaiMoca.Name, Pitch = 10 };
        parameters.Emotions["happy"] = 50;
        parameters.Emotions["sad"] = 20;

        var restored = VoicepeakParameters.FromJson(parameters.ToJson());

        Assert.Equal(parameters.GenerateArguments(), restored.GenerateArguments());
        // JSON that is the literal null throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => VoicepeakParameters.FromJson("null"));
    }
}
