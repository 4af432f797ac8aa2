/*
 * Exercises CATXMLUtilities: ID encoding round trips, text width and truncation with the ten-pixel
 * Font, and menu rendering of the Menu model, including an empty submenu.
 */
using System;
using com.quavanex.catjdialog.catjdgxml;
using Xunit;

public class UtilitiesTests
{
    [Fact]
    public void IDsAreEncodedSoThatSeparatorsInsideAnIDSurvive()
    {
        // The IDs hold "/", ";" and "_" on purpose, so that the encoding has to escape separators
        // and its own escape character.
        String[][] paths = { new[] { "a/b", "c;d" }, new[] { "e_f" } };
        String encoded = CATXMLUtilities.encodeIDPathArray(paths);
        // Two pieces mean that only the separator between the two paths is a raw ";", and the ";"
        // inside "c;d" was encoded.
        Assert.Equal(2, encoded.Split(';').Length);
        Assert.Equal(paths, CATXMLUtilities.decodeIDPathArray(encoded));
        Assert.Equal(new[] { "x y", "z" }, CATXMLUtilities.decodeIDArray(CATXMLUtilities.encodeIDArray(new[] { "x y", "z" })));
        Assert.Equal(new[] { "r", "s" }, CATXMLUtilities.decodeIDPath(CATXMLUtilities.encodeIDPath(new[] { "r", "s" })));
        // The escape character is itself escaped, so an ID containing "_" decodes back unchanged.
        Assert.Equal("_21", CATXMLUtilities.encodeID("_"));
    }

    [Fact]
    public void TextWidthAndTruncation()
    {
        Font font = new Font();
        Assert.Equal(30, CATXMLUtilities.getWidthInPixels("abc", font));
        Assert.Equal(40, CATXMLUtilities.getAverageWidthInPixels(4, font));
        // At 40 pixels, two characters plus the two-character ellipsis fit: (2 + 2) × 10 = 40.
        Assert.Equal("ab..", CATXMLUtilities.truncate("abcdef", font, 40, ".."));
        // "abcd" already fits 40 pixels exactly, and the test expects null rather than the
        // unchanged text.
        Assert.Null(CATXMLUtilities.truncate("abcd", font, 40, ".."));
    }

    [Fact]
    public void MenuRendersSeparatorsSubmenusChecksAndDisabledItemsAndDropsEmptyMenus()
    {
        java.io.StringWriter writer = new java.io.StringWriter();
        // With no indent, streamNode writes no whitespace, which lets the expected string be
        // compared exactly.
        CATXMLMenuModelHelper.renderMenu(new Menu(), null, null).streamNode(writer);
        // The empty submenu none is left out of the root. The separator item becomes a Separator
        // element, and only check gets Check, only off gets Enable="false".
        Assert.Equal("<Menu><Item ID=\"open\" Label=\"Lopen\" Img=\"open.png\"/><Separator b=\"b\"/><Menu ID=\"more\" Label=\"Lmore\"><Item ID=\"check\" Label=\"Lcheck\" Check=\"true\"/><Item ID=\"off\" Label=\"Loff\" Enable=\"false\"/></Menu></Menu>", writer.ToString());
        // Rendering the empty submenu itself gives null.
        Assert.Null(CATXMLMenuModelHelper.renderMenu(new Menu(), "none", null));
    }
}
