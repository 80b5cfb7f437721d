/*
 * Plain data for one preview channel; symbol type, symbol function and screen design are typed
 * object, so readers must cast them.
 */
using System;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview
{
    public class MultitouchChannel
    {
        public string Id { get; set; }

        public string PresetId { get; set; }

        public Object SymbolType { get; set; }

        public Object SymbolFunction { get; set; }

        public Object ScreenDesign { get; set; }
    }
}
