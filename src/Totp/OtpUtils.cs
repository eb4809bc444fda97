/*
 * Creates random base32 secrets, builds otpauth provisioning URIs with a fixed 30-second period,
 * and decodes a base32 secret into the raw key bytes that Totp hashes.
 */
using System.Text;

namespace VelteRia.Totp;

public static class OtpUtils
{
    private const string Base32Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

    /// <summary>
    /// 共有秘密鍵を生成します。
    /// </summary>
    /// <param name="length">16文字である必要は恐らくありません。短くしても大丈夫です。</param>
    /// <returns></returns>
    public static string GenerateSecretKey(int length = 16)
    {
        var buffer = new byte[length];
        using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            rng.GetBytes(buffer);
        }
        var sb = new StringBuilder(length);
        foreach (var b in buffer)
        {
            // 256 is a multiple of 32, so b % 32 picks each letter equally often; each character
            // carries 5 bits, so the default 16 characters give an 80-bit key.
            sb.Append(Base32Chars[b % Base32Chars.Length]);
        }
        return sb.ToString();
    }

    public static string GenerateOtpAuthUrl(string secret, string account, string issuer)
    {
        return $"otpauth://totp/{issuer}:{account}?secret={secret}&issuer={issuer}&period=30";
    }

    public static byte[] Base32Decode(string base32)
    {
        var bits = base32.ToUpper().ToCharArray()
            .Select(c => Convert.ToString(Base32Chars.IndexOf(c), 2).PadLeft(5, '0'))
            .Aggregate((a, b) => a + b);

        // Bits left over short of a full byte are dropped, so 16 characters give 80 bits, which is
        // exactly 10 bytes.
        int byteCount = bits.Length / 8;
        var bytes = new byte[byteCount];
        for (int i = 0; i < byteCount; i++)
        {
            bytes[i] = Convert.ToByte(bits.Substring(i * 8, 8), 2);
        }
        return bytes;
    }
}
