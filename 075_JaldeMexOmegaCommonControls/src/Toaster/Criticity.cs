/*
 * Four toaster severity levels, implicitly numbered from 0 (Critical) to 3 (Checked).
 */
namespace JaldeMex.Omega.Common.Controls.Toaster
{
   public enum Criticity
   {
        Critical, 
        Warning, 
        Information, 
        Checked,
        Warn = Warning,
        Error = Critical,
        Info = Information,
        INFO = Information,
    }
}
