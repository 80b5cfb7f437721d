/*
 * Builds a horizontal control bar on a canvas with left and right navigation buttons, a background
 * icon, a text and up to two optional action buttons. Geometry comes from a CQuadSubControlData,
 * either passed in or the shared default loaded by loadDefaultData. run creates the child elements
 * and wires their clicks to the delegates it is given. An action button exists only when its
 * delegate is supplied, and whenever one is active the text and background shrink to leave room
 * for it. clear releases every child, delegate and the data.
 */
namespace dalnetix
{
    using System;
    using System.Windows.Controls;
    using System.Xml;
    using UI.Extension;
    public class CQuadSubControl : Canvas
    {
        public delegate void DelegateOnClick();

        /// <summary>
        /// Shared default geometry; loadDefaultData must run before the parameterless constructor,
        /// because LoadData reads fields of whatever data it receives.
        /// </summary>
        static CQuadSubControlData defaultData = null;
        CQuadSubControlData data;

        CButton actionButton1 = null;
        CButton actionButton2 = null;
        CButton leftButton = null;
        CButton rightButton = null;
        CIconVector backgroundIcon = null;
        CText text = null;

        DelegateOnClick onClickLeft;
        DelegateOnClick onClickRight;
        DelegateOnClick onClickAction1;
        DelegateOnClick onClickAction2;

        public CQuadSubControl()
        {
            LoadData(defaultData);
        }

        public CQuadSubControl(CQuadSubControlData data)
        {
            LoadData(data);
        }

        public bool _leftActive { set { if (leftButton != null) { leftButton._active = value; } } }
        public bool _rightActive { set { if (rightButton != null) { rightButton._active = value; } } }

        public bool Action1Active
        {
            get
            {
                if (actionButton1 == null)
                {
                    return false;
                }
                else
                {
                    return actionButton1._active;
                }
            }
            set
            {
                // Acts only when the state actually changes, so a repeated assignment does not
                // move the layout again; the getter reports false while no action button exists.
                if (actionButton1 != null && actionButton1._active != value)
                {
                    if (value == true)
                    {
                        // With the left button enabled, action button 1 is placed at an x equal to
                        // the left button's width; otherwise it takes the left button's own
                        // position.
                        if (leftButton.IsEnabled)
                        {
                            actionButton1.Left(leftButton.Width);
                        }
                        else
                        {
                            actionButton1.Left(leftButton.Left());
                        }
                        actionButton1.Enable();
                        ShrinkText();
                        ShrinkBackground();
                    }
                    else
                    {
                        actionButton1.Disable();
                        ExpandText();
                        ExpandBackground();
                    }
                    actionButton1._active = value;
                }
            }
        }

        public bool Action2Active
        {
            get
            {
                if (actionButton2 == null)
                {
                    return false;
                }
                else
                {
                    return actionButton2._active;
                }
            }

            set
            {
                if (actionButton2 != null && actionButton2._active != value)
                {
                    if (value == true)
                    {
                        // Action button 2 ends where the right button starts, or takes the right
                        // button's place when that one is disabled. Example: a right button at x
                        // 500 and an action width of 60 give x 440.
                        if (rightButton.IsEnabled)
                        {
                            actionButton2.Left(rightButton.Left() - actionButton2.Width);
                        }
                        else
                        {
                            actionButton2.Left(rightButton.Left());
                        }
                        actionButton2.Enable();
                        ShrinkText();
                        ShrinkBackground();
                    }
                    else
                    {
                        actionButton2.Disable();
                        ExpandText();
                        ExpandBackground();
                    }
                    actionButton2._active = value;
                }
            }
        }

        public string _text { set { if (text != null) { text._text = value; } } }

        public bool NavigationActive
        {
            set
            {
                // Enabling navigation shrinks the background, and ShrinkBackground also leaves
                // room for any action buttons. leftButton and rightButton are used without a null
                // check, so run must have been called first.
                if (value == true)
                {
                    leftButton.Enable();
                    rightButton.Enable();
                    ShrinkBackground();
                }
                else
                {
                    leftButton.Disable();
                    rightButton.Disable();
                    ExpandBackground();
                }
                _leftActive = value;
                _rightActive = value;
            }
        }

        public string ActionButton1Icon { set { actionButton1.SetIcons(value); } }
        public string ActionButton2Icon { set { actionButton2.SetIcons(value); } }

        /// <summary>
        /// An action counts as present when its delegate was passed to run; the layout helpers use
        /// this, not the button's active state, to decide how much space to remove.
        /// </summary>
        bool hasAction1 { get { return onClickAction1 != null; } }
        bool hasAction2 { get { return onClickAction2 != null; } }

        public static void loadDefaultData(XmlReader xml)
        {
            defaultData = new CQuadSubControlData(xml);
        }

