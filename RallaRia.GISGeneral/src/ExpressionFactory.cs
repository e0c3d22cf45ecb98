/*
 * Builds typed expression and aggregate objects from columns and untyped expressions. Each builder
 * tests the CLR type reported in DataType against an if-else chain of supported types and creates
 * the matching generic class with its calculator. Arithmetic builders first rank both operand
 * types through GetHigherRankType and GetDataTypeRank, then bring operands to the winning type
 * with GetTypeSafeExpression; aggregate builders wrap a single expression. All methods are static
 * and share no state. Each cast assumes the operand's runtime type implements IExpression of its
 * reported DataType, and a type with no branch throws.
 */
using System;

namespace RallaRia.GISGeneral
{
    public class ExpressionFactory
    {
        /// <summary>
        /// Maps a column's CLR type to the matching typed SimpleValue; any other type throws, so a
        /// new column type needs a branch here.
        /// </summary>
        public static IExpression GetSimpleExpression(SpatialColumnBase col)
        {
            // Checked before DataType is read, so a null column gives ArgumentNullException naming
            // the parameter rather than a NullReferenceException.
            if (col == null)
            {
                throw new ArgumentNullException("col");
            }
            IExpression retValue;
            // Read once and compared by exact Type identity, so a nullable type such as int?
            // matches no branch and reaches the throw.
            Type dataType = col.DataType;
            if (dataType == typeof(double))
            {
                retValue = new SimpleValue<double>(col);
            }
            else if (dataType == typeof(int))
            {
                retValue = new SimpleValue<int>(col);
            }
            else if (dataType == typeof(float))
            {
                retValue = new SimpleValue<float>(col);
            }
            else if (dataType == typeof(string))
            {
                retValue = new SimpleValue<string>(col);
            }
            else if (dataType == typeof(long))
            {
                retValue = new SimpleValue<long>(col);
            }
            else if (dataType == typeof(DateTime))
            {
                retValue = new SimpleValue<DateTime>(col);
            }
            else if (dataType == typeof(decimal))
            {
                retValue = new SimpleValue<decimal>(col);
            }
            else if (dataType == typeof(Guid))
            {
                retValue = new SimpleValue<Guid>(col);
            }
            else if (dataType == typeof(System.Int16))
            {
                retValue = new SimpleValue<System.Int16>(col);
            }
            else if (dataType == typeof(System.Boolean))
            {
                retValue = new SimpleValue<System.Boolean>(col);
            }            
            else
            {
                // Concatenating the Type appends its ToString text, so the message names the
                // unsupported type.
                throw new Exception("add type to methods that convert string to IExpression: " + dataType);
            }
            return retValue;
        }

        /// <summary>
        /// Operands are converted to the winning type where GetTypeSafeExpression supports it; other
        /// mismatches are cast directly and throw. Example: int times long converts the int operand to
        /// IExpression&lt;long&gt;.
        /// </summary>
        public static IExpression GetMultiplicationExpression(IExpression operand1, IExpression operand2)
        {
            IExpression retValue;
            // Ties go to the first operand. Short, bool, DateTime and Guid all rank 0, so the
            // first operand's type wins among them.
            System.Type higherRankType = GetHigherRankType(operand1.DataType, operand2.DataType);
            // Example: an int column times a double column ranks 3 against 10, so double wins.
            // Only the int side is wrapped; the double side comes back unchanged from
            // GetTypeSafeExpression.
            if (higherRankType == typeof(double))
            {                
                // Decimal, int, float and long are converted to double here; any other mismatched
                // type throws NotSupportedException.
                IExpression<double> argument1 = (IExpression<double>)GetTypeSafeExpression(operand1, typeof(double));
                IExpression<double> argument2 = (IExpression<double>)GetTypeSafeExpression(operand2, typeof(double));
                retValue = new Multiplication<double, DoubleCalculator>(argument1, argument2);
            }
            else if (higherRankType == typeof(int))
            {
                // Int wins only against int, string or a rank-0 type. A short operand is converted
                // to int; string, bool, DateTime or Guid paired with int make
                // GetTypeSafeExpression throw NotSupportedException.
                retValue = new Multiplication<int, IntCalculator>((IExpression<int>)GetTypeSafeExpression(operand1, typeof(int)), (IExpression<int>)GetTypeSafeExpression(operand2, typeof(int)));
            }
            else if (higherRankType == typeof(float))
            {
                // Float outranks long, int, string and rank-0 types, but here the operands are
                // cast without conversion, so the cast throws InvalidCastException unless both
                // already implement IExpression<float>.
                retValue = new Multiplication<float, FloatCalculator>((IExpression<float>)operand1, (IExpression<float>)operand2);
            }
            else if (higherRankType == typeof(decimal))
            {
                // Also cast without conversion: decimal outranks float, long and int, so both
                // operands must already implement IExpression<decimal>.
                retValue = new Multiplication<decimal, DecimalCalculator>((IExpression<decimal>)operand1, (IExpression<decimal>)operand2);
            }
            else if (higherRankType == typeof(long))
            {
                // Long wins over int, string and rank-0 types. Example: int times long wraps the
                // int with Convert.ToInt64, while short times long throws NotSupportedException,
                // because only short to int is converted.
                retValue = new Multiplication<long, LongCalculator>((IExpression<long>)GetTypeSafeExpression(operand1, typeof(long)), (IExpression<long>)GetTypeSafeExpression(operand2, typeof(long)));
            }
            else if (higherRankType == typeof(Int16))
            {
                // Reached only when the first operand is short and the second also ranks 0, such
                // as short, bool, DateTime or Guid; both are cast directly to IExpression<Int16>.
                retValue = new Multiplication<Int16, ShortCalculator>((IExpression<Int16>)operand1, (IExpression<Int16>)operand2);
            }
            else if (higherRankType == typeof(string) || higherRankType == typeof(DateTime))
            {
                // This message can only be reached when both ranks are equal and the first operand
                // is string or DateTime.
                throw new InvalidCastException("Cannot use string or a date time in a multiplication expression");
            }
            else
            {
                // Reached when the first operand is bool or Guid and the second also ranks 0.
                throw new Exception("add type to methods that convert string to IExpression: " + higherRankType);
            }
            return retValue;
        }


