/*
 * Offers a drop-down list of USB devices in a property grid, fetching the list from the settings
 * host's GetUSBDevices function on each edit that has a context. EditValue binds the list to the
 * shared list box, preselects the current value and blocks in DropDownControl. The selection
 * handler closes the drop-down after a click. The item selected when the drop-down closes is
 * returned, with no confirmation step.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using RenriLia.EIB.Config;

namespace BOSConfig.Editors.Devices.EIB
{
    public class USBSelector : UITypeEditor
    {
        private readonly ListBox mComboBoxDescriptions = new ListBox();
        private IWindowsFormsEditorService mWfes;
        private USBDevice mValue;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // get the editor service.
            if (provider != null)
            {
                this.mWfes =
                    provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if (this.mWfes != null)
            {
                // check which property it is editing, and show relevant values
                if (context != null)
                {
                    // Skipped when context is null; the list box then keeps the devices bound by
                    // the previous edit.
                    var host = ((SettingsInfoGridAdapter)context.Instance).Host;
                    var data = (System.Collections.Generic.List<USBDevice>)host.CallFunction("GetUSBDevices", null);

                    // Needed for DataSource binding, because the list box is not on a form.
                    mComboBoxDescriptions.BindingContext = new BindingContext();
                    mComboBoxDescriptions.DataSource = data;
                }

                mComboBoxDescriptions.Dock = DockStyle.Fill;

                // Detach, then attach, so the handler stays wired only once on the reused list
                // box.
                mComboBoxDescriptions.SelectedIndexChanged -= this.comboBoxLanguage_SelectedIndexChanged;
                mComboBoxDescriptions.SelectedIndexChanged += this.comboBoxLanguage_SelectedIndexChanged;
                mComboBoxDescriptions.SelectedItem = value;

                this.mWfes.DropDownControl(this.mComboBoxDescriptions);

                // Read after the drop-down closes, so dismissing it without a click returns
                // whatever item was preselected.
                this.mValue = (USBDevice)mComboBoxDescriptions.SelectedItem;
                return this.mValue;
            }

            return value;
        }

        private void comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mWfes != null)
            {
                this.mValue = (USBDevice)mComboBoxDescriptions.SelectedItem;
                this.mWfes.CloseDropDown();
            }
        }
    }
}
