/*
 * Checks Markdown helpers, HTTP exception status codes, URL segment joining and a named color
 * value.
 */
using System.Drawing;
using System.Net;
using VelteRia.MarkDown;
using VelteRia.Rest;

namespace VelteRia.Tests;

public class MiscTests
{
    [Fact]
    public void MdMarksUpText()
    {
        Assert.Equal("# t", "t".H1());
        Assert.Equal("###### t", Md.Header6("t"));
        Assert.Equal("> q", "q".Quote());
        Assert.Equal("**b**", "b".B());
        Assert.Equal("*i*", Md.Italic("i"));
    }

    [Fact]
    public void HttpExceptionsCarryTheirStatus()
    {
        HttpException exception = new NotFoundException("missing");

        Assert.Equal(HttpStatusCode.NotFound, exception.StatusCode);
        Assert.Equal(404, exception.StatusNumber);
        // An HttpException built with no arguments reports 500.
        Assert.Equal(500, new HttpException().StatusNumber);
        // Appending a segment puts one slash between the base URL and the segment.
        Assert.Equal("https://a/b", new RequestBuilderBase<string>("https://a").AppendSegmentToRequestUrl("b"));
    }

    [Fact]
    public void JapaneseColorsHoldTheirValues()
    {
        // The field keeps its name as it stands and is compared with plain RGB values.
        Assert.Equal(Color.FromArgb(57, 103, 196), JapaneseColors.み空色);
    }
}