        /// <summary>
        /// Follows the same type rules as multiplication: operands are converted to the winning type
        /// where GetTypeSafeExpression supports it.
        /// </summary>
        public static IExpression GetDivisionExpression(IExpression operand1, IExpression operand2)
        {
            IExpression retValue;
            // Ranked the same way as multiplication, so the same operand pairs convert or throw,
            // except that DateTime goes to the final branch instead of the string branch.
            System.Type higherRankType = GetHigherRankType(operand1.DataType, operand2.DataType);
            if (higherRankType == typeof(double))
            {
                IExpression<double> argument1 = (IExpression<double>)GetTypeSafeExpression(operand1, typeof(double));
                IExpression<double> argument2 = (IExpression<double>)GetTypeSafeExpression(operand2, typeof(double));
                retValue = new Division<double, DoubleCalculator>(argument1, argument2);
            }
            else if (higherRankType == typeof(int))
            {
                // Int wins only when the other side is int, string or ranks 0. A short is
                // converted to int; any other pairing throws NotSupportedException inside
                // GetTypeSafeExpression.
                retValue = new Division<int, IntCalculator>((IExpression<int>)GetTypeSafeExpression(operand1, typeof(int)), (IExpression<int>)GetTypeSafeExpression(operand2, typeof(int)));
            }
            else if (higherRankType == typeof(float))
            {
                // Cast without conversion, so the cast throws InvalidCastException unless both
                // operands implement IExpression<float>.
                retValue = new Division<float, FloatCalculator>((IExpression<float>)operand1, (IExpression<float>)operand2);
            }
            else if (higherRankType == typeof(decimal))
            {
                // Cast without conversion, so both operands must already implement
                // IExpression<decimal>, even though decimal outranks int and long.
                retValue = new Division<decimal, DecimalCalculator>((IExpression<decimal>)operand1, (IExpression<decimal>)operand2);
            }
            else if (higherRankType == typeof(long))
            {
                // Same rule as multiplication: an int operand is widened with Convert.ToInt64, and
                // a short operand throws NotSupportedException.
                retValue = new Division<long, LongCalculator>((IExpression<long>)GetTypeSafeExpression(operand1, typeof(long)), (IExpression<long>)GetTypeSafeExpression(operand2, typeof(long)));
            }
            else if (higherRankType == typeof(Int16))
            {
                // Only reached when the first operand is short and the second ranks 0; the
                // operands are cast directly.
                retValue = new Division<Int16, ShortCalculator>((IExpression<Int16>)operand1, (IExpression<Int16>)operand2);
            }
            else if (higherRankType == typeof(string))
            {
                // Reached when one side is string and the other is string or ranks 0. For example,
                // short divided by string ranks 0 against 2, so string is chosen.
                throw new InvalidCastException("can not use string in a MUltiplication expression");
            }
            else
            {
                // DateTime, Guid and bool operands end up here because they rank 0 and have no
                // branch.
                throw new Exception("add type to methods that convert string to IExpression: " + higherRankType);
            }
            return retValue;
        }

