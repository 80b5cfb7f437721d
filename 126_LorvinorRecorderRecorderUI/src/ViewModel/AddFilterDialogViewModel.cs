/*
 * Builds filter expression text from a chosen event property, operator and value. Choosing a
 * property fills Operators with the operators that suit its type and selects the first one; for
 * enums it also supplies the list of value names. Every later change of property, operator, typed
 * value or chosen enum values rebuilds Filter through RecalcFilter. The result has the form path
 * op value. Set operators wrap the value in brackets, and a boolean negated with ! is written as
 * !path.
 */
using System.Text;
using System.Text.RegularExpressions;

using CommunityToolkit.Mvvm.ComponentModel;

using Lorvinor.Recorder.Core.Dissector;
using Lorvinor.Recorder.RecorderUI.Properties;
namespace Lorvinor.Recorder.RecorderUI.ViewModel
{
    public partial class AddFilterDialogViewModel : ObservableObject
    {
        [ObservableProperty]
        private string? _filter;

        [ObservableProperty]
        private LoggerEventPropertyViewModel? _selectedProperty;

        [ObservableProperty]
        private Operator[] _operators = Array.Empty<Operator>();

        [ObservableProperty]
        private Operator? _selectedOperator;

        /// <summary>
        /// Values is non-null only for enum properties. It switches the view between a list of
        /// choices and a free text box, which is why both flags are notified.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsEditableValue))]
        [NotifyPropertyChangedFor(nameof(IsEnumerableValue))]
        private string[]? _values;

        [ObservableProperty]
        private string? _value;

        [ObservableProperty]
        private string[]? _selectedEnumValues;

        public LoggerEventPropertyViewModel[] Properties => LoggerEventPropertyViewModel.RootsForFilter;

        /// <summary>
        /// These flags read the backing field, so they follow Values as soon as it is set.
        /// </summary>
        public bool IsEnumerableValue => _values != null;

        public bool IsEditableValue => _values == null;

        /// <summary>
        /// Only the : and !: operators take a bracketed list of values.
        /// </summary>
        public bool IsSetOperator => SelectedOperator != null && (SelectedOperator.Op == ":" || SelectedOperator.Op == "!:");

