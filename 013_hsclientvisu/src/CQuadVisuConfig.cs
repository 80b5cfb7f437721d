/*
 * Builds an edit popup for the entries of a CQuadVisu.Settings.ButtonConfiguration array: one
 * entry at a time, the user edits its caption, steps its function and up to four floor slots
 * through arrow click areas, and can mark it as the startup entry. Show snapshots the settings
 * with Store, builds the controls in run, shows the popup and loads entry 0. Every click area
 * carries a numeric id that onKeyUp routes to a handler. Handlers write function, floor and
 * startup changes straight into the shared settings object, while the caption is copied back only
 * when paging or confirming. Abort calls Restore to roll back to the snapshot, and Hide tears the
 * controls down again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Selsatia.QC.Floorplan;
using dalnetix;
using dalnetix.UI.Popup;

namespace hs_client_visu
{
    /// <summary>
    /// Groups a list-style input field with its previous and next arrow click areas so the three
    /// can be shown or hidden together.
    /// </summary>
    internal class ComboField
    {
        private bool visible;
        internal CAlphaPopupField Field { get; set; }
        internal CPopupClickArea PreviousButton { get; set; }
        internal CPopupClickArea NextButton { get; set; }

        /// <summary>
        /// The setter writes through to all three controls, so Field and both arrows must be
        /// assigned before Visible is set.
        /// </summary>
        internal bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Field._visible = value;
                PreviousButton._visible = value;
                NextButton._visible = value;
            }
        }
    }

    /// <summary>
    /// Holds the controls for one entry: caption, function combo, four floor combos and the startup
    /// checkbox. The same instance is reused for every entry, and its contents are swapped as the
    /// user pages.
    /// </summary>
    internal class ButtonDefinition
    {
        private bool visible;
        internal CAlphaPopupField CaptionField { get; set; }
        internal ComboField ButtonFunction { get; set; }
        internal ComboField[] Floor { get; set; }
        internal CPopupClickArea IsStartup { get; set; }

        /// <summary>
        /// Only the ComboField containers are created here; their fields and arrows, CaptionField
        /// and IsStartup stay null until run assigns them.
        /// </summary>
        internal ButtonDefinition()
        {
            ButtonFunction = new ComboField();
            Floor = new ComboField[4];
            for (int i = 0; i < 4; i++)
            {
                Floor[i] = new ComboField();
            }
        }

        internal bool Visible
        {
            get { return visible; }
            // Cascades visibility to the caption, the function combo, all four floor combos and
            // the checkbox, so every one of them must already exist.
            set
            {
                visible = value;
                CaptionField._visible = value;
                ButtonFunction.Visible = value;
                for (int i = 0; i < 4; i++)
                {
                    Floor[i].Visible = value;
                }
                IsStartup._visible = value;
            }
        }
    }

    public sealed class CQuadVisuConfig : CAlphaPopupBase
    {
        /// <summary>
        /// Prefix for every translation key in this popup; suffixes such as "title", "hint" or a
        /// lowercased function name are appended to it.
        /// </summary>
        private const string VisuL10NKeyPrefix = @"#1-22.config.";
        /// <summary>
        /// The settings object being edited in place; changes land in it immediately, not only on
        /// confirm.
        /// </summary>
        private CQuadVisu.Settings settings;
        private fpBuilding building;

        private CAlphaPopupHeader header;
        private ButtonDefinition Button;
        /// <summary>
        /// Fixed order in which the function arrows step through the functions; functionIndex is a
        /// position in this list.
        /// </summary>
        private List<CQuadVisu.Settings.ButtonFunction> buttonFunction;
        private CPopupClickArea clickOk;
        private CPopupClickArea clickEsc;
        private CPopupClickArea clickUp;
        private CPopupClickArea clickDown;

        private Action<CPopup.PopupResult> onOkay;
        private Action<CPopup.PopupResult> onAbort;

        private string headerTitle;
        private string caption1;
        private string caption2;
        private int functionIndex;
        /// <summary>
        /// Working copy of the four floor slots of the selected entry, each an index into
        /// building.FloorList or -1 for no floor.
        /// </summary>
        private int[] floorIndex;
        /// <summary>
        /// Index into settings.ButtonConfiguration of the entry shown in the fields.
        /// </summary>
        private int selectedButton;
        /// <summary>
        /// Entry that held the startup flag before the last UpdateStartUp call, used to hand the
        /// flag back when the checkbox is unchecked.
        /// </summary>
        private int lastSetupFloor;

        /// <summary>
        /// Only stores the building and prepares lists; no controls exist until run is called.
        /// </summary>
        public CQuadVisuConfig(fpBuilding building)
        {
            this.building = building;
            floorIndex = new int[4];
            headerTitle = CTranslate.translate(VisuL10NKeyPrefix + @"title");
            buttonFunction = new List<CQuadVisu.Settings.ButtonFunction> {CQuadVisu.Settings.ButtonFunction.Floor_1, CQuadVisu.Settings.ButtonFunction.Floor_2, CQuadVisu.Settings.ButtonFunction.Floor_4, CQuadVisu.Settings.ButtonFunction.Preferred_Floor};
        }

        /// <summary>
        /// Creates all controls. The ids passed to CPopupClickArea.create are the key values
        /// onKeyUp switches on: 1 and 2 for the function arrows, (i + 1) * 10 and (i + 1) * 10 + 1
        /// for floor slot i (slot 2 gives 30 and 31), 50 for the checkbox and 100 to 103 for OK,
        /// Esc, up and down.
        /// </summary>
        public void run(Canvas display)
        {
            try
            {
                base.run(display);

                header = new CAlphaPopupHeader(CAlphaPopupBase._defaultHeaderData);
                header.run(this);
                header._title = headerTitle;

                // column: description, function and floors
                Button = new ButtonDefinition();
                Button.CaptionField = myInputList.createInputField(InputFieldData[0]);
                Button.CaptionField._caption = CTranslate.translate(VisuL10NKeyPrefix + @"description");

                Button.ButtonFunction.Field = myInputList.createInputField(ListFieldData[1]);
                Button.ButtonFunction.Field._caption = CTranslate.translate(VisuL10NKeyPrefix + @"function");
                Button.ButtonFunction.PreviousButton = CPopupClickArea.create(this, ClickFieldData[1, 0], this, 1);
                Button.ButtonFunction.NextButton = CPopupClickArea.create(this, ClickFieldData[1, 1], this, 2);

                for (int i = 0; i <= 3; i++)
                {
                    Button.Floor[i].Field = myInputList.createInputField(ListFieldSmallData[6 + i]);
                    Button.Floor[i].Field._caption = CTranslate.translate(String.Format(VisuL10NKeyPrefix + @"floor4_{0}", i));
                    Button.Floor[i].PreviousButton = CPopupClickArea.create(this, ClickFieldSmallData[6 + i, 0], this, (i + 1) * 10);
                    Button.Floor[i].NextButton = CPopupClickArea.create(this, ClickFieldSmallData[6 + i, 1], this, (i + 1) * 10 + 1);
                }

                // checkbox
                Button.IsStartup = CPopupClickArea.create(this, CheckBoxData[2], this, 50);
                Button.IsStartup._text = CTranslate.translate(VisuL10NKeyPrefix + @"startupfloor");

                // buttons
                clickOk = CPopupClickArea.create(this, _defaultClickOkData, this, 100);
                clickEsc = CPopupClickArea.create(this, _defaultClickEscData, this, 101);
                clickUp = CPopupClickArea.create(this, _defaultClickUpData, this, 102);
                clickDown = CPopupClickArea.create(this, _defaultClickDownData, this, 103);
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }
        /// <summary>
        /// Releases the field and both arrows of one combo and nulls them, skipping any that were
        /// never created.
        /// </summary>
        private void ClearField(ComboField cf)
        {
            if (cf.Field != null)
            {
                cf.Field.clear();
                cf.Field = null;
            }
            if (cf.NextButton != null)
            {
                cf.NextButton.clear();
                cf.NextButton = null;
            }
            if (cf.PreviousButton != null)
            {
                cf.PreviousButton.clear();
                cf.PreviousButton = null;
            }
        }
        /// <summary>
        /// Tears down in roughly reverse order of run. Nulling the callbacks makes a later Confirm
        /// do nothing.
        /// </summary>
        public void clear()
        {
            try
            {
                base.clear();

                if (header != null)
                {
                    header.clear();
                    header = null;
                }

                if (Button.CaptionField != null)
                {
                    Button.CaptionField.clear();
                    Button.CaptionField = null;
                }
                ClearField(Button.ButtonFunction);
                for (int i = 0; i < 4; i++)
                {
                    ClearField(Button.Floor[i]);
                }
                Button.IsStartup.clear();
                Button.IsStartup = null;

                if (clickOk != null)
                {
                    clickOk.clear();
                    clickOk = null;
                }
                if (clickEsc != null)
                {
                    clickEsc.clear();
                    clickEsc = null;
                }
                if (clickUp != null)
                {
                    clickUp.clear();
                    clickUp = null;
                }
                if (clickDown != null)
                {
                    clickDown.clear();
                    clickDown = null;
                }
                onAbort = null;
                onOkay = null;
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Call order matters: the settings must be stored before any edit so Abort can restore
        /// them, and run must come before UpdateFieldsFromButton, which writes into the controls
        /// run creates.
        /// </summary>
        internal void Show(Canvas display, Action<CPopup.PopupResult> onFinish, CQuadVisu.Settings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            this.settings = settings;
            // Snapshot taken before any handler mutates settings; Abort rolls back to it.
            settings.Store();
            // Both outcomes go to the same callback, distinguished by the PopupResult argument.
            onOkay = onFinish;
            onAbort = onFinish;

            run(display);
            show();
            //fill fields with values
            UpdateFieldsFromButton(0);
        }

        internal void Hide()
        {
            clear();
            hide();
        }

        /// <summary>
        /// Loads entry btnIndex into the shared controls and makes it the selected entry. Because
        /// UpdateFunctionField and UpdateFloorField write back into settings, loading also
        /// normalises the entry, for example by resetting unused floor slots to -1.
        /// </summary>
        private void UpdateFieldsFromButton(int btnIndex)
        {
            // The hint shows a one-based entry number, so entry 0 is shown as 1.
            header._hint = CTranslate.translate(VisuL10NKeyPrefix + @"hint") + " " + (btnIndex + 1);
            selectedButton = btnIndex;
            // desc.
            Button.CaptionField._value = settings.ButtonConfiguration[selectedButton].Caption;
            // functions
            functionIndex = buttonFunction.IndexOf(settings.ButtonConfiguration[btnIndex].Function);
            UpdateFunctionField(functionIndex);
            //floors
            Button.CaptionField._value = settings.ButtonConfiguration[selectedButton].Caption;
            for (int i = 0; i < 4; i++)
            {
                floorIndex[i] = settings.ButtonConfiguration[btnIndex].FloorIndex[i];
                UpdateFloorField(i, floorIndex[i]);
            }
            // The checkbox state reflects the flag already stored on this entry.
            Button.IsStartup._secState = settings.ButtonConfiguration[btnIndex].IsStartupFloor;
        }

        /// <summary>
        /// Dispatches click-area ids set up in run. When isPrimary is false, only id 50 is handled,
        /// and it unchecks the startup box.
        /// </summary>
        public override void onKeyUp(int key, bool isPrimary)
        {
            try
            {
                switch (isPrimary)
                {
                    case true:
                        switch (key)
                        {
                            case 100:
                                Confirm();
                                break;
                            case 101:
                                Abort();
                                break;
                            case 102:
                                ChangeToPreviousConfiguration();
                                break;
                            case 103:
                                ChangeToNextConfiguration();
                                break;
                            case 1:
                                OnPreviousFunction();
                                break;
                            case 2:
                                OnNextFunction();
                                break;
                            case 10:
                            case 20:
                            case 30:
                            case 40:
                                // Floor ids map to a slot index: 10 gives 10 / 10 - 1 = 0 and 40
                                // gives 3.
                                OnPreviousFloor(key / 10 - 1);
                                break;
                            case 11:
                            case 21:
                            case 31:
                            case 41:
                                // Next-floor ids are one higher, so one is subtracted first: 31
                                // gives (31 - 1) / 10 - 1 = 2.
                                OnNextFloor((key - 1) / 10 - 1);
                                break;
                            case 50:
                                // Checking moves the startup flag to the selected entry and
                                // remembers the previous holder in lastSetupFloor.
                                Button.IsStartup._secState = true;
                                UpdateStartUp(selectedButton);
                                break;
                        }
                        break;
                    case false:
                        if (key == 50)
                        {
                            Button.IsStartup._secState = false;
                            // The old lastSetupFloor is passed by value before UpdateStartUp
                            // overwrites it. Example: entry 2 held the flag and entry 0 was
                            // checked, giving lastSetupFloor 2. Unchecking then gives the flag
                            // back to 2 and records 0.
                            UpdateStartUp(lastSetupFloor);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Leaves exactly one entry flagged: it records the last currently flagged entry in
        /// lastSetupFloor, clears the flag on all entries, then sets it on idx.
        /// </summary>
        private void UpdateStartUp(int idx)
        {
            for (int i = 0; i < settings.ButtonConfiguration.Length; i++)
            {
                if (settings.ButtonConfiguration[i].IsStartupFloor)
                {
                    lastSetupFloor = i;
                }
                settings.ButtonConfiguration[i].IsStartupFloor = false;
            }
            settings.ButtonConfiguration[idx].IsStartupFloor = true;
        }

        /// <summary>
        /// Only the caption needs copying here, because function, floor and startup edits were
        /// already written into settings as they happened.
        /// </summary>
        private void Confirm()
        {
            if (onOkay != null)
            {
                settings.ButtonConfiguration[selectedButton].Caption = Button.CaptionField._value;
                onOkay(CPopup.PopupResult.Okay);
            }
        }

        /// <summary>
        /// Restore undoes every edit since Show, including those on entries paged away from.
        /// </summary>
        private void Abort()
        {
            settings.Restore();
            if (onAbort != null)
            {
                onAbort(CPopup.PopupResult.Esc);
            }
        }

        /// <summary>
        /// The caption is saved first because the caption field is shared by all entries; paging
        /// without saving would lose the typed text.
        /// </summary>
        private void ChangeToNextConfiguration()
        {
            //store current caption
            settings.ButtonConfiguration[selectedButton].Caption = Button.CaptionField._value;

            selectedButton++;
            // With 4 entries, moving from 2 to 3 gives 3 >= 3, so _secState is set on the down
            // button; a further press clamps back to 3.
            clickDown._secState = selectedButton >= settings.ButtonConfiguration.Length - 1;
            if (clickDown._secState)
            {
                selectedButton = settings.ButtonConfiguration.Length - 1;
            }
            clickUp._secState = selectedButton <= 0;

            UpdateFieldsFromButton(selectedButton);
        }

        private void ChangeToPreviousConfiguration()
        {
            //store current caption
            settings.ButtonConfiguration[selectedButton].Caption = Button.CaptionField._value;

            // Going below 0 clamps to 0 and sets _secState on the up button.
            selectedButton--;
            clickUp._secState = selectedButton <= 0;
            if (clickUp._secState)
            {
                selectedButton = 0;
            }
            clickDown._secState = selectedButton >= settings.ButtonConfiguration.Length;

            UpdateFieldsFromButton(selectedButton);
        }

        /// <summary>
        /// Stops at the first function in the list; there is no wrap-around.
        /// </summary>
        private void OnPreviousFunction()
        {
            if (buttonFunction != null)
            {
                if (functionIndex > 0)
                {
                    UpdateFunctionField(--functionIndex);
                }
            }
        }

        /// <summary>
        /// Stops at the last function in the list.
        /// </summary>
        private void OnNextFunction()
        {
            if (buttonFunction != null)
            {
                if (functionIndex < buttonFunction.Count - 1)
                {
                    UpdateFunctionField(++functionIndex);
                }
            }
        }

        /// <summary>
        /// Writes the function at position index into the selected entry, shows its translated name
        /// and sets _secState on whichever arrow has reached an end of the list. It then adjusts
        /// which floor slots are visible and how they are labelled.
        /// </summary>
        private void UpdateFunctionField(int index)
        {
            settings.ButtonConfiguration[selectedButton].Function = buttonFunction[index];
            Button.ButtonFunction.Field._value =
                CTranslate.translate(VisuL10NKeyPrefix + settings.ButtonConfiguration[selectedButton].Function.ToString().ToLower());
            Button.ButtonFunction.PreviousButton._secState = (index <= 0);
            Button.ButtonFunction.NextButton._secState = (buttonFunction.Count <= 0 || index >= buttonFunction.Count - 1);

            // Preferred_Floor has no case here, so slot visibility and captions stay as the
            // previously shown function left them.
            switch (buttonFunction[index])
            {
                case CQuadVisu.Settings.ButtonFunction.Floor_1:
                    Button.Floor[0].Visible = true;
                    Button.Floor[0].Field._caption = CTranslate.translate(VisuL10NKeyPrefix + @"floor1_0");
                    Button.Floor[1].Visible = false;
                    Button.Floor[2].Visible = false;
                    Button.Floor[3].Visible = false;
                    //reset floors
                    floorIndex[1] = -1;
                    floorIndex[2] = -1;
                    floorIndex[3] = -1;
                    UpdateFloorField(1, -1);
                    UpdateFloorField(2, -1);
                    UpdateFloorField(3, -1);
                    break;
                case CQuadVisu.Settings.ButtonFunction.Floor_2:
                    Button.Floor[0].Visible = true;
                    Button.Floor[0].Field._caption = CTranslate.translate(VisuL10NKeyPrefix + @"floor2_0");
                    Button.Floor[1].Visible = true;
                    Button.Floor[1].Field._caption = CTranslate.translate(VisuL10NKeyPrefix + @"floor2_1");
                    Button.Floor[2].Visible = false;
                    Button.Floor[3].Visible = false;
                    //reset floors (only 1 and 2 allowed)
                    floorIndex[2] = -1;
                    floorIndex[3] = -1;
                    UpdateFloorField(2, -1);
                    UpdateFloorField(3, -1);
                    break;
                case CQuadVisu.Settings.ButtonFunction.Floor_4:
                    Button.Floor[0].Visible = true;
                    Button.Floor[0].Field._caption = CTranslate.translate(VisuL10NKeyPrefix + @"floor4_0");
                    Button.Floor[1].Visible = true;
                    Button.Floor[1].Field._caption = CTranslate.translate(VisuL10NKeyPrefix + @"floor4_1");
                    Button.Floor[2].Visible = true;
                    Button.Floor[3].Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Returns false if another slot holds the same floor index as slot index; slots at -1
        /// never count as a clash, so a slot at -1 always passes.
        /// </summary>
        private bool CheckFloorField(int index)
        {
            int actVal = floorIndex[index];
            for (int i = 0; i < 4; i++)
            {
                if (i != index)
                {
                    if (floorIndex[i] != -1)
                    {
                        if (floorIndex[i] == actVal)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Steps slot floorNo down, skipping floors used by other slots through recursion, and can
        /// go as far as -1. Example: slot 0 at 2 and slot 1 at 1 gives 1, which clashes, so the
        /// recursion moves to 0.
        /// </summary>
        private void OnPreviousFloor(int floorNo)
        {
            if (building != null)
            {
                if (floorIndex[floorNo] >= 0)
                {
                    floorIndex[floorNo]--;
                    // -1 is never a clash, so the recursion always ends there at the latest.
                    if (floorIndex[floorNo] != -1 && !CheckFloorField(floorNo))
                    {
                        OnPreviousFloor(floorNo);
                    }
                }
            }
            UpdateFloorField(floorNo, floorIndex[floorNo]);
        }

        /// <summary>
        /// Steps slot floorNo up, skipping floors used by other slots. If it ends on the last floor
        /// and that floor is taken, the slot falls back to -1. Example: with 3 floors, slot 0 at 1
        /// and slot 1 at 2, Next moves slot 0 to 2, which clashes, so it becomes -1.
        /// </summary>
        private void OnNextFloor(int floorNo)
        {
            if (building != null)
            {
                if (floorIndex[floorNo] < building.FloorList.Count - 1)
                {
                    floorIndex[floorNo]++;
                    // Recursion stops at the last floor, so the check after it catches a clash
                    // that recursion cannot step past.
                    if (floorIndex[floorNo] != building.FloorList.Count - 1 && !CheckFloorField(floorNo))
                    {
                        OnNextFloor(floorNo);
                    }
                    //last floor not ok?
                    if (!CheckFloorField(floorNo))
                    {
                        floorIndex[floorNo] = -1;
                    }
                    UpdateFloorField(floorNo, floorIndex[floorNo]);
                }
            }
        }

        /// <summary>
        /// Writes the slot into the selected entry's settings and displays it, with "-" for -1 or
        /// the floor's Name otherwise. It sets _secState on the previous arrow at -1 and on the
        /// next arrow at the last floor or when the building has no floors.
        /// </summary>
        private void UpdateFloorField(int floorNo, int index)
        {
            settings.ButtonConfiguration[selectedButton].FloorIndex[floorNo] = index;
            if (index < 0)
                Button.Floor[floorNo].Field._value = "-";

            else
                Button.Floor[floorNo].Field._value = building.FloorList[index].Name;
            Button.Floor[floorNo].PreviousButton._secState = (index <= -1);
            Button.Floor[floorNo].NextButton._secState = (building.FloorList.Count <= 0 || index >= building.FloorList.Count - 1);

        }
    }
}
