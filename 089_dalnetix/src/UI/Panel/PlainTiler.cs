/*
 * Tiler that fills every slot with a new frame of type F at construction, so a 2x3 design starts
 * with six default frames.
 */
using dalnetix.UI.Frame;
using System;

namespace dalnetix.UI.Panel
{
    public class PlainTiler<F> : Tiler<F> where F : CFrame, new()
    {
        #region Constructor
        public PlainTiler() : this(Design.Grid_2x3) {}
        public PlainTiler(Configuration configuration) : base(configuration)
        {
            Initialize();
        }
        public PlainTiler(Design design) : base(design)
        {
            Initialize();
        }
        private void Initialize()
        {
            // Slots is already known here because the base constructor chain has run first.
            for (int i = 0; i < Slots; i++)
            {
                Add(new F());
            }
        }
        #endregion
        public override void SetConfigurationMode(bool enable)
        {
            throw new NotImplementedException("PlainTiler does not support configuration mode change yet.");
        }
    }
}
