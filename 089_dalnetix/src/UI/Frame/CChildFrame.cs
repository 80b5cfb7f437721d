/*
 * Frame carrying a settable reference to the CChildControllerFrame that controls it; it adds
 * nothing else to CFrame.
 */
namespace dalnetix.UI.Frame
{
    public abstract class CChildFrame : CFrame
    {
        #region Construction

        public CChildFrame() : base() { }
        #endregion Construction

        #region Methods

        public virtual CChildControllerFrame Controller { get; set; }

        #endregion Methods
    }
}
