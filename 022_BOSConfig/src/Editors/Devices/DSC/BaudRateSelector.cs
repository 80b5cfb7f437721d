/*
 * Lets a property grid pick a device baud rate from a drop-down of five fixed rates. When the pick
 * differs from the current value, it asks for confirmation and sends the new rate to the device at
 * once through the settings host. EditValue fills and shows the list box. The selection handler
 * stores the clicked rate in mValue and closes the drop-down, which lets EditValue continue;
 * mValue is the state the two share.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.SettingsAdapters;

namespace BOSConfig.Editors.Devices.DSC
{
    class BaudRateSelector : UITypeEditor
    {
        /// <summary>
        /// The editor keeps this list box for its whole life and rebuilds it on each edit that has
        /// a context.
        /// </summary>
        private readonly ListBox mComboBoxDescriptions = new ListBox();
        private IWindowsFormsEditorService mWfes;
        private int mValue;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //get the editor service.
            if (provider != null)
            {
                this.mWfes =
                    provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if (this.mWfes != null)
            {
                //check which property it is editing, and show relevant values
                if (context != null)
                {
                    NodeHost host = ((SettingsInfoGridAdapter)context.Instance).Host;

                    var data = new System.Collections.Generic.List<int>() { 9600, 19200, 38400, 57600, 115200 };

                    // A list box that is not placed on a form has no BindingContext of its own,
                    // and DataSource binding needs one.
                    mComboBoxDescriptions.BindingContext = new BindingContext();
                    mComboBoxDescriptions.DataSource = data;

                    mComboBoxDescriptions.Dock = DockStyle.Fill;

                    // Detaching first keeps the handler attached only once, since the same list
                    // box is reused on every edit.
                    mComboBoxDescriptions.SelectedIndexChanged -= this.comboBoxLanguage_SelectedIndexChanged;
                    mComboBoxDescriptions.SelectedIndexChanged += this.comboBoxLanguage_SelectedIndexChanged;
                    mComboBoxDescriptions.SelectedItem = value;
                    if (value != null)
                    {
                        this.mValue = (int)value;
                    }

                    // Blocks until the drop-down closes, either through the selection handler or
                    // because the user dismisses it.
                    this.mWfes.DropDownControl(this.mComboBoxDescriptions);

                    if (value != null)
                    {
                        int newVal = (int)value;

                        // value still holds the incoming rate; when it is 0, the editor returns 0
                        // and sends no rate.
                        if (newVal == 0)
                        {
                            this.mValue = newVal;
                        }
                        else
                        {
                            // For example, with value 9600 and a click on 57600, mValue is 57600.
                            // OK sends SetBaudRate 57600 and returns 57600; Cancel returns 9600.
                            if (newVal != this.mValue) //NOW we know someone has changed the selection
                            {//Change Baud rate immediately, to avoid parameter changed in gui
                                if (MessageBox.Show("This will change the baud rate of the device to " + this.mValue + ". Do you wish to continue?", "Baud rate change", MessageBoxButtons.OKCancel) == DialogResult.OK)
                                {
                                    host.CallFunction("SetBaudRate", this.mValue);
                                }
                                else
                                {
                                    this.mValue = newVal;
                                }
                            }
                        }
                    }
                }
                return this.mValue;
            }
            return value;
        }

        private void comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mWfes != null)
            {
                this.mValue = (int)mComboBoxDescriptions.SelectedItem;
                this.mWfes.CloseDropDown();
            }
        }
    }
}
