using Xunit;

/// <summary>
/// Rules the jobs rest on, run in-process through the game's own code.
/// </summary>
public class RulesTests
{
    [Theory]
    [InlineData(999.4, "999")]
    [InlineData(1234, "1.23K")]
    [InlineData(12345, "12.3K")]
    [InlineData(123456, "123K")]
    public void GoldIsShortenedToThreeDigitsAndAUnit(double gold, string shown)
    {
        Assert.Equal(shown, GameTools.GoldToString(gold));
    }
}
