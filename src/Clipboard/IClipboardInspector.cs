/*
 * Contract for listing clipboard formats with each one's raw bytes.
 */
namespace VelteRia.Clipboard;
internal interface IClipboardInspector
{
    IEnumerable<(string Format, byte[] RawData)> InspectRawClipboard();
}
