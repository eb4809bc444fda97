/*
 * Reads and writes Unicode text on the Windows clipboard and dumps every available format as raw
 * bytes, through user32 and kernel32 calls. Each public method opens the clipboard, does its work,
 * and closes it in a finally block, so the clipboard is released even when a step throws or
 * returns early. Write and Read throw when the clipboard cannot be opened, while
 * InspectRawClipboard returns an empty list instead.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;

namespace VelteRia.Clipboard;
/// <summary>
/// クリップボード取得関連
/// </summary>
internal class WindowsClipboardHandler : IClipboardHandler, IClipboardInspector
{
    #region クリップボードAPI宣言文
    [DllImport("user32.dll")]
    private static extern bool OpenClipboard(IntPtr hWndNewOwner);

    [DllImport("user32.dll")]
    private static extern bool CloseClipboard();

    [DllImport("user32.dll")]
    private static extern bool EmptyClipboard();

    [DllImport("user32.dll")]
    private static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);

    [DllImport("user32.dll")]
    private static extern IntPtr GetClipboardData(uint uFormat);

    [DllImport("kernel32.dll")]
    private static extern IntPtr GlobalLock(IntPtr hMem);

    [DllImport("kernel32.dll")]
    private static extern bool GlobalUnlock(IntPtr hMem);
    #endregion

    /// <summary>
    /// Standard Win32 format id for null-terminated UTF-16 text.
    /// </summary>
    private const uint CF_UNICODETEXT = 13;

    public void Write(string text)
    {
        if (!OpenClipboard(IntPtr.Zero))
        {
            throw new InvalidOperationException("クリップボードを開けませんでした。");
        }

        try
        {
            EmptyClipboard();

            // Encoding.Unicode is UTF-16, so the appended null character adds a two-byte
            // terminator: "ab" becomes 6 bytes.
            var bytes = Encoding.Unicode.GetBytes(text + "\0");

            var hMem = Marshal.AllocHGlobal(bytes.Length);

            Marshal.Copy(bytes, 0, hMem, bytes.Length);

            // On success the clipboard takes ownership of hMem, so it is freed here only when
            // SetClipboardData fails.
            if (SetClipboardData(CF_UNICODETEXT, hMem) == IntPtr.Zero)
            {
                Marshal.FreeHGlobal(hMem);

                throw new InvalidOperationException("クリップボードへのデータ設定に失敗しました。");
            }
        }
        finally
        {
            _ = CloseClipboard();
        }
    }

    public string Read()
    {
        if (!OpenClipboard(IntPtr.Zero))
        {
            throw new InvalidOperationException("クリップボードを開けませんでした。");
        }

        try
        {
            // A zero handle means no text is on the clipboard, which reads as an empty string.
            var handle = GetClipboardData(CF_UNICODETEXT);

            if (handle == IntPtr.Zero)
            {
                return string.Empty;
            }

            // The handle must be locked to get a readable pointer; the inner finally unlocks it
            // before the outer one closes the clipboard.
            var ptr = GlobalLock(handle);

            if (ptr == IntPtr.Zero)
            {
                return string.Empty;
            }

            try
            {
                // PtrToStringUni reads UTF-16 up to the first null character.
                return Marshal.PtrToStringUni(ptr) ?? string.Empty;
            }
            finally
            {
                _ = GlobalUnlock(handle);
            }
        }
        finally
        {
            _ = CloseClipboard();
        }
    }

    #region クリップボードAPI宣言文拡張
    [DllImport("user32.dll")]
    private static extern uint EnumClipboardFormats(uint format);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern int GetClipboardFormatName(uint format, StringBuilder lpszFormatName, int cchMaxCount);

    [DllImport("kernel32.dll")]
    private static extern int GlobalSize(IntPtr hMem);
    #endregion

    public IEnumerable<(string Format, byte[] RawData)> InspectRawClipboard()
    {
        // Results are gathered into a list rather than yielded, so the clipboard is closed before
        // the caller sees any entry.
        var results = new List<(string format, byte[] rawData)>();

        if (!OpenClipboard(IntPtr.Zero))
        {
            return results;
        }

        try
        {
            uint format = 0;

            // EnumClipboardFormats returns the format after the one given, starting from 0 and
            // ending when it returns 0.
            while ((format = EnumClipboardFormats(format)) != 0)
            {
                var name = GetClipboardFormatNameOrFallback(format);

                var handle = GetClipboardData(format);

                // Formats with no data handle, zero size or a failed lock are skipped without an
                // entry.
                if (handle == IntPtr.Zero)
                {
                    continue;
                }

                var size = GlobalSize(handle);

                if (size == 0)
                {
                    continue;
                }

                var ptr = GlobalLock(handle);

                if (ptr == IntPtr.Zero)
                {
                    continue;
                }

                try
                {
                    // The whole size reported by GlobalSize is copied while the handle is locked.
                    var raw = new byte[size];

                    Marshal.Copy(ptr, raw, 0, size);

                    results.Add((name, raw));
                }
                finally
                {
                    _ = GlobalUnlock(handle);
                }
            }
        }
        finally
        {
            _ = CloseClipboard();
        }

        return results;
    }

    private static string GetClipboardFormatNameOrFallback(uint format)
    {
        var sb = new StringBuilder(128);

        // GetClipboardFormatName returns the name length for registered formats and 0 for
        // predefined ones, which fall through to the table below.
        var len = GetClipboardFormatName(format, sb, sb.Capacity);

        if (len > 0)
        {
            return sb.ToString();
        }

        // Predefined ids map to their CF_ names, for example 13 gives CF_UNICODETEXT; any other
        // id, say 200, gives Format#200.
        return format switch
        {
            1 => "CF_TEXT",
            2 => "CF_BITMAP",
            3 => "CF_METAFILEPICT",
            4 => "CF_SYLK",
            5 => "CF_DIF",
            6 => "CF_TIFF",
            7 => "CF_OEMTEXT",
            8 => "CF_DIB",
            9 => "CF_PALETTE",
            10 => "CF_PENDATA",
            11 => "CF_RIFF",
            12 => "CF_WAVE",
            13 => "CF_UNICODETEXT",
            14 => "CF_ENHMETAFILE",
            15 => "CF_HDROP",
            16 => "CF_LOCALE",
            17 => "CF_DIBV5",
            _ => $"Format#{format}",
        };
    }
}
