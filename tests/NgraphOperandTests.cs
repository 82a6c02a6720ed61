/*
 * Checks how NgraphOperand takes its number and its text from an NgraphToken or from plain text,
 * and how its formatting and parsing follow the current culture. The constructor sets the culture
 * to invariant and Dispose puts back the saved one, so each test starts from the same culture and
 * a test that switches culture doesn't affect the others.
 */
using System;
using System.Globalization;
using NgraphParser;
using Xunit;

public class NgraphOperandTests : IDisposable
{
    /// <summary>
    /// Saved when the instance is built, before the constructor changes the culture.
    /// </summary>
    private readonly CultureInfo saved = CultureInfo.CurrentCulture;

    public NgraphOperandTests()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    public void Dispose()
    {
        CultureInfo.CurrentCulture = saved;
    }

    [Fact]
    public void OperandsFromEachKindOfToken()
    {
        var constant = new NgraphOperand(new NgraphToken(ElementType.Constant, "7", 7));
        var hex = new NgraphOperand(new NgraphToken(ElementType.HexLiteral, "0x10", 16));
        var text = new NgraphOperand(new NgraphToken(ElementType.Literal, "2.5", double.NaN));
        var nul = new NgraphOperand(new NgraphToken(ElementType.Literal, null, 0, true));

        Assert.Equal(7, constant.NumValue);
        Assert.Equal("0x10", hex.StrValue);
        Assert.Equal(16, hex.NumValue);
        // A Literal's text is parsed for its number; the token's NaN is not used.
        Assert.Equal(2.5, text.NumValue);
        Assert.True(double.IsNaN(nul.NumValue));
    }

    [Fact]
    public void HexLiteralWithANaNValueStaysNonNumeric()
    {
        var bad = new NgraphOperand(new NgraphToken(ElementType.HexLiteral, "0xZZ", double.NaN));
        Assert.Equal("0xZZ", bad.StrValue);
        Assert.True(double.IsNaN(bad.NumValue));
    }

    [Fact]
    public void TextThatDoesNotParseIsNaN()
    {
        // The text abc doesn't parse, so the token's 9 is ignored and NumValue is NaN.
        var word = new NgraphOperand(new NgraphToken(ElementType.Literal, "abc", 9));
        Assert.Equal("abc", word.StrValue);
        Assert.True(double.IsNaN(word.NumValue));
    }

    [Fact]
    public void SetDoubleAfterStringFormatsTheNumberInTheCurrentCulture()
    {
        var op = new NgraphOperand("hello");
        // Setting a number turns the string operand into a numeric one.
        op.SetValue(1.5);
        Assert.False(op.IsString);
        Assert.Equal("1.5", op.StrValue);

        // StrValue is formatted when read: it gives 1.5 under invariant and 1,5 for the same value
        // under de-DE, and under de-DE the text 2,5 parses as 2.5.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal("1,5", op.StrValue);
        Assert.Equal(2.5, new NgraphOperand("2,5").NumValue);
    }
}
