using System;
using NgraphParser;

// Makes operands from a string, a double and a token of each kind, and prints what they read as.
public static class Program
{
    public static void Main()
    {
        Print("string \"12.5\"", new NgraphOperand("12.5"));
        Print("string \"abc\"", new NgraphOperand("abc"));
        Print("double 3.25", new NgraphOperand(3.25));
        Print("Constant token", new NgraphOperand(new NgraphToken(ElementType.Constant, "7", 7)));
        Print("HexLiteral token", new NgraphOperand(new NgraphToken(ElementType.HexLiteral, "0xFF", 255)));
        Print("Literal token", new NgraphOperand(new NgraphToken(ElementType.Literal, "42", double.NaN)));
        Print("null token", new NgraphOperand(new NgraphToken(ElementType.Literal, null, double.NaN, true)));
    }

    private static void Print(string what, NgraphOperand operand)
    {
        Console.WriteLine("{0}: StrValue={1} NumValue={2} IsString={3}", what, operand.StrValue ?? "(null)", operand.NumValue, operand.IsString);
    }
}