        public static IExpression GetRecordCountAggregateExpression(IExpression operand1)
        {
            IExpression retValue;
            // Dispatches on the operand's type only to pick RecordCount's type argument; the
            // counted result reports double in every branch.
            Type dataType = operand1.DataType;
            if (dataType == typeof(double))
            {
                retValue = new RecordCount<double>((IExpression<double>)operand1);
            }
            else if (dataType == typeof(int))
            {
                retValue = new RecordCount<int>((IExpression<int>)operand1);
            }
            else if (dataType == typeof(decimal))
            {
                retValue = new RecordCount<decimal>((IExpression<decimal>)operand1);
            }
            else if (dataType == typeof(float))
            {
                retValue = new RecordCount<float>((IExpression<float>)operand1);
            }
            else if (dataType == typeof(long))
            {
                retValue = new RecordCount<long>((IExpression<long>)operand1);
            }
            else if (dataType == typeof(short))
            {
                // Short values are fed through a long-typed wrapper so the count uses a
                // RecordCount over long.
                IExpression<short> expressionShort = (IExpression<short>)operand1;
                // Convert.ToInt32 returns int, which is then widened to long to match the delegate
                // type.
                TypeConvertor<short, long> castedExpressionShort = new TypeConvertor<short, long>(expressionShort, delegate(short val) { return Convert.ToInt32(val); });
                retValue = new RecordCount<long>(castedExpressionShort);
            }                       
            else if (dataType == typeof(System.DateTime))
            {
                retValue = new RecordCount<DateTime>((IExpression<DateTime>)operand1);
            }
            else if (dataType == typeof(string))
            {
                // Strings and dates can be counted although they cannot be summed. Bool, Guid and
                // any other type fall through to ApplicationException.
                retValue = new RecordCount<string>((IExpression<string>)operand1);
            }
            else
            {
                throw new System.ApplicationException("Add type to methods that convert string to IExpression: " + dataType);
            }
            return retValue;
        }

        public static IExpression GetSumAggregateExpression(IExpression operand1)
        {
            IExpression retValue;
            // Each branch casts operand1 to IExpression of the type it reports, so an operand
            // whose runtime type disagrees with its DataType throws InvalidCastException.
            Type dataType = operand1.DataType;
            if (dataType == typeof(double))
            {
                // Example: a double column produces Sum<double, DoubleCalculator>, whose DataType
                // is copied from the argument and so stays double.
                retValue = new Sum<double, DoubleCalculator>((IExpression<double>)operand1);
            }
            else if (dataType == typeof(int))
            {
                retValue = new Sum<int, IntCalculator>((IExpression<int>)operand1);
            }
            else if (dataType == typeof(decimal))
            {
                retValue = new Sum<decimal, DecimalCalculator>((IExpression<decimal>)operand1);
            }
            else if (dataType == typeof(float))
            {
                retValue = new Sum<float, FloatCalculator>((IExpression<float>)operand1);
            }
            else if (dataType == typeof(long))
            {
                retValue = new Sum<long, LongCalculator>((IExpression<long>)operand1);
            }
            else if (dataType == typeof(short))
            {
                // Short is summed as long, so totals beyond the short range do not wrap.
                IExpression<short> expressionShort = (IExpression<short>)operand1;
                TypeConvertor<short, long> castedExpressionShort = new TypeConvertor<short, long>(expressionShort, delegate(short val) { return Convert.ToInt32(val); });
                retValue = new Sum<long, LongCalculator>(castedExpressionShort);

            }
            else if (dataType == typeof(string) || dataType == typeof(System.DateTime))
            {
                // Strings and dates cannot be summed.
                throw new System.InvalidCastException(operand1.DataType + "  in a multiplication expression?");
            }
            else
            {
                // Bool, Guid and any other type not matched above end here.
                throw new System.ApplicationException("Add type to methods that convert string to IExpression: " + dataType);
            }
            return retValue;
        }
        public static IExpression GetMinAggregateExpression(IExpression operand1)
        {
            IExpression retValue;
            Type dataType = operand1.DataType;
            if (dataType == typeof(double))
            {
                retValue = new Min<double, DoubleCalculator>((IExpression<double>)operand1);
            }
            else if (dataType == typeof(int))
            {
                retValue = new Min<int, IntCalculator>((IExpression<int>)operand1);
            }
            else if (dataType == typeof(decimal))
            {
                retValue = new Min<decimal, DecimalCalculator>((IExpression<decimal>)operand1);
            }
            else if (dataType == typeof(float))
            {
                retValue = new Min<float, FloatCalculator>((IExpression< float >)operand1);
            }
            else if (dataType == typeof(long))
            {
                retValue = new Min<long, LongCalculator>((IExpression<long>)operand1);
            }
            else if (dataType == typeof(DateTime))
            {
                // DateTime is supported for Min and Max because DateTimeCalculator supplies the
                // seed bounds.
                retValue = new Min<DateTime, DateTimeCalculator>((IExpression<DateTime>)operand1);
            }
            else if (dataType == typeof(short))
            {
                // Unlike Sum and Avg, short is kept as short with ShortCalculator. A minimum is
                // always one of the input values, so it cannot leave short's range.
                retValue = new Min<short, ShortCalculator>((IExpression<short>)operand1);
            }
            else
            {
                // String, bool and Guid have no branch, so asking for the minimum of a text column
                // throws here.
                throw new Exception(dataType + " needs to be supported");
            }
            return retValue;
        }

