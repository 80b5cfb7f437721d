using System;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Helpers
{
    public class GenericColumn : DataGridViewColumn
    {
        /// <summary>
        /// Member of the DataGridViewGenericColumn class. Constructor.
        /// </summary>
        public GenericColumn()
           : base(new GenericCell())
        { //needs to pass a cell template of its own cell class
        }


        //Member that implements the CellTemplate's Get and Set accessor methods. Handles cell initialization.
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                if (value != null && !typeof(GenericCell).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("Must be a CalendarCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
