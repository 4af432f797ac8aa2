using System;
using com.quavanex.catjdialog.catjdgxml;
using Xunit;

public class UtilitiesTests
{
    [Fact]
    public void IDsAreEncodedSoThatSeparatorsInsideAnIDSurvive()
    {
        String[][] paths = { new[] { "a/b", "c;d" }, new[] { "e_f" } };
        String encoded = CATXMLUtilities.encodeIDPathArray(paths);
        Assert.Equal(2, encoded.Split(';').Length);
        Assert.Equal(paths, CATXMLUtilities.decodeIDPathArray(encoded));
        Assert.Equal(new[] { "x y", "z" }, CATXMLUtilities.decodeIDArray(CATXMLUtilities.encodeIDArray(new[] { "x y", "z" })));
        Assert.Equal(new[] { "r", "s" }, CATXMLUtilities.decodeIDPath(CATXMLUtilities.encodeIDPath(new[] { "r", "s" })));
        Assert.Equal("_21", CATXMLUtilities.encodeID("_"));
    }
}
