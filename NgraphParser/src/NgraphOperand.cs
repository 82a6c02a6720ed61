/*
 * Holds one operand value as text, as a number or as null, and parses text to a double whenever it
 * can. Values come from the constructors, from SetValue or from a parser token. When parsing
 * fails, NumValue is NaN, and StrValue falls back to formatting the number for non-string
 * operands.
 */
namespace NgraphParser
{
    public class NgraphOperand
    {
        private bool isString;
        private bool isNumeric;
        private bool isNull;
        private string strValue;
        private string fieldName;
        private double numValue;

        public NgraphOperand(string value)
        {
            SetValue(value);
        }

        public NgraphOperand(double value)
        {
            SetValue(value);
        }

        /// <summary>
        /// Picks the value kind from the token: constants are purely numeric, hex literals keep
        /// both text and number, null tokens carry neither, and all others are text that is parsed
        /// if possible.
        /// </summary>
        public NgraphOperand(NgraphToken token)
        {
            isNull = false;
            
            if (token.ElementType == ElementType.Constant) { 
                //We are parsing a number directly.
                isString = false;
                this.numValue = token.ConstValue;
                isNumeric = true;
                return;
                }
            
            
            // The hex literal's text is kept as is, and its numeric value comes from the token's
            // ConstValue; a NaN ConstValue leaves the operand non-numeric.
            if (token.ElementType == ElementType.HexLiteral)
            {
                isString = true;
                strValue = token.StrValue;
                this.numValue = token.ConstValue;
                if (!double.IsNaN(token.ConstValue))
                    isNumeric = true;
            }
            else
            {

                if (token.IsNull)
                {
                    // A null operand is neither string nor numeric, and NumValue reads NaN.
                    isNull = true; isNumeric = false; isString = false; numValue = double.NaN;
                    return;
                }

                isString = true;
                strValue = token.StrValue;

                // Parsing uses the current culture, so "3.5" gives 3.5 where the decimal separator
                // is a dot, while "abc" gives NaN.
                if (double.TryParse(strValue, out numValue))
                    isNumeric = true;
                else
                    numValue = double.NaN;
            }
        }

        public void SetValue(string value)
        {
            isNull = false;
            strValue = value;
            isString = true;
            if (double.TryParse(strValue, out numValue))
                isNumeric = true;
            else
                numValue = double.NaN;
        }

        /// <summary>
        /// Clears the string flag, so StrValue then formats this number instead of returning old
        /// text.
        /// </summary>
        public void SetValue(double value)
        {
            isNull = false;
            numValue = value;
            isString = false;
            isNumeric = true;
        }

        public bool IsString
        {
            get
            {
                return isString;
            }
        }

        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                fieldName = value;
            }
        }

        public string StrValue
        {
            get
            {
                if (!isString)
                    return numValue.ToString();

                return strValue;
            }
        }

        public double NumValue
        {
            get
            {
                return numValue;
            }
        }
    }
}
