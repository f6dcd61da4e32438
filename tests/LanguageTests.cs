/*
 * Checks that LanguageManager.Init switches label tables by language code, so GetLabel returns
 * English or Hungarian text, and a placeholder text for an unknown id.
 */
using Xunit;

public class LanguageTests
{
    [Fact]
    public void ReadsLabelsOfBothLanguagesAndDefaultsForUnknownIds()
    {
        LanguageManager.Instance.Init("en");
        Assert.Equal("Go to field $!", LanguageManager.Instance.GetLabel("cameraJump"));
        LanguageManager.Instance.Init("hu");
        Assert.Equal("Lépj vissza $ mezőt!", LanguageManager.Instance.GetLabel("cameraBackward"));
        Assert.Equal("nincs felvitt szövegcimke", LanguageManager.Instance.GetLabel("nothing"));
    }
}
