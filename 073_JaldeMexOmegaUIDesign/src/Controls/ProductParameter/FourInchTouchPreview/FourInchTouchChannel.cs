/*
 * Base view model for one channel tile on the preview screen. It reads the channel's display name
 * from its parameters and sizes the tile so that the given numbers of columns and rows fill the
 * screen with 14-pixel gaps between tiles.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System.Linq;
    using Common.Toolkit;
    using OmegaProduct;

    public class FourInchTouchChannel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Width shares 422 pixels among the columns and Height shares 358 among the rows. With 2
        /// columns, (422 - 14) / 2 = 204; with 3 rows, (358 - 28) / 3 = 110. Integer division drops
        /// any remainder, and a count of 0 makes the getter throw DivideByZeroException.
        /// </summary>
        private readonly int _columnCount;
        private readonly int _rowCount;

        /// <summary>
        /// Gets or sets the text describing the channel.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets the channel width.
        /// </summary>
        public int Width { get { return (422 - ((_columnCount - 1) * 14)) / _columnCount; } }

        /// <summary>
        /// Gets the channel height
        /// </summary>
        public int Height { get { return (358 - ((_rowCount - 1) * 14)) / _rowCount; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="FourInchTouchChannel"/> class.
        /// </summary>
        /// <param name="channel">The channel view model.</param>
        /// <param name="columnCount">the number of preview columns.</param>
        /// <param name="rowCount">The number of preview rows.</param>
        public FourInchTouchChannel(ChannelViewModel channel, int columnCount, int rowCount)
        {
            _columnCount = columnCount;
            _rowCount = rowCount;

            // Parameters without a Definition are dropped before the Id test. When no
            // Function_name parameter exists, Text stays null.
            var functionNameParameter = channel.Function.GetParameters(true).Where(p => p.Definition != null).ToList()
                .FirstOrDefault(p => p.Definition.Id == "Function_name");

            if (functionNameParameter != null)
            {
                Text = functionNameParameter.Value;
            }
        }
    }
}
