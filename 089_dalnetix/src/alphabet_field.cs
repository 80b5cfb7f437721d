/*
 * Builds text input fields inside a popup and moves keyboard focus between them.
 * CAlphaPopupFieldData reads one field's title text, input area and password flag from XML.
 * CAlphaPopupField turns that data into controls on run, keeps the typed value, and shows it with
 * a trailing cursor when focused and as asterisks for passwords. CAlphaInputList creates the
 * fields, gives each its list index as key, forwards value changes to a single change delegate,
 * and cycles focus on enter and the up and down commands, setting focus through
 * CTastatur._item._focus.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace dalnetix
{
    public class CAlphaPopupFieldData
    {
        /// <summary>
        /// Used only by Clone, which fills the members directly.
        /// </summary>
        private CAlphaPopupFieldData()
        {      
        }

        public CAlphaPopupFieldData(XmlReader xml)
        {
            loadXmlData(xml);
        }
        // privat methods ===================================
        private void loadXmlData(XmlReader reader)
        {            
            // ReadSubtree confines reading to the current element and its descendants; disposing
            // it leaves the outer reader on that element's end tag, so the caller continues after
            // the field.
            using (XmlReader xml = reader.ReadSubtree())
            {
                xml.MoveToContent();
                // Kept as the raw attribute string; run treats only "1" as a password field.
                isPassword = xml.GetAttribute("is_password");
                if (!xml.IsEmptyElement) {
                    while (xml.Read()) {
                        if (xml.NodeType == XmlNodeType.Element) {
                            switch (xml.Name) {
                                case "text" :
                                    myTextData = new CTextData(xml);
                                    break;
                                case "field" :
                                    myFieldData = new CPopupClickAreaData(xml);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        // public methods =========================
        public CAlphaPopupFieldData Clone()
        {
            // Builds a new instance from Clone calls on the text and area data, plus the same flag
            // string.
            var clone = new CAlphaPopupFieldData
            {
                myTextData = myTextData.Clone(),
                myFieldData = myFieldData.Clone(),
                isPassword = isPassword,
            };

            return clone;
        }

        // members =====================================
        internal CTextData myTextData;
        internal CPopupClickAreaData myFieldData;
        internal String isPassword;
    }

    public class CAlphaPopupField : IPopupBase, IAlphaField
    {
        private Canvas parentCanvas;
        private CAlphaPopupFieldData fieldData;
        private CText myTitle;
        private CPopupClickArea myField;
        private String myValue = "";
        /// <summary>
        /// Index of this field in its container's list; the container uses it to find the
        /// neighbouring fields for focus moves.
        /// </summary>
        private int myKey;
        private Boolean hasFocus;
        private IAlphaFieldContainer myContainer;
        private Boolean isDisabled;
        public static readonly Color BackgroundColorRed = Color.FromArgb(255, 225, 0, 0);
        public static readonly Color BackgroundColorYellow = Color.FromArgb(255, 230, 197, 2);
        public static readonly Color BackgroundColorGreen = Color.FromArgb(255, 0, 190, 0);
        public static readonly Color BackgroundColorBlue = Color.FromArgb(255, 30, 171, 224);
        private Boolean isPassword;

        /// <summary>
        /// Only stores its inputs. The controls are created later by run, and properties such as
        /// _visible and _enabled need run to have been called first.
        /// </summary>
        public CAlphaPopupField(CAlphaPopupFieldData _data, IAlphaFieldContainer _container, int _key)
        {
            fieldData = _data;
            myContainer = _container;
            myKey = _key;
        }
        public String _value
        {
            get {
                return myValue;
            }

            set {
                // Setting the value redraws the field and notifies the container.
                myValue = value;
                displayText();
            }
        }

        public String _caption
        {           
            get {
                if (myTitle != null) {
                    return myTitle._text;
                }
                return null;
            }

            set {
                if (myTitle != null) {
                    myTitle._text = value;
                }
            }
        }

        public Boolean _isPassword
        {
            get {
                return isPassword;
            }

            set {
                isPassword = value;
                displayText();
            }
        }

        public int _textAlign
        {
            set {
                myField._align = value;
            }
        }

        private void displayText()
        {
            // A focused, enabled field gets a trailing underscore as a cursor, plus input styling.
            // Example: a password value "abc" shows as ***_ when focused and *** when not; an
            // empty value shows as _ or nothing, because the masking is skipped.
            if (hasFocus && !isDisabled) {
                if (isPassword && myValue.Length>0) {
                    myField._text = "".PadRight(myValue.Length, '*') + "_";
                } else {
                    myField._text = myValue + "_";
                }
                myField._isInputText = true;
            }
            else {
                if (isPassword && myValue.Length>0) {
                    myField._text = "".PadRight(myValue.Length, '*');
                } else {
                    myField._text = myValue;
                }
                myField._isInputText = false;
            }
            // Every redraw, including one caused by a focus change, is reported to the container,
            // which passes it on to its change delegate.
            if (myContainer != null) {
                myContainer.onValueChanged();
            }
        }

        // public methods =============================
        public void run(Canvas _parent)
        {
            parentCanvas = _parent;
            myTitle = CText.create(fieldData.myTextData, parentCanvas);
            myField = new CPopupClickArea(this, fieldData.myFieldData);
            myField.run(parentCanvas);
            // Password mode comes only from the exact string "1"; a missing attribute or any other
            // value leaves it off.
            if (fieldData.isPassword != null && fieldData.isPassword == "1") {
                isPassword = true;
            }
            else {
                isPassword = false;
            }
        }

        public void clear()
        {
            // Removes the controls only if run was called.
            if (parentCanvas != null) {
                if (myTitle != null) {
                    myTitle.clear();
                    myTitle = null;
                }
                if (myField != null) {
                    myField.clear();
                    myField = null;
                }
            }
        }

        public Boolean _focus
        {
            get {
                return hasFocus;
            }
            set {
                // Ignored until run has created the input area; after that it stores the flag,
                // mirrors it in the area's second state and redraws.
                if (myField != null) {
                    hasFocus = value;
                    myField._secState = hasFocus;
                    displayText();
                }
            }
        }
         public Boolean _isDisabled
        {
            get {
                return isDisabled;
            }
            set {
                // Only stores the flag, so the display changes at the next redraw, while the input
                // and key handlers check the flag at once.
                isDisabled = value;
            }
        }
        public Boolean _visible
        {
            get {
                return myField.Visibility == Visibility.Visible;
            }
            set {
                myField.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                myTitle.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public Boolean _enabled
        {
            get {
                return myField.IsEnabled;
            }
            set {
                myField._enabled = value;
                // A disabled field keeps its title visible at half opacity.
                myTitle.Opacity = value ? 1.0 : 0.5;
            }
        }

        public CPopupClickArea ClickArea
        {
            get {
                return myField;
            }
        }

        public void onKeyboardCmd(int _cmd)
        {
            // Backspace removes the last character and clear empties the value. Every other
            // command goes to the container with this field's key, and the container handles
            // navigation.
            if (isDisabled)
                return;

            switch (_cmd) {
                case EKeyboardCommand.backspace :
                    if (myValue != null && myValue.Length > 0) {
                        myValue = myValue.Substring(0, myValue.Length - 1);
                        displayText();
                    }
                    break;
                case EKeyboardCommand.clear :
                    myValue = "";
                    displayText();
                    break;
                default :
                    myContainer.onKeyboardCmd(_cmd, myKey);
                    break;
            }
        }

        public void onKeyboardChar(String _char)
        {
            if (isDisabled)
                return;

            // Characters are always appended at the end; there is no cursor position inside the
            // value.
            myValue = myValue + _char;
            displayText();
        }

        public void onKeyDown(int _key, Boolean _isPrimary)
        {

        }

        public void onKeyUp(int _key, Boolean _isPrimary)
        {
            if (isDisabled)
                return;

            // Any key release on an enabled field makes it the keyboard focus.
            CTastatur._item._focus = this;
        }
    }

    public class CAlphaInputList : IAlphaFieldContainer
    {
        public delegate void dlgOnChange();
        private List<CAlphaPopupField> fieldList;
        private Canvas myParent;
        private dlgOnChange myOnChange;

        // constructor
        public CAlphaInputList(Canvas _parent)
        {
            myParent = _parent;
            fieldList = new List<CAlphaPopupField>();
        }

        public dlgOnChange _onChange
        {
            set {
                myOnChange = value;
            }
        }

        /// <summary>
        /// Empties the list, drops it and drops the change delegate; afterwards the list is null.
        /// </summary>
        public void clear()
        {
            fieldList.Clear();
            fieldList = null;
            myOnChange = null;
        }

        public void setFocus()
        {
            if (fieldList.Count > 0) {
                CTastatur._item._focus = fieldList[0];
            }
        }

        public CAlphaPopupField createInputField(CAlphaPopupFieldData _data)
        {
            try {
                // The key equals the position the field is about to take in the list, so keys run
                // 0, 1, 2 and so on.
                int key = fieldList.Count;
                CAlphaPopupField field = new CAlphaPopupField(_data, this, key);
                // run comes before Add, so if run throws, the field is not listed, the error is
                // logged and null is returned.
                field.run(myParent);
                fieldList.Add(field);
                return field;
            }
            catch (Exception ex) {
                CLog.logError(GetType().FullName, ex);
            }
            return null;
        }

        public void onValueChanged()
        {
            if (myOnChange != null) {
                myOnChange();
            }
        }

        // InputField-Reaction
        public void onKeyboardCmd(int _cmd, int _key)
        {
            // Backspace and clear were already handled by the field and are ignored here. Enter
            // and keyUp move forward, and keyDown moves back.
            switch (_cmd) {
                case EKeyboardCommand.backspace :
                    break;
                case EKeyboardCommand.clear :
                    break;
                case EKeyboardCommand.enter :
                    onNextField(_key);
                    break;
                case EKeyboardCommand.keyDown :
                    onPrevField(_key);
                    break;
                case EKeyboardCommand.keyUp :
                    onNextField(_key);
                    break;
                default :
                    break;
            }
        }

        private void onNextField(int _key)
        {
            // Wraps at the end: with three fields, key 2 moves focus to field 0.
            if (_key < fieldList.Count - 1) {
                CTastatur._item._focus = fieldList[_key + 1];
            }
            else {
                CTastatur._item._focus = fieldList[0];
            }
        }

        private void onPrevField(int _key)
        {
            // Wraps at the start: with three fields, key 0 moves focus to field 2.
            if (_key > 0) {
                CTastatur._item._focus = fieldList[_key - 1];
            }
            else {
                CTastatur._item._focus = fieldList[fieldList.Count - 1];
            }
        }
    }
} // end of namespace
