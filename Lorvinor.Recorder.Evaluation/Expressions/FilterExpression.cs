/*
 * Filter expressions over events, as the analysis panel and the converter take them:
 *   Frame.SourceAddress = 1.1.5         Frame.DestinationAddress : [1/2/*, 1/3/4]
 *   Interface != "Routing"              Frame.DestinationName ~ "^Kitchen"
 *   TagList ? dup                       Frame.HopCount >= 5      !Frame.IsValidMessage
 * Operators: = != > >= < <= (compare), ~ !~ (regular expression), ? !? (contains), : !: (element
 * of a set, * matching any address part or text). A path alone tests a yes/no property, "!" negates.
 * Terms combine with && (or "and"), || (or "or") and parentheses; terms on separate lines must all hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Lorvinor.Recorder.Core.Dissector;
using Lorvinor.Recorder.Core.Events;

namespace Lorvinor.Recorder.Evaluation.Expressions
{
    public static class FilterExpression
    {
        private static readonly string[] Operators = { "!=", ">=", "<=", "!~", "!?", "!:", "=", ">", "<", "~", "?", ":" };

        /// <summary>Parses a filter; throws FormatException with the position of the first fault.</summary>
        public static Func<LoggerEvent, bool> Parse(string text)
        {
            var parser = new Parser(text ?? "");
            var result = parser.ParseOr();
            parser.SkipSpace();
            if (!parser.AtEnd)
                throw parser.Error("unexpected '" + parser.Rest + "'");
            return result;
        }

        private sealed class Parser
        {
            private readonly string _text;
            private int _pos;

            public Parser(string text)
            {
                _text = text;
            }

            public bool AtEnd => _pos >= _text.Length;

            public string Rest => _text.Substring(_pos);

            public FormatException Error(string message) => new($"Filter error at {_pos + 1}: {message}");

            public void SkipSpace(bool lines = true)
            {
                while (!AtEnd && char.IsWhiteSpace(_text[_pos]) && (lines || _text[_pos] != '\n'))
                    _pos++;
            }

            private bool Take(string token, bool word = false)
            {
                SkipSpace();
                if (string.Compare(_text, _pos, token, 0, token.Length, StringComparison.OrdinalIgnoreCase) != 0)
                    return false;
                if (word && _pos + token.Length < _text.Length && char.IsLetterOrDigit(_text[_pos + token.Length]))
                    return false;
                _pos += token.Length;
                return true;
            }

            public Func<LoggerEvent, bool> ParseOr()
            {
                var left = ParseAnd();
                while (Take("||") || Take("or", true))
                {
                    var l = left;
                    var right = ParseAnd();
                    left = e => l(e) || right(e);
                }
                return left;
            }

            private Func<LoggerEvent, bool> ParseAnd()
            {
                var left = ParseUnary();
                while (true)
                {
                    SkipSpace(false);
                    bool newLine = !AtEnd && (_text[_pos] == '\n' || _text[_pos] == '\r');
                    if (!(Take("&&") || Take("and", true) || (newLine && !NextIsOrOrEnd())))
                        return left;
                    var l = left;
                    var right = ParseUnary();
                    left = e => l(e) && right(e);
                }
            }

            /// <summary>After a line break: does an "or", a ')' or the end follow (no implicit "and")?</summary>
            private bool NextIsOrOrEnd()
            {
                int save = _pos;
                SkipSpace();
                bool result = AtEnd || _text[_pos] == ')' || Take("||") || Take("or", true);
                _pos = save;
                return result;
            }

            private Func<LoggerEvent, bool> ParseUnary()
            {
                if (Take("!"))
                {
                    var inner = ParseUnary();
                    return e => !inner(e);
                }
                if (Take("("))
                {
                    var inner = ParseOr();
                    if (!Take(")"))
                        throw Error("')' expected");
                    return inner;
                }
                return ParseComparison();
            }

            private Func<LoggerEvent, bool> ParseComparison()
            {
                SkipSpace();
                int start = _pos;
                while (!AtEnd && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '.' || _text[_pos] == '_'))
                    _pos++;
                string path = _text.Substring(start, _pos - start);
                if (path.Length == 0)
                    throw Error("property expected");
                Type type = ResolvePath(path) ?? throw Error("unknown property '" + path + "'");

                SkipSpace();
                string op = Operators.FirstOrDefault(o => string.CompareOrdinal(_text, _pos, o, 0, o.Length) == 0);
                if (op == null)
                    return e => IsTrue(e.GetPropertyValue(path, out _));
                _pos += op.Length;
                SkipSpace();
                string operand = ReadOperand();
                var test = Comparison(op, operand, type);
                return e => test(e.GetPropertyValue(path, out _));
            }

            private string ReadOperand()
            {
                if (AtEnd)
                    throw Error("value expected");
                char c = _text[_pos];
                if (c == '"' || c == '\'')
                {
                    var sb = new StringBuilder();
                    for (_pos++; !AtEnd && _text[_pos] != c; _pos++)
                    {
                        if (_text[_pos] == '\\' && _pos + 1 < _text.Length)
                            _pos++;
                        sb.Append(_text[_pos]);
                    }
                    if (AtEnd)
                        throw Error("closing quote missing");
                    _pos++;
                    return sb.ToString();
                }
                if (c == '[')
                {
                    int end = _text.IndexOf(']', _pos);
                    if (end < 0)
                        throw Error("']' missing");
                    string set = _text.Substring(_pos, end - _pos + 1);
                    _pos = end + 1;
                    return set;
                }
                int start = _pos;
                while (!AtEnd && !char.IsWhiteSpace(_text[_pos]) && _text[_pos] != ')' && _text[_pos] != '&' && _text[_pos] != '|')
                    _pos++;
                return _text.Substring(start, _pos - start);
            }
        }

        /// <summary>The type a property path leads to from an event (a "Frame" path reaches the frame's properties).</summary>
        private static Type ResolvePath(string path)
        {
            Type type = typeof(LoggerEvent);
            foreach (string part in path.Split('.'))
            {
                var property = type.GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (property != null)
                {
                    type = property.PropertyType;
                    continue;
                }
                var method = type.GetMethods().FirstOrDefault(m => m.GetCustomAttribute<PropertyWithContextAttribute>()?.PropertyName == part);
                if (method == null)
                    return null;
                type = method.ReturnType;
            }
            return Nullable.GetUnderlyingType(type) ?? type;
        }

        private static bool IsTrue(object value) => value switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            _ => true,
        };

        private static Func<object, bool> Comparison(string op, string operand, Type type)
        {
            bool negate = op.StartsWith("!");
            string baseOp = negate ? op.Substring(1) : op;
            Func<object, bool> test;
            switch (baseOp)
            {
                case "=":
                    test = v => Compare(v, operand, type) == 0;
                    break;
                case ">":
                    return v => Compare(v, operand, type) > 0;
                case ">=":
                    return v => Compare(v, operand, type) >= 0;
                case "<":
                    return v => Compare(v, operand, type) < 0;
                case "<=":
                    return v => Compare(v, operand, type) <= 0;
                case "~":
                    var regex = new Regex(operand, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                    test = v => regex.IsMatch(Text(v));
                    break;
                case "?":
                    test = v => v is IEnumerable<string> list
                        ? list.Any(t => string.Equals(t, operand, StringComparison.OrdinalIgnoreCase))
                        : Text(v).IndexOf(operand, StringComparison.OrdinalIgnoreCase) >= 0;
                    break;
                case ":":
                    if (!(operand.StartsWith("[") && operand.EndsWith("]")))
                        throw new FormatException("A set [a,b,...] is expected after " + op);
                    var items = operand.Substring(1, operand.Length - 2).Split(',').Select(i => i.Trim().Trim('"')).Where(i => i.Length > 0).ToArray();
                    test = v => items.Any(i => ElementMatches(v, i, type));
                    break;
                default:
                    throw new FormatException("Unknown operator " + op);
            }
            return negate ? v => !test(v) : test;
        }

        private static string Text(object value) => value switch
        {
            null => "",
            IEnumerable<string> list => string.Join(" ", list),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString(),
        };

        /// <summary>An enum value given as "Description (Name)" (the filter dialog's form) is read by its name.</summary>
        private static string EnumName(string operand)
        {
            var match = Regex.Match(operand, @"\((\w+)\)$");
            return match.Success ? match.Groups[1].Value : operand;
        }

        private static int Compare(object value, string operand, Type type)
        {
            if (value == null)
                return operand.Length == 0 ? 0 : -1;
            switch (value)
            {
                case CytezaAddress address:
                    return CytezaAddress.TryParse(operand, out var other) ? address.CompareTo(other) : string.Compare(address.ToString(), operand, StringComparison.Ordinal);
                case Enum e:
                    var name = EnumName(operand);
                    return Enum.GetNames(e.GetType()).Contains(name, StringComparer.OrdinalIgnoreCase)
                        ? Convert.ToInt64(e).CompareTo(Convert.ToInt64(Enum.Parse(e.GetType(), name, true)))
                        : string.Compare(e.ToString(), operand, StringComparison.OrdinalIgnoreCase);
                case bool b:
                    return bool.TryParse(operand, out bool ob) ? b.CompareTo(ob) : 1;
                case DateTime time:
                    if (!DateTime.TryParse(operand, CultureInfo.CurrentCulture, DateTimeStyles.None, out var ot)
                        && !DateTime.TryParse(operand, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out ot))
                        throw new FormatException("No time: " + operand);
                    return time.CompareTo(ot.Kind == DateTimeKind.Utc && time.Kind != DateTimeKind.Utc ? ot.ToLocalTime() : ot);
                case string s:
                    return string.Compare(s, operand, StringComparison.OrdinalIgnoreCase);
                case IConvertible convertible when double.TryParse(operand, NumberStyles.Float, CultureInfo.InvariantCulture, out double number):
                    return convertible.ToDouble(CultureInfo.InvariantCulture).CompareTo(number);
                default:
                    return string.Compare(Text(value), operand, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>Set elements: an address with * parts ("1/2/*"), text with * wildcards, or a value compared with =.</summary>
        private static bool ElementMatches(object value, string item, Type type)
        {
            if (!item.Contains('*'))
                return Compare(value, item, type) == 0;
            if (value is CytezaAddress address)
            {
                char sep = address.IsGroupAddress ? '/' : '.';
                var parts = address.ToString().Split(sep);
                var pattern = item.Split(sep);
                return parts.Length == pattern.Length && parts.Zip(pattern, (p, q) => q == "*" || p == q).All(x => x);
            }
            return Regex.IsMatch(Text(value), "^" + Regex.Escape(item).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
        }
    }
}