        public void run(DelegateOnClick onClickLeft, DelegateOnClick onClickRight)
        {
            run(onClickLeft, onClickRight, null, null);
        }

        public void run(DelegateOnClick onClickLeft, DelegateOnClick onClickRight, DelegateOnClick onClickAction1, DelegateOnClick onClickAction2)
        {
            try
            {
                this.onClickLeft = onClickLeft;
                this.onClickRight = onClickRight;
                this.onClickAction1 = onClickAction1;
                this.onClickAction2 = onClickAction2;

                backgroundIcon = CIconVector.create(data.backgroundIconData, this);
                leftButton = CButton.create(data.leftButtonData, this, onBtnLeftClick);
                rightButton = CButton.create(data.rightButtonData, this, onBtnRightClick);
                text = CText.create(data.textData, this);

                // Action buttons are created only for supplied delegates, so actionButton1 and
                // actionButton2 stay null otherwise.
                if (hasAction1)
                {
                    actionButton1 = CButton.create(data.ActionButton1Data, this, OnAction1);
                }
                if (hasAction2)
                {
                    actionButton2 = CButton.create(data.ActionButton2Data, this, OnAction2);
                }
                // Text and background start shrunk as soon as any action button exists.
                if (actionButton1 != null || actionButton2 != null)
                {
                    ShrinkText();
                    ShrinkBackground();
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        public void clear()
        {
            // Each child is cleared and its reference dropped, and the delegates and data are
            // released too, so later clicks call nothing.
            try
            {
                if (actionButton1 != null)
                {
                    actionButton1.clear(); actionButton1 = null;
                }
                if (actionButton2 != null)
                {
                    actionButton2.clear(); actionButton2 = null;
                }
                if (leftButton != null)
                {
                    leftButton.clear(); leftButton = null;
                }
                if (rightButton != null)
                {
                    rightButton.clear(); rightButton = null;
                }
                if (backgroundIcon != null)
                {
                    backgroundIcon.clear(); backgroundIcon = null;
                }
                if (text != null)
                {
                    text.clear(); text = null;
                }

                onClickAction1 = null;
                onClickAction2 = null;
                onClickLeft = null;
                onClickRight = null;

                data = null;
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        void LoadData(CQuadSubControlData data)
        {
            this.data = data;
            // A null data throws here, since nothing guards it.
            this.Left(this.data.left);
            this.Top(this.data.top);
            this.Width = this.data.width;
            this.Height = this.data.height;
        }

        void ExpandBackground()
        {
            // The icon is collapsed while its bounds change and re-enabled afterwards, now
            // spanning the control's full left and width.
            backgroundIcon.Collapse();
            backgroundIcon._left = data.left;
            backgroundIcon._width = data.width;
            backgroundIcon.Enable();
        }

        void ShrinkBackground()
        {
            // Starts from the background area in data and removes the width of each present
            // action. Example: BackgroundLeft 40, BackgroundWidth 400 and action widths of 60 give
            // left 100 and width 340 with action 1 only, or width 280 with both.
            backgroundIcon.Collapse();
            backgroundIcon._left = data.BackgroundLeft;
            backgroundIcon._width = data.BackgroundWidth;

            if (hasAction1)
            {
                backgroundIcon._left += (int)actionButton1.Width;
                backgroundIcon._width -= (int)actionButton1.Width;
            }
            if (hasAction2)
            {
                backgroundIcon._width -= (int)actionButton2.Width;
            }
            backgroundIcon.Enable();
        }

        void ExpandText()
        {
            text.Collapse();
            text._left = data.TextLeft;
            text._width = data.TextWidth;
            text.Enable();
        }

        void ShrinkText()
        {
            // Like ShrinkBackground, this starts from the text area in data and trims it by the
            // widths of the present action buttons.
            text.Collapse();
            text._left = data.TextLeft;
            text._width = data.TextWidth;
            if (hasAction1)
            {
                text._left += (int)actionButton1.Width;
                text._width -= (int)actionButton1.Width;
            }
            if (hasAction2)
            {
                if (!hasAction1)
                {
                    text._left += (int)actionButton2.Width;
                    text._width -= (int)actionButton2.Width;
                }
                text._width -= (int)actionButton2.Width;
            }
            text.Enable();
        }

        void onBtnLeftClick()
        {
            // Forwards the click only while a delegate is set; clear sets it back to null.
            if (onClickLeft != null)
            {
                onClickLeft();
            }
        }

        void onBtnRightClick()
        {
            if (onClickRight != null)
            {
                onClickRight();
            }
        }

        void OnAction1()
        {
            if (hasAction1 && onClickAction1 != null)
            {
                onClickAction1();
            }
        }

        void OnAction2()
        {
            if (hasAction2 && onClickAction2 != null)
            {
                onClickAction2();
            }
        }
    }
}
