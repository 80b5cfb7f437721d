using BOSCommon.Node.Attributes;
using BOSCommon.Node.Object;
using System;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Helpers
{
    public class GenericCell : DataGridViewTextBoxCell
    {
        private GenericEditingControl ctl;
        private readonly ISettingsPanel mSettingsPanel;

        private readonly BOSCommon.Node.Common.NodeHost mHostOfEditingObject;
        public GenericCell() : base()
        {
            //Work is done when connecting a control to that cell inside the DataGridView
        }

        public GenericCell(ISettingsPanel settingsPanel, BOSCommon.Node.Common.NodeHost hostOfEditingObject)
        {
            mSettingsPanel = settingsPanel;
            mHostOfEditingObject = hostOfEditingObject;
        }

        //1st piece of the puzzle...sets up the Editor
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ctl = DataGridView.EditingControl as GenericEditingControl;
            if (ctl is not null)
            {
                //Update styling depending on the values type
                ctl.EditedType = ValueType;
                
                if (DataGridView.Rows[rowIndex].Tag is NodeValueData nvd)
                {
                    ctl.ReadOnly = nvd.ReadOnly;
                }
                ctl.TextBoxReadOnly(ctl.Editor is not null);
                
                if (Value is HostObject ho && ho.Host == null)
                {
                    ho.Host = mHostOfEditingObject;
                }
              
                ctl.Value = Value;               
                ctl.ValueChanged -= Ctl_ValueChanged;
                ctl.ValueChanged += Ctl_ValueChanged;
            }
        }

        private void Ctl_ValueChanged(object sender, EventArgs e)
        {
            Value = ctl.Value;
            mSettingsPanel?.CellChanged(ColumnIndex, RowIndex);
        }

        //Cleanup when a cell is no longer assigned to an editor
        protected override void OnLeave(int rowIndex, bool throughMouseClick)
        {
            if (ctl is not null)
            {
                ctl.ValueChanged -= Ctl_ValueChanged;
            }
        }

        //2nd piece of the puzzle: Used by DataGridView control to create an editor for a cell
        public override Type EditType => typeof(GenericEditingControl);

        //3rd piece of the puzzle!
        public override Type ValueType
        {
            get
            {
                // Attempt to return the cell's actual value type. If null,
                // return object.
                if (Value != null)
                {
                    return Value.GetType();
                }
                else
                {
                    return typeof(object);
                }
            }
        }

        //4th piece of the puzzle. Whats shown when a new blank row is displayed
        public override object DefaultNewRowValue => "";

        public bool IsSettable { get; set; }

        /// <summary>
        /// D.Member that implement's the DataGridViewCell's GetFormattedValue method. 
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (value == null)
            {
                return null;
            }

            return value.ToString();
        }
    }
}
