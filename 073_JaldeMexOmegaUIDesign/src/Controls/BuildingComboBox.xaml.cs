/*
 * Combo box code-behind that marks the four arrow keys as handled in the preview phase, so those
 * keys do not reach the combo box's own key handling.
 */
namespace JaldeMex.Omega.UI.Design.Controls
{
   #region using

   using System.Windows.Controls;
   using System.Windows.Input;

   #endregion

   public partial class BuildingComboBox
   {
      #region constructor

      public BuildingComboBox()
      {
         this.InitializeComponent();
      }

      #endregion

      #region overrides

      /// <summary>
      /// Filter some keyDown event
      /// </summary>
      /// <param name="e"></param>
      protected override void OnPreviewKeyDown(KeyEventArgs e)
      {
         // base.OnPreviewKeyDown is not called for any key; only Left, Up, Right and Down are
         // marked handled.
         switch (e.Key)
         {
            // left / up / right / down arrows
            case Key.Left:
            case Key.Up:
            case Key.Right:
            case Key.Down:
               e.Handled = true;
               break;
         }
      }

      #endregion
    }
}
