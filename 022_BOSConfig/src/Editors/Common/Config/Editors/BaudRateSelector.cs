/*
 * Shows a drop-down list of five fixed baud rates for a property grid value, but only when the
 * edited instance is a SettingsInfoGridAdapter and an editor service is available; otherwise the
 * value passes through unchanged. Each edit rebuilds the list box and preselects the current
 * value. It then blocks in DropDownControl until a pick in the list closes it, and the rate the
 * handler stored becomes the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BOSConfig.Editors.Common.Config.SettingsAdapters;

namespace BOSConfig.Editors.Common.Config.Editors
{
    internal class BaudRateSelector : UITypeEditor
    {
        private IWindowsFormsEditorService mEditorService;

        private ListBox mListBox = new ListBox();

        private int mSelectedValue;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            if (!(context?.Instance is SettingsInfoGridAdapter))
                return value;
            
            mEditorService = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (mEditorService == null)
                return value;

            var data = new List<int> { 9600, 19200, 38400, 57600, 115200 };

            SetupListBox(data, value);
            
            mEditorService.DropDownControl(mListBox);
            
            var result = value is int num ? num : 9600;

            // A non-int value counts as 9600 here. Both branches return mSelectedValue, which
            // keeps its preselected starting value when the drop-down closes without a pick.
            return mSelectedValue != result ? mSelectedValue : result;
        }

        private void SetupListBox(List<int> baudRates, object currentValue)
        {
            mListBox?.Dispose();
            mListBox = new ListBox
            {
                SelectionMode = SelectionMode.One,
                Dock = DockStyle.Fill,
                BindingContext = new BindingContext(),
                DataSource = baudRates,
            };

            mListBox.SelectedItem = currentValue;
            mSelectedValue = (int)(currentValue ?? 9600);
            // The handler is attached only after the preselection, so setting SelectedItem does
            // not close the drop-down.
            mListBox.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (mListBox.SelectedItem is int num)
            {
                this.mSelectedValue = num;
                this.mEditorService?.CloseDropDown();
            }
        }
    }
}
