/*
 * Checks AllowConnection's version gate: versions from 1.3.1 up pass, while 1.2.9 and 0.9 are
 * refused.
 */
using SGTM.AppCode;
using Xunit;

public class GlobalsTests
{
    [Fact]
    public void AllowConnection_AcceptsServer13AndNewerOnly()
    {
        Assert.True(Globals.AllowConnection("1.3.1"));
        Assert.True(Globals.AllowConnection("1.4"));
        Assert.True(Globals.AllowConnection("2.0"));
        Assert.False(Globals.AllowConnection("1.2.9"));
        Assert.False(Globals.AllowConnection("0.9"));
    }
}
