/*
 * Checks StringHelper's comparisons, where the I-prefixed ones ignore case, its hash codes and its
 * version parsing.
 */
using Xunit;

public class StringHelperTests
{
    [Fact]
    public void ComparesHashesAndReadsVersions()
    {
        Assert.False(StringHelper.Equals("Tab", "tab"));
        Assert.True(StringHelper.IEquals("Tab", "tab"));
        Assert.False(StringHelper.Contains("MainWindow", "window"));
        Assert.True(StringHelper.IContains("MainWindow", "window"));
        Assert.Equal(4, StringHelper.IIndexOf("MainWindow", "WINDOW"));
        Assert.True(StringHelper.IStartsWith("MainWindow", "main"));
        Assert.True(StringHelper.IEndsWith("MainWindow", "WINDOW"));

        Assert.Equal(3105, StringHelper.LowerHashCode("AB"));
        // LowerHashCode hashes the lowered text, so mixed case matches ArrayHashCode of the
        // lowered characters.
        Assert.Equal(StringHelper.ArrayHashCode("abc".ToCharArray()), StringHelper.LowerHashCode("aBC"));

        Assert.Equal("1.2.3.4", StringHelper.CorrectVersion("1.2.3.4.a"));
        // Each of the four parts fills 16 bits, the first part in the highest.
        Assert.Equal(0x0001000200030004UL, StringHelper.GetVersionNumber("1.2.3.4"));
        Assert.True(StringHelper.IsNeedRedownload("1.0.0.1"));
        Assert.False(StringHelper.IsNeedRedownload("1.0.0.0"));
    }

    [Fact]
    public void PathHashCodeTreatsBackslashesAsSlashesAndLongStringsAreHashed()
    {
        // PathHashCode treats a backslash as a slash and ignores case; LowerHashCode only ignores
        // case.
        Assert.Equal(StringHelper.PathHashCode("a/b"), StringHelper.PathHashCode("A\\b"));
        Assert.NotEqual(StringHelper.LowerHashCode("a/b"), StringHelper.LowerHashCode("A\\b"));

        // A 302-character path, upper-cased and with a backslash, still hashes the same as
        // ArrayHashCode of its lowered form.
        string longPath = new string('a', 300) + "/b";
        Assert.Equal(StringHelper.ArrayHashCode(longPath.ToCharArray()), StringHelper.PathHashCode(longPath.ToUpper().Replace('/', '\\')));
        Assert.Equal(StringHelper.ArrayHashCode(longPath.ToCharArray()), StringHelper.LowerHashCode(longPath.ToUpper()));
    }

    [Fact]
    public void ABadOrMissingVersionGivesZero()
    {
        // A non-numeric part or a null version gives 0.
        Assert.Equal(0UL, StringHelper.GetVersionNumber("1.x.3"));
        Assert.Equal(0UL, StringHelper.GetVersionNumber(null));
    }
}
