/*
 * Checks MultiLineComparisionHelper.Compare, which returns null on a match and otherwise returns
 * an error naming the command and the subject text.
 */
using DevExpress.EasyTest.Framework;
using Xunit;

public class MultiLineComparisionTests {
    [Theory]
    [InlineData(" Message = Hello", "Hello", null)]
    [InlineData(" Message = \uFF21B", "AB", null)]
    [InlineData(" Message = Hello", "Bye", "HandleDialog: Incorrect 'Message' dialog message (expected value: 'Hello', actual value: 'Bye')")]
    [InlineData(" Message != Hello", "Hello", "HandleDialog: The 'Message' dialog message should not be equal to 'Hello'")]
    [InlineData(" Message[1] = b", "a\r\n b \r\nc", null)]
    [InlineData(" Message[3] = b", "a\nb", "HandleDialog: Incorrect index (the 'Message' dialog message does not contain row 3)")]
    public void CompareChecksValueLineAndInequality(string line, string actual, string error) {
        // Row indexes start at zero: row 1 of "a\r\n b \r\nc" is " b ", which matches "b" after
        // trimming, and row 3 of a two-line text is out of range; a full-width letter matches its
        // ASCII form.
        Assert.Equal(error, new MultiLineComparisionHelper().Compare("HandleDialog", new Parameter(line, null), actual, "dialog message"));
    }
}
