namespace dalnetix.UI.Frame
{
    /// <summary>
    /// - UI layer -
    /// Destination: represent a padding.
    /// </summary>
    public sealed class CPaddingFrame : CFrame
    {
        #region Construction

        public CPaddingFrame() { }

        #endregion Construction

        #region Methods

        public override void Start() { }

        public override void Stop() { }

        #endregion Methods
    }
}