        public static IExpression GetMaxAggregateExpression(IExpression operand1)
        {
            IExpression retValue;
            Type dataType = operand1.DataType;
            // Accepts the same list of types as GetMinAggregateExpression, so Min and Max can be
            // used on the same columns.
            if (dataType == typeof(double))
            {
                retValue = new Max<double, DoubleCalculator>((IExpression<double>)operand1);
            }
            else if (dataType == typeof(int))
            {
                retValue = new Max<int, IntCalculator>((IExpression<int>)operand1);
            }
            else if (dataType == typeof(float))
            {
                retValue = new Max<float, FloatCalculator>((IExpression<float>)operand1);
            }
            else if (dataType == typeof(decimal))
            {
                retValue = new Max<decimal, DecimalCalculator>((IExpression<decimal>)operand1);
            }
            else if (dataType == typeof(long))
            {
                retValue = new Max<long, LongCalculator>((IExpression<long>)operand1);
            }
            else if (dataType == typeof(DateTime))
            {
                retValue = new Max<DateTime, DateTimeCalculator>((IExpression<DateTime>)operand1);
            }
            else if (dataType == typeof(System.Int16))
            {
                retValue = new Max<System.Int16, ShortCalculator>((IExpression<System.Int16>)operand1);
            }
            else
            {
                // String, bool and Guid throw here, as in the Min builder.
                throw new Exception(dataType + " needs to be supported");
            }
            return retValue;
        }
        public static IExpression GetAvgAggregateExpression(IExpression operand1)
        {
            IExpression retValue;
            // Each calculator must supply Add and DivideCount, since Avg adds up the non-null
            // values and divides by their count each time its value is read.
            Type dataType = operand1.DataType;
            if (dataType == typeof(double))
            {
                // Example: values 2.0, 3.0 and 7.0 give a running total of 12.0 over three rows,
                // which reads back as 4.0.
                retValue = new Avg<double, DoubleCalculator>((IExpression<double>)operand1);
            }
            else if (dataType == typeof(int))
            {
                retValue = new Avg<int, IntCalculator>((IExpression<int>)operand1);
            }
            else if (dataType == typeof(float))
            {
                retValue = new Avg<float, FloatCalculator>((IExpression<float>)operand1);
            }
            else if (dataType == typeof(long))
            {
                retValue = new Avg<long, LongCalculator>((IExpression<long>)operand1);
            }
            else if (dataType == typeof(decimal))
            {
                retValue = new Avg<decimal, DecimalCalculator>((IExpression<decimal>)operand1);
            }
            else if (dataType == typeof(DateTime))
            {
                // DateTime is averaged through DateTimeCalculator's Add and DivideCount, and the
                // result keeps the DateTime type.
                retValue = new Avg<DateTime, DateTimeCalculator>((IExpression<DateTime>)operand1);
            }
            else if(dataType == typeof(short))
            {
                // Short is averaged as long, so the running total does not overflow at short's
                // range.
                IExpression<short> expressionShort = (IExpression<short>)operand1;
                TypeConvertor<short, long> castedExpressionShort = new TypeConvertor<short, long>(expressionShort, delegate(short val) { return Convert.ToInt32(val); });
                retValue = new Avg<long, LongCalculator>(castedExpressionShort);
            }
            else
            {
                // String, bool and Guid have no branch and throw.
                throw new Exception(dataType + " needs to be supported");
            }
            return retValue;
        }
        /// <summary>
        /// Only SimpleValue instances fit here, because ElapsedTime's constructor takes those
        /// concrete types rather than interfaces.
        /// </summary>
        public static IExpression GetElapsedTimeExpression(IExpression dateTime, IExpression grouping)
        {
            // The "as" casts give null for any other expression type, and ElapsedTime then fails
            // at the first VisitRow.
            return new ElapsedTime(dateTime as SimpleValue<DateTime>, grouping as SimpleValue<Guid>);
        }