        /// <summary>
        /// Writes the expression for the current selections into Filter. With no property selected,
        /// Filter becomes an empty string.
        /// </summary>
        private void RecalcFilter()
        {
            var sb = new StringBuilder();

            if (SelectedProperty != null)
            {
                // Example: a boolean property Flag with the ! operator becomes !Flag, and no
                // operator or value follows it.
                bool negate = SelectedProperty.Type == typeof(bool) &&
                    SelectedOperator != null && SelectedOperator.Op == "!";

                if (negate)
                {
                    sb.Append("!");
                }

                sb.Append(SelectedProperty.Path);

                if (!negate && SelectedOperator != null)
                {
                    sb.Append(" ");
                    sb.Append(SelectedOperator.Op);
                    sb.Append(" ");

                    // Example: with value 1/2/3 this gives Path : [1/2/3]. With enum choices A and
                    // B it gives Path : [A,B]. With nothing chosen it gives Path : [].
                    if (IsSetOperator)
                    {
                        sb.Append("[");
                        if (IsEnumerableValue && _selectedEnumValues != null)
                        {
                            sb.Append(string.Join(",", _selectedEnumValues.Select(EnumNameOf)));
                        }
                        else if (!string.IsNullOrWhiteSpace(Value))
                        {
                            sb.Append(Value);
                        }
                        sb.Append("]");
                    }
                    else if (IsEnumerableValue && _selectedEnumValues != null && _selectedEnumValues.Any())
                    {
                        sb.Append(EnumNameOf(_selectedEnumValues.First()));
                    }
                    else if (string.IsNullOrWhiteSpace(Value))
                    {
                        if (SelectedProperty.Type == typeof(string))
                        {
                            sb.Append(@"""""");
                        }
                    }
                    else if (Value.StartsWith("\"") || Value.StartsWith("'"))
                    {
                        sb.Append(Value);
                    }
                    else if (Regex.IsMatch(Value, @"^[\d\w\./]+$"))
                    {
                        sb.Append(Value);
                    }
                    else
                    {
                        // Any other text, such as text with spaces, is wrapped in double quotes,
                        // so hello world becomes "hello world".
                        sb.Append(@"""" + Value + @"""");
                    }
                }
            }

            Filter = sb.ToString();
        }

        /// <summary>
        /// Returns the enum name from a shown value of the form "Description (Name)" or a bare name.
        /// </summary>
        private static string EnumNameOf(string shown)
        {
            int open = shown.LastIndexOf('(');
            return open >= 0 && shown.EndsWith(")") ? shown.Substring(open + 1, shown.Length - open - 2) : shown;
        }

        /// <summary>
        /// This generated hook runs after SelectedProperty changes. The backing field read here
        /// already holds the new value.
        /// </summary>
        partial void OnSelectedPropertyChanged(LoggerEventPropertyViewModel? value)
        {
            Operator[]? ops = null;
            string[]? values = null;
            if (_selectedProperty != null)
            {
                // Operators by type: strings get equality, match (~) and contains (?); string
                // lists get only contains; integers get comparisons; addresses get comparisons
                // plus set membership; serial numbers get equality; enums get equality and
                // membership; booleans get true and false. Any other type, such as long or double,
                // gets no operators.
                if (_selectedProperty.Type == typeof(string))
                {
                    ops = new[] {
                            new Operator("=", Resources.FilterOp_Description_EqualTo),
                            new Operator("!=", Resources.FilterOp_Description_NotEqualTo),
                            new Operator("~",Resources.FilterOp_Description_Matches),
                            new Operator("!~",Resources.FilterOp_Description_NotMatches),
                            new Operator("?",Resources.FilterOp_Description_Contains),
                            new Operator("!?",Resources.FilterOp_Description_NotContains),
                    };
                }
                else if (_selectedProperty.Type == typeof(IReadOnlyList<String>))
                {
                    ops = new[] {
                            new Operator("?",Resources.FilterOp_Description_Contains),
                            new Operator("!?",Resources.FilterOp_Description_NotContains),
                    };
                }
                else if (_selectedProperty.Type == typeof(byte)
                      || _selectedProperty.Type == typeof(ushort)
                      || _selectedProperty.Type == typeof(uint)
                      || _selectedProperty.Type == typeof(sbyte)
                      || _selectedProperty.Type == typeof(short)
                      || _selectedProperty.Type == typeof(int))
                {
                    ops = new[] {
                            new Operator("=", Resources.FilterOp_Description_EqualTo),
                            new Operator("!=", Resources.FilterOp_Description_NotEqualTo),
                            new Operator(">", Resources.FilterOp_Description_GreaterThan),
                            new Operator(">=",Resources.FilterOp_Description_GreaterThanOrEqualTo),
                            new Operator("<", Resources.FilterOp_Description_LessThan),
                            new Operator("<=",Resources.FilterOp_Description_LessThanOrEqualTo),
                    };
                }
                else if (typeof(CytezaAddress).IsAssignableFrom(_selectedProperty.Type))
                {
                    ops = new[] {
                            new Operator("=", Resources.FilterOp_Description_EqualTo),
                            new Operator("!=", Resources.FilterOp_Description_NotEqualTo),
                            new Operator(">",Resources.FilterOp_Description_GreaterThan),
                            new Operator(">=",Resources.FilterOp_Description_GreaterThanOrEqualTo),
                            new Operator("<",Resources.FilterOp_Description_LessThan),
                            new Operator("<=",Resources.FilterOp_Description_LessThanOrEqualTo),
                            new Operator(":", Resources.FilterOp_Description_ElementOf),
                            new Operator("!:", Resources.FilterOp_Description_NotElementOf),
                    };
                }
                else if (_selectedProperty.Type == typeof(SerialNumber))
                {
                    ops = new[] {
                            new Operator("=",Resources.FilterOp_Description_EqualTo),
                            new Operator("!=",Resources.FilterOp_Description_NotEqualTo),
                    };
                }
                else if (_selectedProperty.Type.IsEnum)
                {
                    ops = new[] {
                            new Operator("=", Resources.FilterOp_Description_EqualTo),
                            new Operator("!=", Resources.FilterOp_Description_NotEqualTo),
                            new Operator(":", Resources.FilterOp_Description_ElementOf),
                            new Operator("!:", Resources.FilterOp_Description_NotElementOf),
                    };

                    // Each enum name is shown as "Description (Name)" when a resource named
                    // EnumName_<type>_<name> exists, and as the bare name otherwise.
                    values = Enum.GetNames(_selectedProperty.Type)
                                 .Select(n =>
                                 {
                                     var desc = Resources.ResourceManager.GetString("EnumName_" + _selectedProperty.Type.Name + "_" + n);
                                     return desc != null ? (desc + " (" + n + ")") : n;
                                 }).ToArray();
                }
                else if (_selectedProperty.Type == typeof(bool))
                {
                    // The empty operator means true. The ! operator means false and makes
                    // RecalcFilter prefix the path.
                    ops = new[] {
                            new Operator("", Resources.FilterOp_Description_IsTrue),
                            new Operator("!", Resources.FilterOp_Description_IsFalse),
                    };
                }
            }

            // Setting SelectedOperator triggers its own hook and a RecalcFilter while Values still
            // holds the old list. The final RecalcFilter call rebuilds Filter once all three are
            // consistent.
            Operators = ops ?? Array.Empty<Operator>();
            SelectedOperator = Operators.FirstOrDefault();
            Values = values;
            RecalcFilter();
        }

        /// <summary>
        /// IsSetOperator is notified here because it is computed from SelectedOperator and has no
        /// change notification of its own.
        /// </summary>
        partial void OnSelectedOperatorChanged(Operator? value)
        {
            RecalcFilter();
            OnPropertyChanged(nameof(IsSetOperator));
        }

        partial void OnValueChanged(string? value)
        {
            RecalcFilter();
        }

        partial void OnSelectedEnumValuesChanged(string[]? value)
        {
            RecalcFilter();
        }

        /// <summary>
        /// An immutable pair made of the operator text inserted into the filter and an optional
        /// localized description.
        /// </summary>
        public class Operator
        {
            private readonly string _op;
            private readonly string? _description;

            public Operator(string op, string? description)
            {
                _op = op;
                _description = description;
            }

            public string Op => _op;

            public string? Description => _description;

            /// <summary>
            /// Example: "=" with the description "equal to" shows as "= (equal to)", and with a
            /// null description it shows as just "=".
            /// </summary>
            public override string ToString()
            {
                var sb = new StringBuilder(_op);
                if (_description != null)
                {
                    sb.Append(" (");
                    sb.Append(_description);
                    sb.Append(")");
                }
                return sb.ToString();
            }
        }
    }
}
