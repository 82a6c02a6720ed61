/*
 * Declares token kinds and a token whose kind, text, numeric value and null flag are fixed by the
 * constructor, since every setter is private.
 */
namespace NgraphParser
{
    public enum ElementType
    {
        Constant,
        HexLiteral,
        Literal
    }

    // The data a tokenizer hands over for one element of an expression.
    public class NgraphToken
    {
        /// <summary>
        /// isNull is the only optional argument, and it defaults to false.
        /// </summary>
        public NgraphToken(ElementType elementType, string strValue, double constValue, bool isNull = false)
        {
            ElementType = elementType;
            StrValue = strValue;
            ConstValue = constValue;
            IsNull = isNull;
        }

        public ElementType ElementType { get; private set; }

        public string StrValue { get; private set; }

        public double ConstValue { get; private set; }

        public bool IsNull { get; private set; }
    }
}
