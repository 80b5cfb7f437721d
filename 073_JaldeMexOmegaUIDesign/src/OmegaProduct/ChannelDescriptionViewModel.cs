/*
 * Exposes the name and grid cell of one ChannelViewModel for a description layout. Each getter
 * reads through the associated channel's function on every access. It falls back to an empty name
 * or the first cell when the channel, its function or a position is missing. The 1-based Row and
 * Col are turned into 0-based indexes.
 */
namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    using JaldeMex.Omega.Common.Toolkit;
    using System.Windows;

    /// <summary>
    /// Class ChannelDescriptionViewModel.
    /// </summary>
    public class ChannelDescriptionViewModel : NotifyPropertyChangedBase
    {
        #region private members

        /// <summary>
        /// The channelAssociated.
        /// </summary>
        private ChannelViewModel channelAssociated;
        #endregion

        #region public members

        /// <summary>
        /// Gets or sets the ChannelViewModel. 
        /// </summary>
        public ChannelViewModel ChannelAssociated
        {
            get { return channelAssociated; }
            set
            {
                if (this.channelAssociated != value)
                {
                    this.channelAssociated = value;
                    // Only this property raises a change; ChannelName, Col and Row are computed on
                    // each read.
                    this.OnPropertyChanged("ChannelAssociated");
                }
            }
        }

        /// <summary>
        /// Gets the channel name.
        /// </summary>
        public string ChannelName
        {
            get 
            {
                if (this.ChannelAssociated == null || this.ChannelAssociated.Function == null) { return string.Empty; }
                // Reads the function's name rather than ChannelViewModel.Name, so a name set on
                // the view model after construction does not appear here.
                return this.ChannelAssociated.Function.Name;
            }
        }

        /// <summary>
        /// Gets the number of Column.
        /// </summary>
        public int Col
        {
            get
            {
                // All three links of the chain must be present before the stored column is used.
                if (this.ChannelAssociated != null && this.ChannelAssociated.Function != null && this.ChannelAssociated.Function.Channel.Col.HasValue)
                {
                    // Converts to 0-based, e.g. a stored column of 1 gives grid column 0.
                    return this.ChannelAssociated.Function.Channel.Col.Value - 1;
                }
                else
                {
                    // A missing channel, function or column maps to the first column.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the number of Row.
        /// </summary>
        public int Row
        {
            get
            {
                if (this.ChannelAssociated != null && this.ChannelAssociated.Function != null && this.ChannelAssociated.Function.Channel.Row.HasValue)
                {
                    // A stored row of 2 gives grid row 1.
                    return this.ChannelAssociated.Function.Channel.Row.Value - 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the rowSpan value.
        /// </summary>
        public int RowSpan
        {
            // One cell per channel in both directions.
            get { return 1; }
        }

        /// <summary>
        /// Gets the colSpan value.
        /// </summary>
        public int ColSpan
        {
            get { return 1; }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelDescriptionViewModel"/> class.
        /// </summary>
        /// <param name="channelParent">The channelParent.</param>
        public ChannelDescriptionViewModel(ChannelViewModel channelParent)
        {
            // Goes through the setter, so a change notification is raised during construction when
            // a non-null channel is given; null is accepted and yields the empty defaults.
            this.ChannelAssociated = channelParent;
        }

        #endregion
    }
}
