/*
 * A dialog's view model that closes its own window: the dialog host assigns CloseDialog.
 */
using System;

namespace JaldeMex.Omega.Common.Toolkit
{
    public interface ICloseDialogInvoker
    {
        Action CloseDialog { get; set; }
    }
}
