/*
 * Checks TOTP generation against fixed vectors, Base32 decoding, validation of a fresh secret and
 * the otpauth URL.
 */
using System.Text;
using VelteRia.Totp;

namespace VelteRia.Tests;

public class TotpTests
{
    /// <summary>
    /// RFC 6238 の SHA-1 用の鍵 "12345678901234567890" を Base32 にしたもの
    /// </summary>
    private const string RfcSecret = "GEZDGNBVGY3TQOJQGEZDGNBVGY3TQOJQ";

    [Fact]
    public void GenerateTotpMatchesTheRfc6238Vectors()
    {
        // Decoding must give back the twenty ASCII digits before the codes can match.
        Assert.Equal("12345678901234567890", Encoding.ASCII.GetString(OtpUtils.Base32Decode(RfcSecret)));
        // With digits: 8 the codes at times 59 and 1111111109 must equal these fixed values.
        Assert.Equal("94287082", Totp.Totp.GenerateTotp(RfcSecret, 59, digits: 8));
        Assert.Equal("07081804", Totp.Totp.GenerateTotp(RfcSecret, 1111111109, digits: 8));
    }

    [Fact]
    public void ValidateTotpAcceptsTheCurrentCodeOfANewSecret()
    {
        var secret = OtpUtils.GenerateSecretKey();
        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        // A new secret is sixteen Base32 characters.
        Assert.Matches("^[A-Z2-7]{16}$", secret);
        Assert.True(Totp.Totp.ValidateTotp(secret, Totp.Totp.GenerateTotp(secret, now)!));
        // A code from an hour earlier is outside the accepted window.
        Assert.False(Totp.Totp.ValidateTotp(secret, Totp.Totp.GenerateTotp(secret, now - 3600)!));
        // The label is issuer:user, followed by the secret, the issuer and a 30-second period.
        Assert.Equal("otpauth://totp/VelteRia:user?secret=" + secret + "&issuer=VelteRia&period=30",
            OtpUtils.GenerateOtpAuthUrl(secret, "user", "VelteRia"));
    }
}
