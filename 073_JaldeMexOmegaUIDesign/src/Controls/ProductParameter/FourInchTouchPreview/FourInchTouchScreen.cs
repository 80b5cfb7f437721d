/*
 * Holds one preview screen: its Id, the name shown on it and the ordered icon items placed on it.
 * Replacing Items raises a change notification. Items added to the existing collection rely on the
 * ObservableCollection's own events instead.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    internal class FourInchTouchScreen : NotifyPropertyChangedBase
    {
        #region Attributes

        private ObservableCollection<FourInchTouchChannel> _items = new ObservableCollection<FourInchTouchChannel>();

        #endregion

        #region Public attributes

        /// <summary>
        /// UpdateScreens matches this value to keep a screen selected across rebuilds. It is empty
        /// when the screen has no name parameter.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public List<MultitouchChannel> Channels { get; set; }

        public ObservableCollection<FourInchTouchChannel> Items
        {
            get { return _items; }
            set
            {
                if (_items != value)
                {
                    _items = value;
                    OnPropertyChanged("Items");
                }
            }
        }

        #endregion
    }
}
