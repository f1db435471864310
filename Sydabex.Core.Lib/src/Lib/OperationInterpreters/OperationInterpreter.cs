/*
 * Evaluates a formula in one recursive-descent pass without building a tree: each Parse method
 * handles one precedence level and calls the next tighter one, from or, and, not and comparison
 * through + and -, then * / and %, then unary signs and ^, down to ParsePrimary. All of them share
 * the cursor _position into _expression and compute values as they read. The constructor fixes the
 * text and orders the parameters; Evaluate resets the cursor and EmptyVariables, reads the whole
 * text and rejects anything left over. ToNumber and ToBoolean do the conversions to number and
 * truth value and are public.
 */
namespace Sydabex.Core.Lib.OperationInterpreters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Sydabex.Core.Lib.Exceptions;

    /// <summary>
    /// Evaluates a formula over named parameters. The formula knows numbers ("1.5", "2e-3"),
    /// quoted texts ('a' or "a"), true, false, null, parameters by name (e.g. "@Nominal" or
    /// "@calculatorType(X)"), the operators + - * / % ^, = == != &lt;&gt; &lt; &lt;= &gt; &gt;=,
    /// and/&amp;&amp;, or/||, not/!, parentheses and the functions abs, sqrt, pow, min, max,
    /// round(x[, digits]), floor, ceiling, truncate, log(x[, base]), log10, exp and
    /// if(condition, then, else). A missing number makes the arithmetic result null; a comparison
    /// with null is false. Names of parameters used without a value are kept in EmptyVariables.
    /// </summary>
    public class OperationInterpreter
    {
        /// <summary>
        /// Never null: the constructor turns a null expression into an empty one, which Evaluate
        /// then rejects as an unexpected end.
        /// </summary>
        private readonly string _expression;
        private readonly List<OperationInterpreterParameter> _parameters;
        /// <summary>
        /// Kept on the instance and cleared at the start of each Evaluate, so it reflects only the
        /// latest evaluation.
        /// </summary>
        private readonly List<string> _emptyVariables = new List<string>();
        /// <summary>
        /// Each parse method leaves this just past the text it consumed. Evaluate resets it and the
        /// empty-variable list, so one instance can run only one Evaluate at a time.
        /// </summary>
        private int _position;

        /// <summary>
        /// Parameters with a null or empty name are dropped; the rest are later matched ignoring
        /// case in MatchParameter.
        /// </summary>
        public OperationInterpreter(string expression, IEnumerable<OperationInterpreterParameter> parameters)
        {
            _expression = expression ?? string.Empty;
            // Longest names first, so "@Span2" is not read as "@Span" followed by "2".
            _parameters = (parameters ?? Enumerable.Empty<OperationInterpreterParameter>())
                .Where(item => !string.IsNullOrEmpty(item.Name))
                .OrderByDescending(item => item.Name.Length)
                .ToList();
        }

        /// <summary>
        /// Parameters the formula used that have no value, in order of first use.
        /// </summary>
        public IReadOnlyList<string> EmptyVariables => _emptyVariables;

        /// <summary>
        /// The value of the formula: null, a double, a string or a bool.
        /// </summary>
        public object Evaluate()
        {
            _position = 0;
            _emptyVariables.Clear();

            // An empty or all-blank expression fails inside ParsePrimary with an unexpected-end
            // error.
            var result = ParseOr();
            SkipSpaces();
            // Text left after a complete formula is an error: in '1 2' the formula ends after 1
            // and the '2' at position 3 is reported.
            if (_position < _expression.Length)
            {
                throw new OperationInterpreterException($"Unexpected '{_expression[_position]}' at position {_position + 1} in '{_expression}'.", _expression);
            }

            return result;
        }

        public static double? ToNumber(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case double number:
                    return number;
                case bool flag:
                    return flag ? 1d : 0d;
                case string text:
                    if (string.IsNullOrWhiteSpace(text)) return null;
                    if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed)) return parsed;
                    throw new OperationInterpreterException($"'{text}' is not a number.");
                default:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Text is first tried as true or false, ignoring case and surrounding spaces, then as a
        /// number that is true when not zero: '1' is true, '0' and blank text are false, and other
        /// text throws through ToNumber.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case bool flag:
                    return flag;
                case string text:
                    if (bool.TryParse(text.Trim(), out var parsed)) return parsed;
                    return ToNumber(text).GetValueOrDefault() != 0d;
                default:
                    return ToNumber(value).GetValueOrDefault() != 0d;
            }
        }

        private object ParseOr()
        {
            var left = ParseAnd();
            // Both operands are always parsed and evaluated, because the cursor must move past the
            // right side; so 'true or 1/0' still throws for the division. Once an operator is
            // applied the result is a bool.
            while (MatchOperator("||") || MatchWord("or"))
            {
                var right = ParseAnd();
                left = ToBoolean(left) || ToBoolean(right);
            }

            return left;
        }

        private object ParseAnd()
        {
            var left = ParseNot();
            // As with or, the right side is always evaluated and the result becomes a bool.
            while (MatchOperator("&&") || MatchWord("and"))
            {
                var right = ParseNot();
                left = ToBoolean(left) && ToBoolean(right);
            }

            return left;
        }

        private object ParseNot()
        {
            SkipSpaces();
            // The condition groups as (a '!' not followed by '=' that MatchOperator takes) or the
            // word not, so a '!' before '=' is left for '!='. Not binds looser than comparison, so
            // 'not @a = 1' negates the whole comparison, and it recurses, so 'not not x' works.
            if ((Peek() == '!' && PeekAt(1) != '=') && MatchOperator("!") || MatchWord("not"))
            {
                return !ToBoolean(ParseNot());
            }

            return ParseComparison();
        }

        private object ParseComparison()
        {
            var left = ParseAdditive();
            // Two-character operators are tried before their one-character prefixes. Only one
            // comparison is taken: in '1 < 2 < 3' the first gives true and the remaining '< 3' is
            // left unparsed, which Evaluate then reports as unexpected.
            foreach (var op in new[] { "==", "!=", "<>", "<=", ">=", "=", "<", ">" })
            {
                if (!MatchOperator(op)) continue;

                var right = ParseAdditive();
                return Compare(left, right, op);
            }

            return left;
        }

        private object ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                // Worked cases: '5' + 1 is 6 because '5' parses as a number, 'a' + 1 is 'a1', and
                // 'a' + @x with a null @x is 'a', since null converts to empty text.
                if (MatchOperator("+"))
                {
                    var right = ParseMultiplicative();
                    // A text operand that is not a number makes "+" join the texts.
                    left = IsText(left) || IsText(right)
                        ? (object)(Convert.ToString(left, CultureInfo.InvariantCulture) + Convert.ToString(right, CultureInfo.InvariantCulture))
                        : Arithmetic(left, right, (a, b) => a + b);
                }
                else if (MatchOperator("-"))
                {
                    // Subtraction is always numeric, so text that is not a number on either side
                    // throws in ToNumber.
                    var right = ParseMultiplicative();
                    left = Arithmetic(left, right, (a, b) => a - b);
                }
                else
                {
                    return left;
                }
            }
        }

        private object ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (MatchOperator("*"))
                {
                    left = Arithmetic(left, ParseUnary(), (a, b) => a * b);
                }
                else if (MatchOperator("/"))
                {
                    // The zero check runs only once both sides are numbers: Arithmetic returns
                    // null first if either is missing, so '@x / 0' with a null @x gives null,
                    // while '1 / 0' throws instead of giving infinity.
                    left = Arithmetic(left, ParseUnary(), (a, b) => b == 0d ? throw DivisionByZero() : a / b);
                }
                else if (MatchOperator("%"))
                {
                    // This is the floating-point remainder, which keeps the left operand's sign: 7
                    // % 3 is 1 and -7 % 3 is -1.
                    left = Arithmetic(left, ParseUnary(), (a, b) => b == 0d ? throw DivisionByZero() : a % b);
                }
                else
                {
                    return left;
                }
            }
        }

        private object ParseUnary()
        {
            // Unary minus sits above ^ in this chain, so '-2^2' is -(2^2) = -4; a null operand
            // stays null.
            if (MatchOperator("-"))
            {
                var operand = ToNumber(ParseUnary());
                return operand.HasValue ? (object)(-operand.Value) : null;
            }

            // Unary plus only converts: +'3' gives the number 3 and +true gives 1.
            if (MatchOperator("+"))
            {
                return ToNumber(ParseUnary());
            }

            return ParsePower();
        }

        private object ParsePower()
        {
            var left = ParsePrimary();
            // The exponent is parsed through ParseUnary, so it may carry a sign: '2^-1' is 0.5.
            if (MatchOperator("^"))
            {
                // Right associative: 2^3^2 is 2^9.
                var right = ParseUnary();
                return Arithmetic(left, right, Math.Pow);
            }

            return left;
        }

        private object ParsePrimary()
        {
            SkipSpaces();
            if (_position >= _expression.Length)
            {
                throw new OperationInterpreterException($"Unexpected end of '{_expression}'.", _expression);
            }

            var current = _expression[_position];

            // Parentheses restart at the loosest level, so any full formula may appear inside; a
            // missing ')' throws in Expect.
            if (current == '(')
            {
                _position++;
                var value = ParseOr();
                Expect(')');
                return value;
            }

            // A leading '.' also starts a number ('.5'); signs are not part of a number and come
            // from ParseUnary.
            if (char.IsDigit(current) || current == '.')
            {
                return ParseNumber();
            }

            // Either quote starts a text literal, which ends at the next quote of the same kind.
            if (current == '\'' || current == '"')
            {
                return ParseText(current);
            }

            // Parameters are tried before literals and functions, so a supplied parameter whose
            // name spells true, false, null or a function name is read as that parameter.
            var parameter = MatchParameter();
            if (parameter != null)
            {
                // A parameter without a value is still returned, as null, and its name is recorded
                // only once however often it appears.
                if (parameter.Value == null && !_emptyVariables.Contains(parameter.Name))
                {
                    _emptyVariables.Add(parameter.Name);
                }

                return parameter.Value;
            }

            // Anything name-like that is not a supplied parameter is scanned over letters, digits,
            // '_' and '.'. A name starting with '@' is always an unknown variable here:
            // '@calculatorType(X)' with no matching parameter stops at '(' and fails as
            // '@calculatorType'.
            if (current == '@' || char.IsLetter(current) || current == '_')
            {
                var start = _position;
                _position++;
                while (_position < _expression.Length && (char.IsLetterOrDigit(_expression[_position]) || _expression[_position] == '_' || _expression[_position] == '.'))
                {
                    _position++;
                }

                var name = _expression.Substring(start, _position - start);
                if (current != '@')
                {
                    // Literals are matched ignoring case, so TRUE and Null work.
                    if (name.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                    if (name.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
                    if (name.Equals("null", StringComparison.OrdinalIgnoreCase)) return null;

                    SkipSpaces();
                    // A bare name followed by '(', with spaces allowed between, is a function
                    // call; any other bare name fails below.
                    if (Peek() == '(')
                    {
                        _position++;
                        return CallFunction(name, ParseArguments());
                    }
                }

                throw new OperationInterpreterException($"Unknown variable '{name}'.", _expression);
            }

            throw new OperationInterpreterException($"Unexpected '{current}' at position {_position + 1} in '{_expression}'.", _expression);
        }

        private List<object> ParseArguments()
        {
            var arguments = new List<object>();
            SkipSpaces();
            // Empty parentheses give no arguments, which CheckCount then rejects for every known
            // function, since each needs at least one.
            if (Peek() == ')')
            {
                _position++;
                return arguments;
            }

            while (true)
            {
                // Each argument is evaluated as it is parsed, before the function runs.
                arguments.Add(ParseOr());
                SkipSpaces();
                if (Peek() == ',')
                {
                    _position++;
                    continue;
                }

                Expect(')');
                return arguments;
            }
        }

        private static object CallFunction(string name, List<object> arguments)
        {
            // Function names match ignoring case, so ABS(-2) works.
            switch (name.ToLowerInvariant())
            {
                // Both branches are already evaluated when if runs, so 'if(@x = 0, 0, 1/@x)' still
                // throws a division by zero when @x is 0; the condition only picks which value to
                // return.
                case "if":
                    CheckCount(name, arguments, 3, 3);
                    return ToBoolean(arguments[0]) ? arguments[1] : arguments[2];
                case "abs":
                    return Unary(name, arguments, Math.Abs);
                case "sqrt":
                    return Unary(name, arguments, Math.Sqrt);
                case "floor":
                    return Unary(name, arguments, Math.Floor);
                case "ceiling":
                    return Unary(name, arguments, Math.Ceiling);
                case "truncate":
                    return Unary(name, arguments, Math.Truncate);
                case "log10":
                    return Unary(name, arguments, Math.Log10);
                case "exp":
                    return Unary(name, arguments, Math.Exp);
                case "pow":
                    CheckCount(name, arguments, 2, 2);
                    return Arithmetic(arguments[0], arguments[1], Math.Pow);
                case "log":
                    CheckCount(name, arguments, 1, 2);
                    // log(x) is the natural logarithm; log(x, b) uses base b, so log(8, 2) is 3.
                    return arguments.Count == 1
                        ? Unary(name, arguments, Math.Log)
                        : Arithmetic(arguments[0], arguments[1], Math.Log);
                case "round":
                    CheckCount(name, arguments, 1, 2);
                    // Midpoints round away from zero: round(2.5) is 3 and round(-2.5) is -3. A
                    // second argument is truncated to int, so round(3.14159, 2.9) rounds to 2
                    // digits and gives 3.14.
                    return arguments.Count == 1
                        ? Unary(name, arguments, value => Math.Round(value, MidpointRounding.AwayFromZero))
                        : Arithmetic(arguments[0], arguments[1], (value, digits) => Math.Round(value, (int)digits, MidpointRounding.AwayFromZero));
                case "min":
                case "max":
                    CheckCount(name, arguments, 1, int.MaxValue);
                    // One missing argument makes the result null, and text that is not a number
                    // throws in ToNumber; min(3, 1, 2) gives 1.
                    var numbers = arguments.Select(ToNumber).ToList();
                    if (numbers.Any(item => !item.HasValue)) return null;
                    return name.Equals("min", StringComparison.OrdinalIgnoreCase) ? numbers.Min() : numbers.Max();
                default:
                    throw new OperationInterpreterException($"Unknown function '{name}'.");
            }
        }

        private static object Unary(string name, List<object> arguments, Func<double, double> function)
        {
            CheckCount(name, arguments, 1, 1);
            var value = ToNumber(arguments[0]);
            return value.HasValue ? (object)function(value.Value) : null;
        }

        private static void CheckCount(string name, List<object> arguments, int min, int max)
        {
            if (arguments.Count < min || arguments.Count > max)
            {
                throw new OperationInterpreterException($"Wrong number of arguments for '{name}'.");
            }
        }

        /// <summary>
        /// Used by the binary operators and two-argument functions: both sides go through ToNumber
        /// first, and a null on either side returns null without calling the operation.
        /// </summary>
        private static object Arithmetic(object left, object right, Func<double, double, double> operation)
        {
            var a = ToNumber(left);
            var b = ToNumber(right);
            if (!a.HasValue || !b.HasValue) return null;

            return operation(a.Value, b.Value);
        }

        /// <summary>
        /// A string counts as text only when it does not parse as a number, so '12' and '1e3' act
        /// as numbers in + and comparisons, while blank text counts as text.
        /// </summary>
        private static bool IsText(object value)
        {
            return value is string text && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        private static object Compare(object left, object right, string op)
        {
            // With nulls, = is true only for null = null, != and <> are true only when exactly one
            // side is null, and every ordering operator is false.
            if (left == null || right == null)
            {
                // Only equality can hold with a missing value: null = null.
                var bothNull = left == null && right == null;
                return op == "=" || op == "==" ? bothNull : (op == "!=" || op == "<>") && !bothNull;
            }

            int comparison;
            // Text wins over numbers: if either side is non-numeric text both are compared as
            // text, ordinally and ignoring case, so 'abc' = 'ABC' is true and 'b' > 'A' is true.
            if (IsText(left) || IsText(right))
            {
                comparison = string.Compare(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            }
            else if (left is bool || right is bool)
            {
                // A bool against a number compares truth values, so 'true = 2' is true because 2
                // is not zero.
                comparison = ToBoolean(left).CompareTo(ToBoolean(right));
            }
            else
            {
                // Numeric text reaches this branch as a number, so '10' = 10 is true.
                comparison = ToNumber(left).GetValueOrDefault().CompareTo(ToNumber(right).GetValueOrDefault());
            }

            switch (op)
            {
                case "=":
                case "==":
                    return comparison == 0;
                case "!=":
                case "<>":
                    return comparison != 0;
                case "<":
                    return comparison < 0;
                case "<=":
                    return comparison <= 0;
                case ">":
                    return comparison > 0;
                // Only the eight operators tried in ParseComparison arrive here, so the default
                // case is >=.
                default:
                    return comparison >= 0;
            }
        }

        private OperationInterpreterParameter MatchParameter()
        {
            foreach (var parameter in _parameters)
            {
                // Names compare ignoring case, in the longest-first order set by the constructor.
                if (string.Compare(_expression, _position, parameter.Name, 0, parameter.Name.Length, StringComparison.OrdinalIgnoreCase) != 0) continue;

                // A name must not run on into more letters ("@Span" inside "@Spanish").
                var end = _position + parameter.Name.Length;
                var last = parameter.Name[parameter.Name.Length - 1];
                // The check applies only when the name ends in a letter or digit, so a name ending
                // in ')' such as '@calculatorType(X)' may be followed directly by anything.
                if (end < _expression.Length && char.IsLetterOrDigit(last) && (char.IsLetterOrDigit(_expression[end]) || _expression[end] == '_')) continue;

                _position = end;
                return parameter;
            }

            return null;
        }

        private object ParseNumber()
        {
            var start = _position;
            // Digits and dots are taken greedily, so '1.2.3' is read whole and then fails to
            // parse.
            while (_position < _expression.Length && (char.IsDigit(_expression[_position]) || _expression[_position] == '.'))
            {
                _position++;
            }

            // An exponent is taken only when digits follow the e and its optional sign: '2e-3' is
            // 0.002, while in '2e' the number ends at 2 and the 'e' is left for the caller.
            if (_position < _expression.Length && (_expression[_position] == 'e' || _expression[_position] == 'E'))
            {
                var exponent = _position + 1;
                if (exponent < _expression.Length && (_expression[exponent] == '+' || _expression[exponent] == '-')) exponent++;
                if (exponent < _expression.Length && char.IsDigit(_expression[exponent]))
                {
                    _position = exponent;
                    while (_position < _expression.Length && char.IsDigit(_expression[_position])) _position++;
                }
            }

            var text = _expression.Substring(start, _position - start);
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            {
                throw new OperationInterpreterException($"'{text}' is not a number.", _expression);
            }

            return value;
        }

        private object ParseText(char quote)
        {
            // There is no escape sequence: the text ends at the next matching quote, so a single
            // quote can appear only inside double quotes, as in "it's".
            var end = _expression.IndexOf(quote, _position + 1);
            if (end < 0)
            {
                throw new OperationInterpreterException($"Missing closing {quote} in '{_expression}'.", _expression);
            }

            var text = _expression.Substring(_position + 1, end - _position - 1);
            _position = end + 1;
            return text;
        }

        private bool MatchOperator(string op)
        {
            SkipSpaces();
            // Matching is exact and case-sensitive, and leading spaces are skipped even when
            // nothing matches.
            if (string.CompareOrdinal(_expression, _position, op, 0, op.Length) != 0) return false;

            // "<" must not take the first half of "<=" or "<>", and "=" not the first half of "==".
            if (op.Length == 1 && "<>=!".IndexOf(op[0]) >= 0 && (PeekAt(1) == '=' || (op == "<" && PeekAt(1) == '>'))) return false;

            _position += op.Length;
            return true;
        }

        private bool MatchWord(string word)
        {
            SkipSpaces();
            var end = _position + word.Length;
            if (string.Compare(_expression, _position, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            // The word must end at a character that cannot continue a name, so 'or' does not match
            // the start of 'order'.
            if (end < _expression.Length && (char.IsLetterOrDigit(_expression[end]) || _expression[end] == '_')) return false;

            _position = end;
            return true;
        }

        private void Expect(char expected)
        {
            SkipSpaces();
            if (Peek() != expected)
            {
                throw new OperationInterpreterException($"Missing '{expected}' in '{_expression}'.", _expression);
            }

            _position++;
        }

        private char Peek() => PeekAt(0);

        /// <summary>
        /// Past the end it returns '\0', which matches none of the characters callers look for, so
        /// lookahead needs no bounds checks.
        /// </summary>
        private char PeekAt(int offset)
        {
            var index = _position + offset;
            return index < _expression.Length ? _expression[index] : '\0';
        }

        private void SkipSpaces()
        {
            while (_position < _expression.Length && char.IsWhiteSpace(_expression[_position])) _position++;
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so it can sit inside the throw
        /// expressions of the / and % lambdas.
        /// </summary>
        private OperationInterpreterException DivisionByZero()
        {
            return new OperationInterpreterException("Division by zero.", _expression);
        }
    }
}