        /// <summary>
        /// Supported conversions are decimal, int, float and long to double, int to long and short
        /// to int; any other mismatch throws.
        /// </summary>
        public static IExpression GetTypeSafeExpression(IExpression operand, Type requiredType)
        {
            // A same-type operand comes back as the same instance with no wrapper, so builders can
            // pass every operand through this method.
            if (operand.DataType == requiredType)
            {
                return operand;
            }
            else if (operand.DataType == typeof(int) && requiredType == typeof(double))
            {
                // Each wrapper converts one value at a time as it is read; for example, an int
                // value of 3 is passed on as the double 3.0.
                return new TypeConvertor<int, double>((IExpression<int>)operand, delegate(int val) { return Convert.ToDouble(val); });
            }
            else if (operand.DataType == typeof(float) && requiredType == typeof(double))
            {
                return new TypeConvertor<float, double>((IExpression<float>)operand, delegate(float val) { return Convert.ToDouble(val); });
            }
            else if (operand.DataType == typeof(long) && requiredType == typeof(double))
            {
                return new TypeConvertor<long, double>((IExpression<long>)operand, delegate(long val) { return Convert.ToDouble(val); });
            }
            else if (operand.DataType == typeof(int) && requiredType == typeof(long))
            {
                // Int to long keeps every value exactly; for example, 2147483647 stays 2147483647.
                return new TypeConvertor<int, long>((IExpression<int>)operand, delegate(int val) { return Convert.ToInt64(val); });
            }
            else if (operand.DataType == typeof(short) && requiredType == typeof(int))
            {
                // Short converts only to int; a short required as long or double falls to the
                // final throw.
                return new TypeConvertor<short, int>((IExpression<short>)operand, delegate(short val) { return Convert.ToInt32(val); });
            }
            else if (operand.DataType == typeof(decimal))
            {
                // Decimal converts only to double; any other target throws with the same message
                // as the final branch.
                if (requiredType == typeof(double))
                {
                    IExpression<decimal> expressionDecimal = (IExpression<decimal>)operand;
                    TypeConvertor<decimal, double> castedExpressionDecimal = new TypeConvertor<decimal, double>(expressionDecimal, delegate(decimal val) { return Convert.ToDouble(val); });
                    return castedExpressionDecimal;
                }
                else
                {
                    throw new NotSupportedException(string.Format("add support for type conversion from {0} to {1}:", operand.DataType, requiredType));
                }
            }
            else
            {
                // Reached for every remaining pair, such as double to int, long to int, or bool to
                // any other type.
                throw new NotSupportedException(string.Format("add support for type conversion from {0} to {1}:", operand.DataType, requiredType));
            }
        }
        /// <summary>
        /// Higher means wider; any type not listed ranks 0. Example: decimal is 9 and double is 10,
        /// so double wins.
        /// </summary>
        public static int GetDataTypeRank(Type dataType)
        {
            // Starts at 0, which is the rank for short, bool, DateTime, Guid and every other
            // unlisted type.
            int retValue = 0;
            if (dataType == typeof(double))
            {
                retValue = 10;
            }
            else if (dataType == typeof(decimal))
            {
                retValue = 9;
            }
            else if (dataType == typeof(float))
            {
                retValue = 8;
            }
            else if (dataType == typeof(long))
            {
                retValue = 7;
            }
            else if (dataType == typeof(int))
            {
                // Int ranks below long, float, decimal and double, so pairing int with any of
                // these picks the other type.
                retValue = 3;
            }
            else if (dataType == typeof(string))
            {
                // String ranks above 0 but below int, so string paired with a rank-0 type such as
                // short selects string.
                retValue = 2;
            }
            return retValue;
        }
        public static Type GetHigherRankType(Type dataType1, Type dataType2)
        {
            // Example: long (7) with float (8) gives float, because 7 is less than 8; int with int
            // gives the first type.
            int dataType1Rank = GetDataTypeRank(dataType1);
            int dataType2Rank = GetDataTypeRank(dataType2);
            // Uses >= so the first type wins when the ranks are equal.
            if (dataType1Rank >= dataType2Rank)
            {
                return dataType1;
            }
            else
            {
                return dataType2;
            }
        }


    }
}
