/*
 * Turns the Unix time into an interval number, hashes it with HMAC-SHA1 under the decoded secret,
 * and cuts a decimal code from the hash; validation compares codes for the neighbouring intervals.
 */
using System.Security.Cryptography;

namespace VelteRia.Totp;

public static class Totp
{
    public static string? GenerateTotp(string secret, long timestamp, int interval = 30, int digits = 6)
    {
        var key = OtpUtils.Base32Decode(secret);
        var counter = BitConverter.GetBytes(timestamp / interval);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(counter);
        }

        using var hmac = new HMACSHA1(key);
        var hash = hmac.ComputeHash(counter);
        // The low 4 bits give an offset from 0 to 15, so offset+3 stays inside the 20-byte hash;
        // masking with 0x7F clears the sign bit.
        int offset = hash[^1] & 0x0F;
        int code = ((hash[offset] & 0x7F) << 24 | hash[offset + 1] << 16 |
                    hash[offset + 2] << 8 | hash[offset + 3]) % (int)Math.Pow(10, digits);
        return code.ToString(new string('0', digits));
    }

    public static bool ValidateTotp(string secret, string totp, int interval = 30, int tolerance = 1)
    {
        long currentTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Tolerance 1 tries the previous, current and next intervals, three codes in all, each
        // with the default 6 digits.
        for (int i = -tolerance; i <= tolerance; i++)
        {
            var expected = GenerateTotp(secret, currentTime + (i * interval), interval);
            if (expected == totp)
                return true;
        }
        return false;
    }
}
