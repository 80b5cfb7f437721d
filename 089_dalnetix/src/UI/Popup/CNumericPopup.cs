/*
 * Shows an on-screen keypad popup that builds a number, or a masked or open PIN, one key at a time
 * and reports OK or Cancel to the caller's callback. Key presses arrive in onKeyUp and go to the
 * nested NumberProxy, which edits the typed text. After most edits the proxy calls OnNumberChange,
 * which switches the second state of the Okay, remove and background click areas; DisplayNumber
 * then copies the text, or its mask, into the display. Layout comes from static design data loaded
 * once by LoadDesignData and shared with CPopup. Run must build the click areas before any Show,
 * because the number format setter and the state callback both index that list by position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class CNumericPopup : CPopup
    {
        /// <summary>
        /// Digit keys carry their own digit as code, so onKeyUp can index the digits table with the
        /// key directly; 10 to 13 are the editing keys.
        /// </summary>
        private const int Digit0Key = 0;
        private const int Digit1Key = 1;
        private const int Digit2Key = 2;
        private const int Digit3Key = 3;
        private const int Digit4Key = 4;
        private const int Digit5Key = 5;
        private const int Digit6Key = 6;
        private const int Digit7Key = 7;
        private const int Digit8Key = 8;
        private const int Digit9Key = 9;
        private const int SignKey = 10;
        private const int DecimalSeparatorKey = 11;
        private const int RemoveAllKey = 12;
        private const int RemoveOneKey = 13;
        /// <summary>
        /// Run gives the Okay and Cancel areas these codes instead of their default PopupResult
        /// codes 1 and 2, which would read as Digit1Key and Digit2Key here; onKeyUp maps them back
        /// before calling the base handler.
        /// </summary>
        private const int OkayKey = 101;
        private const int CancelKey = 102;

        /// <summary>
        /// Hides CPopup.data with the numeric layout; LoadDesignData also stores this object in the
        /// base field while that is still null, so base Run lays out the title and Okay/Cancel from
        /// the same data.
        /// </summary>
        protected static Data data;

        /// <summary>
        /// Lazily created shared popups: a general number entry, a masked four-digit PIN and an
        /// unmasked four-digit PIN.
        /// </summary>
        private static CNumericPopup item;
        private static CNumericPopup pinItem;
        private static CNumericPopup openPinItem;

        private static readonly string[] digits = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

        /// <summary>
        /// Filled by Run in the order of the design data's click elements; the code reads positions
        /// 10 (sign), 11 (decimal separator), 12 and 13 (remove keys) and 14 (background), so the
        /// design data has to list them in that order.
        /// </summary>
        private readonly List<CPopupClickArea> clickAreas;

        private CText numberDisplay;

        private NumberFormatInfo numberFormatInfo;

        private string[] presets;

        public CNumericPopup()
        {
            // Only sets the initial capacity; if LoadDesignData has not run yet it starts at 0 and
            // the list grows in Run.
            clickAreas = new List<CPopupClickArea>(data != null ? data.ClickDataList.Count : 0);
            // The proxy reports edits through OnNumberChange, which touches click areas, so edits
            // through Number only work once Run has created them.
            Number = new NumberProxy(OnNumberChange);
            // Makes base Run also create the Cancel area.
            SecondButton = true;
            UseDecimal = true;
            UseSign = true;
            numberFormatInfo = NumberFormatInfo.CurrentInfo;
        }

        #region CNumericPopup Fields

        public static CNumericPopup Item
        {
            get
            {
                if (item == null)
                {
                    item = new CNumericPopup();
                    item.Modality = AncestryModality.GrandParent;
                }

                return item;
            }
        }

        public static CNumericPopup PINItem
        {
            get
            {
                // MaskMode shows stars and, with presets, lets AddDigit confirm on its own;
                // UseLeadingZero keeps "0" as a real digit, so a PIN such as 0042 stays four
                // characters.
                if (pinItem == null)
                {
                    pinItem = new CNumericPopup();
                    pinItem.Modality = AncestryModality.GrandParent;
                    pinItem.UseDecimal = false;
                    pinItem.UseSign = false;
                    pinItem.Number.MaskMode = true;
                    pinItem.Number.UseLeadingZero = true;
                }
                // Reapplied on every access: 4 gives Maximum 9999, whose text has 4 characters, so
                // IsComplete turns true at the fourth digit and the leading-zero branch of
                // AddDigit drops a fifth.
                pinItem.Number.Length = 4;

                return pinItem;
            }
        }

        public static CNumericPopup OpenPINItem
        {
            get
            {
                if (openPinItem == null)
                {
                    openPinItem = new CNumericPopup();
                    openPinItem.Modality = AncestryModality.GrandParent;
                    openPinItem.UseDecimal = false;
                    openPinItem.UseSign = false;
                    // Sets only the popup's flag, not Number.MaskMode, so digits stay visible and
                    // OnNumberChange only waits for four digits, with no preset check.
                    openPinItem.OpenMaskMode = true;
                    openPinItem.Number.UseLeadingZero = true;
                }
                openPinItem.Number.Length = 4;
                
                return openPinItem;
            }
        }

        #endregion

        #region CPrice Properties

        public NumberProxy Number { get; private set; }

        public NumberFormatInfo NumberFormat
        {
            get
            {
                return numberFormatInfo;
            }
            set
            {
                numberFormatInfo = value;
                Number.NumberFormat = value;
                // Uses the separator as the label of click area 11, so Run must already have
                // filled the list.
                clickAreas[11]._text = value.NumberDecimalSeparator;
            }
        }

        public bool UseDecimal { get; set; }

        public bool UseSign { get; set; }

        public bool OpenMaskMode { get; set; }

        #endregion

        private string[] Presets
        {
            get
            {
                return presets;
            }
            set
            {
                presets = value;
            }
        }

        private bool HasPreset
        {
            get
            {
                return presets != null && presets.Length != 0;
            }
        }

        /// <summary>
        /// True when the background area is in its second state, which OnNumberChange sets for a
        /// full PIN that fails IsCertified.
        /// </summary>
        private bool BackgroundSecondState
        {
            get
            {
                return clickAreas[14]._secState;
            }
        }

        #region Public Functions: CPopup

        /// <summary>
        /// Only the first call builds the layout; if CPopup.data was already loaded by another
        /// call, it is kept and base Run uses that layout.
        /// </summary>
        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new Data(xml);
            }

            if (CPopup.data == null)
            {
                CPopup.data = data;
            }
        }

        public override void Run(Panel display)
        {
            base.Run(display);

            try
            {
                // One click area per "click" element, created and run in document order; the key
                // and state settings below rely on base.Run having created ClickOkay and
                // ClickCancel.
                foreach (CPopupClickAreaData clickData in data.ClickDataList)
                {
                    CPopupClickArea clickArea = new CPopupClickArea(this, clickData);
                    clickAreas.Add(clickArea);
                    clickArea.run(this);
                }
                numberDisplay = CText.create(data.NumberDisplayData, this);

                ClickOkay._key = OkayKey;
                ClickCancel._key = CancelKey;
                // The sign and decimal keys go to their second state when that feature is off.
                clickAreas[10]._secState = !UseSign;
                clickAreas[11]._secState = !UseDecimal;
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public void Show(string title, double number, Action<PopupResult> onFinish)
        {
            base.Show(title, onFinish);

            try
            {
                // Clearing first fires OnNumberChange with an empty entry before the new value is
                // set.
                Number.Clear();
                presets = null;
                this.NumberFormat = NumberFormatInfo.CurrentInfo;

                // double.Equals treats NaN as equal to NaN, unlike ==, which is false for NaN.
                bool notANumber = number.Equals(double.NaN);
                if (!notANumber)
                {
                    // Sign and fraction are dropped first if the popup doesn't allow them; the
                    // Value setter leaves the entry marked as first input, so the first digit
                    // typed replaces the shown value.
                    Number.Value = TransformNumber(number);
                }

                // Non-short-circuit OR: the remove keys start in their second state when the value
                // is 0 or NaN.
                InitializeState(number == 0.0 | notANumber);
                DisplayNumber();
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public void Show(string title, string number, Action<PopupResult> onFinish)
        {
            Show(title, onFinish, number);
        }

        /// <summary>
        /// In mask mode the strings are the accepted PINs and the entry starts empty; otherwise
        /// only the first string is used, as the starting text, and a null or empty array, or a
        /// null first string, leaves the entry empty.
        /// </summary>
        public void Show(string title, Action<PopupResult> onFinish, params string[] numbers)
        {
            base.Show(title, onFinish);

            try
            {
                Number.Clear();
                presets = null;
                this.NumberFormat = NumberFormatInfo.CurrentInfo;

                if (Number.MaskMode)
                {
                    this.presets = numbers;
                    InitializeState(true);
                }
                else
                {
                    string number = numbers != null && numbers.Length != 0 ? numbers[0] : null;

                    Number.Literal = number;

                    InitializeState(number == null || number.Length == 0);
                }

                DisplayNumber();
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        /// <summary>
        /// This overload opens a number popup starting at 0.
        /// </summary>
        public override void Show(string title, Action<PopupResult> onFinish, IMarkableCanvas owner)
        {
            Show(title, 0.0, onFinish, owner);
        }

        public void Show(string title, double number, Action<PopupResult> onFinish, IMarkableCanvas owner)
        {
            this.Owner = owner;
            Show(title, number, onFinish);
        }

        public void Show(string title, string number, Action<PopupResult> onFinish, IMarkableCanvas owner)
        {
            this.Owner = owner;
            Show(title, number, onFinish);
        }

        public override void Localize()
        {
            base.Localize();

            // Value and Literal are read before NumberFormat switches, so the current text parses
            // with the separators it was typed in.
            double number = this.Number.Value;
            string literal = this.Number.Literal;
            this.NumberFormat = NumberFormatInfo.CurrentInfo;

            if (IsVisible && !(number.Equals(double.NaN)))
            {
                // Leading-zero entries keep their text, since reformatting "0042" through Value
                // would give 42; other entries are rewritten with the new culture's separators.
                if (Number.UseLeadingZero)
                {
                    Number.Literal = literal;
                }
                else
                {
                    Number.Value = number;
                }

                InitializeState(Number.IsEmpty);
                DisplayNumber();
            }
        }

        #endregion

        public void Reset()
        {
            Number.Reset();
        }

        #region Event Handlers

        public override void onKeyUp(int key, bool isPrimary)
        {
            if (isPrimary)
            {
                switch (key)
                {
                    case Digit0Key:
                    case Digit1Key:
                    case Digit2Key:
                    case Digit3Key:
                    case Digit4Key:
                    case Digit5Key:
                    case Digit6Key:
                    case Digit7Key:
                    case Digit8Key:
                    case Digit9Key:
                        // Digits index the digits table directly, because their key codes are 0 to
                        // 9.
                        this.AddDigit(digits[key]);
                        break;

                    case SignKey:
                        this.ToggleSign();
                        break;

                    case DecimalSeparatorKey:
                        this.AddDecimalSeparator();
                        break;

                    case RemoveAllKey:
                        this.RemoveAll();
                        break;

                    case RemoveOneKey:
                        this.RemoveDigit();
                        break;

                    case OkayKey:
                        // The Okay and Cancel codes are translated to PopupResult codes, which the
                        // base handler turns into OnOk and OnCancel.
                        base.onKeyUp((int)PopupResult.OK, isPrimary);
                        break;

                    case CancelKey:
                        base.onKeyUp((int)PopupResult.Cancel, isPrimary);
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion

        protected override void OnOk()
        {
            // Drops a trailing separator, so "12." is confirmed as "12" before the caller's
            // callback reads the result.
            Number.Format();

            base.OnOk();
        }

        private void InitializeState(bool enable)
        {
            OnNumberChange(enable);
        }

        /// <summary>
        /// With UseSign and UseDecimal both off, -3.7 becomes 3.7 and then 3; the cast truncates
        /// toward zero and does not round.
        /// </summary>
        private double TransformNumber(double number)
        {
            double transformed = number;

            if (!UseSign)
            {
                transformed = Math.Abs(transformed);
            }

            if (!UseDecimal)
            {
                transformed = (int)transformed;
            }

            return transformed;
        }

        private void AddDecimalSeparator()
        {
            Number.AddDecimalSeparator();
            DisplayNumber();
        }

        private void AddDigit(string digit)
        {
            if (Number.MaskMode)
            {
                // A full entry that matched no preset is thrown away on the next digit, so the
                // user starts the PIN again.
                if (Number.IsComplete && !IsCertified())
                {
                    Number.Clear();
                }

                Number.AddDigit(digit);
                DisplayNumber();

                // With presets {"1234"}, the fourth digit makes the entry complete and certified
                // and confirms it through the Okay key with no press.
                if (HasPreset && Number.IsComplete && IsCertified())
                {
                    onKeyUp(OkayKey, true);
                }
            }
            else
            {
                Number.AddDigit(digit);
                DisplayNumber();
            }
        }

        private void RemoveAll()
        {
            Number.Clear();
            // Without leading zeros the cleared entry shows "0", and AddDigit's lone-zero rule
            // lets the next digit replace it.
            if (!Number.UseLeadingZero)
            {
                Number.AddDigit("0");
            }
            DisplayNumber();
        }

        private void RemoveDigit()
        {
            Number.RemoveDigit();
            DisplayNumber();
        }

        private void ToggleSign()
        {
            Number.ToggleSign();
            DisplayNumber();
        }

        private void DisplayNumber()
        {
            numberDisplay._text = Number.ToString();
        }

        /// <summary>
        /// enable is the proxy's IsEmpty result and drives both remove keys. In open mask mode Okay
        /// waits only for a complete entry. In mask mode Okay needs a complete, certified entry,
        /// and the background flags a full PIN that matches no preset. For plain numbers Okay
        /// follows IsValid.
        /// </summary>
        private void OnNumberChange(bool enable)
        {
            if (OpenMaskMode)
            {
                ClickOkay._secState = !Number.IsComplete;
            }
            else if (Number.MaskMode)
            {
                ClickOkay._secState = !Number.IsComplete || !IsCertified();
                clickAreas[14]._secState = Number.IsComplete && !IsCertified();
            }
            else
            {
                ClickOkay._secState = !Number.IsValid;
            }

            clickAreas[12]._secState = enable;
            clickAreas[13]._secState = enable;
        }

        /// <summary>
        /// Without presets any complete entry counts, so a masked PIN with no presets only needs
        /// the full digit count.
        /// </summary>
        private bool IsCertified()
        {
            if (HasPreset)
            {
                return CheckPresets();
            }

            return Number.IsComplete;
        }

        /// <summary>
        /// Ordinal comparison against each non-null preset; presets is set here because IsCertified
        /// checks HasPreset first.
        /// </summary>
        private bool CheckPresets()
        {
            string literal = Number.Literal;

            foreach (var preset in presets)
            {
                if (preset != null && literal.Equals(preset))
                {
                    return true;
                }
            }

            return false;
        }

        #region Nested Types

        /// <summary>
        /// Holds the typed number as text and applies limits while it is edited. Precision sets the
        /// format string and the number of decimals allowed. Maximum, or Length, sets the top value
        /// and the digit count IsComplete waits for. UseLeadingZero switches from numeric editing
        /// to fixed-length digit strings.
        /// </summary>
        public class NumberProxy
        {
            /// <summary>
            /// Initial capacity only; the builder grows past it.
            /// </summary>
            private const byte capacity = 8;

            /// <summary>
            /// Read once from the culture that is current when the type is first used; the
            /// NumberFormat setter replaces the per-instance copies.
            /// </summary>
            private static string defaultDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            private static string defaultGroupSeparator = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;

            private readonly StringBuilder literal;

            /// <summary>
            /// Decimals allowed while typing; Reset sets 255, which leaves typing unlimited.
            /// </summary>
            private byte scale;

            private readonly Action<bool> onChange;

            private string decimalSeparator = defaultDecimalSeparator;
            private string groupSeparator = defaultGroupSeparator;

            private NumberFormatInfo numberFormatInfo = NumberFormatInfo.CurrentInfo;

            private StringBuilder formatBuilder;
            private StringBuilder maskBuilder;

            private string format;
            private string unit;

            private double maximum;
            private double minimum;

            /// <summary>
            /// decimals counts digits typed after the separator, and isFirstInput makes the next
            /// digit or separator replace the text.
            /// </summary>
            private int decimals;
            private int maximumDigits;
            private int minimumDigits;

            private bool isDecimal;
            private bool isFirstInput;
            private bool maskMode;
            private bool useLeadingZero;

            /// <summary>
            /// Starts with format "0", so Value writes whole numbers until Precision is set, and
            /// Reset opens all limits; this constructor leaves onChange null.
            /// </summary>
            public NumberProxy()
            {
                literal = new StringBuilder(capacity);
                formatBuilder = new StringBuilder("0");
                format = formatBuilder.ToString();

                Reset();
            }

            public NumberProxy(Action<bool> onChange) : this()
            {
                this.onChange = onChange;
            }

            public string Literal
            {
                get
                {
                    return literal.ToString();
                }
                set
                {
                    // Clear runs first, so setting the text also marks it as first input and
                    // reports an empty entry before the new text is appended.
                    Clear();
                    literal.Append(value);
                }
            }

            public double Value
            {
                get
                {
                    // Gives NaN for empty or unparsable text such as a lone "-"; group separators
                    // are accepted.
                    if (literal.Length <= 0)
                    {
                        return double.NaN;
                    }

                    double parsed;
                    if (!double.TryParse(Literal, NumberStyles.Float | NumberStyles.AllowThousands, numberFormatInfo, out parsed))
                    {
                        return double.NaN;
                    }

                    return parsed;
                }
                set
                {
                    Clear();

                    // Example: Precision 2 formats 12.5 as "12.50", the separator sits at index 2,
                    // so decimals = 5 - 2 - 1 = 2 and isDecimal is set; this is computed after
                    // Literal because its Clear resets both.
                    Literal = value.ToString(format, numberFormatInfo);
                    int separatorIndex = Literal.IndexOf(decimalSeparator, StringComparison.Ordinal);
                    decimals = separatorIndex < 0 ? 0 : Literal.Length - separatorIndex - decimalSeparator.Length;
                    isDecimal = decimals > 0;
                }
            }

            public double Maximum
            {
                get
                {
                    return maximum;
                }
                set
                {
                    maximum = value;
                    // The digit count comes from the default ToString text, so 9999 gives 4; until
                    // a maximum is set, Reset's int.MaxValue keeps IsComplete false.
                    maximumDigits = maximum.ToString().Length;
                }
            }

            public double Minimum
            {
                get
                {
                    return minimum;
                }
                set
                {
                    minimum = value;
                    // 10 gives 2; only ValidateRange reads minimumDigits.
                    minimumDigits = minimum.ToString().Length;
                }
            }

            public int Length
            {
                set
                {
                    // Builds the largest number with that many digits, 4 giving 9, 99, 999, 9999;
                    // zero or a negative value changes nothing.
                    if (value > 0)
                    {
                        double number = 9;
                        for (int i = 1; i < value; ++i)
                        {
                            number = (number * 10) + 9;
                        }

                        Maximum = number;
                    }
                }
            }

            public byte Precision
            {
                get
                {
                    return scale;
                }
                set
                {
                    scale = value;

                    // 3 builds "0.000", while 0 builds "0".
                    if (value > 0)
                    {
                        formatBuilder.Length = 0;
                        formatBuilder.Append("0.");

                        for (int i = 0; i < value; ++i)
                        {
                            formatBuilder.Append("0");
                        }
                    }
                    else
                    {
                        formatBuilder.Length = 0;
                        formatBuilder.Append("0");
                    }

                    format = formatBuilder.ToString();
                }
            }

            public NumberFormatInfo NumberFormat
            {
                get
                {
                    return numberFormatInfo;
                }
                set
                {
                    numberFormatInfo = value;
                    decimalSeparator = value.NumberDecimalSeparator;
                    groupSeparator = value.NumberGroupSeparator;
                }
            }

            public string Unit
            {
                get
                {
                    return unit;
                }
                set
                {
                    unit = value;
                }
            }

            public bool IsComplete
            {
                get
                {
                    // Counts every character, so a sign or separator counts toward completion too.
                    return literal.Length == maximumDigits;
                }
            }

            public bool IsEmpty
            {
                get
                {
                    // A lone "0" counts as empty only when zeros are not significant.
                    return literal.Length == 0 || (!useLeadingZero && literal.Length == 1 && literal[0] == '0');
                }
            }

            public bool IsValid
            {
                get
                {
                    return literal.Length > 0 && ValidateRange() && ValidateScale();
                }
            }

            public bool MaskMode 
            {
                get
                {
                    return maskMode;
                }
                set
                {
                    maskMode = value;
                    if (value && maskBuilder == null)
                    {
                        maskBuilder = new StringBuilder(capacity);
                    }
                }
            }

            public bool UseLeadingZero
            {
                get
                {
                    return useLeadingZero;
                }
                set
                {
                    useLeadingZero = value;
                }
            }

            public void AddDecimalSeparator()
            {
                // An empty or fresh entry starts again from "0", so pressing the separator first
                // gives "0."; a second separator is ignored because isDecimal is already set.
                if (this.literal.Length == 0 || isFirstInput)
                {
                    Clear();
                    this.literal.Append("0");
                    isFirstInput = false;
                }

                if (!isDecimal && !isFirstInput)
                {
                    this.literal.Append(decimalSeparator);
                    isDecimal = true;
                }

                if (onChange != null)
                {
                    onChange(this.IsEmpty);
                }
            }

            public void AddDigit(string digit)
            {
                if (isFirstInput)
                {
                    Clear();
                    this.literal.Append(digit);
                    this.isFirstInput = false;
                }
                else if (!useLeadingZero)
                {
                    // A lone "0" is replaced: "0" plus "5" becomes "50", then Length-- cuts it to
                    // "5".
                    if (this.literal.Length == 1 && this.literal[0] == '0')
                    {
                        this.literal.Insert(0, digit);
                        this.literal.Length--;
                    }
                    else
                    {
                        this.literal.Append(digit);
                    }

                    if (this.isDecimal)
                    {
                        this.decimals++;
                    }

                    // Example: with Precision 2, typing 3 after "1.25" gives decimals 3 > 2 and
                    // RemoveDigit takes it back; a value over Maximum is undone the same way.
                    if (this.decimals > this.scale || this.Value > this.maximum)
                    {
                        this.RemoveDigit();
                    }
                }
                else
                {
                    // Leading-zero mode keeps every digit and only caps the character count at
                    // maximumDigits.
                    this.literal.Append(digit);

                    if (this.literal.Length > this.maximumDigits)
                    {
                        this.RemoveDigit();
                    }
                }

                if (onChange != null)
                {
                    onChange(this.IsEmpty);
                }
            }

            public void Clear()
            {
                this.literal.Length = 0;
                this.decimals = 0;

                this.isDecimal = false;
                this.isFirstInput = true;

                if (onChange != null)
                {
                    onChange(this.IsEmpty);
                }
            }

            public void RemoveDigit()
            {
                if (this.literal.Length > 0)
                {
                    // Removing the separator ends decimal mode before the counter check, so
                    // decimals is not decremented for it.
                    if (this.literal[this.literal.Length - 1] == this.decimalSeparator[0])
                    {
                        this.isDecimal = false;
                    }

                    if (this.isDecimal)
                    {
                        --this.decimals;
                    }

                    this.literal.Length--;
                }

                // An emptied entry shows "0" again unless zeros are significant, and counts as
                // fresh input.
                if (this.literal.Length == 0)
                {
                    if (!useLeadingZero)
                    {
                        this.literal.Append("0");
                    }

                    this.isFirstInput = true;
                }

                if (onChange != null)
                {
                    onChange(this.IsEmpty);
                }
            }

            /// <summary>
            /// An empty entry is left alone; this edit does not call onChange.
            /// </summary>
            public void ToggleSign()
            {
                if (this.literal.Length > 0)
                {
                    if (this.literal[0] == '-')
                    {
                        this.literal.Remove(0, 1);
                    }
                    else
                    {
                        this.literal.Insert(0, '-');
                    }
                }
            }

            public void Format()
            {
                if (this.literal[this.literal.Length - 1] == this.decimalSeparator[0])
                {
                    this.literal.Length--;
                }
            }

            public override string ToString()
            {
                // Mask mode shows one '*' per typed character; otherwise the unit follows the text
                // after a space.
                if (!maskMode)
                {
                    if (!string.IsNullOrEmpty(unit))
                    {
                        return Literal + " " + unit;
                    }

                    return Literal;
                }
                return GetMask();
            }

            /// <summary>
            /// Opens every limit; the text, format string, unit and separators stay as they are.
            /// </summary>
            internal void Reset()
            {
                maximum = double.MaxValue;
                minimum = double.MinValue;
                scale = byte.MaxValue;
                decimals = 0;
                maximumDigits = int.MaxValue;
                minimumDigits = int.MinValue;
                isDecimal = false;
                isFirstInput = true;
            }

            private string GetMask()
            {
                maskBuilder.Length = 0;
                for (int i = 0; i < literal.Length; ++i)
                {
                    maskBuilder.Append("*");
                }

                return maskBuilder.ToString();
            }

            private bool ValidateRange()
            {
                double value = Value;
                // For whole values the length check compares minimumDigits with itself and passes,
                // while fractional text must reach minimumDigits characters; a NaN value fails the
                // range comparisons.
                int convertedLiteralLength = (value % 1) == 0 ? minimumDigits : literal.Length;

                return convertedLiteralLength >= minimumDigits && value >= minimum && value <= maximum;
            }

            private bool ValidateScale()
            {
                // Text without a separator passes whatever the scale.
                if (!isDecimal)
                {
                    return true;
                }

                return decimals <= scale;
            }
        }

        protected class Data : CPopup.Data
        {
            /// <summary>
            /// A field initializer runs before the base constructor, so the list already exists
            /// when base LoadData calls LoadDataAdditions.
            /// </summary>
            private readonly List<CPopupClickAreaData> clickDataList = new List<CPopupClickAreaData>(16);

            public Data(XmlReader xml) : base(xml)
            {
            }

            public List<CPopupClickAreaData> ClickDataList
            {
                get
                {
                    return clickDataList;
                }
            }

            public CTextData NumberDisplayData
            {
                get;
                private set;
            }

            /// <summary>
            /// Receives the subtree of each element the base loader does not know; "click" entries
            /// are kept in document order, which is the index order clickAreas relies on, and a
            /// later "display" replaces an earlier one.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    XmlNodeType nodeType = xml.NodeType;
                    if (nodeType == XmlNodeType.Element)
                    {
                        string key = xml.Name;
                        switch (key)
                        {
                        case "click":
                            {
                                CPopupClickAreaData clickData = new CPopupClickAreaData(xml);
                                clickDataList.Add(clickData);
                                break;
                            }

                        case "display":
                            {
                                NumberDisplayData = new CTextData(xml);

                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
