/*
 * Picks one IData from the DataExt array, using the channel last reported by a connection
 * controller.
 */
using lanleLor.Base.Interfaces;
using System;

namespace lanleLor.Base
{
    public class DataExtension
    {
        #region Fields

        private int _selectedChannel;

       
        #endregion
        #region Methods

        public void SubscribeTo(ref EventHandler _event)
        {
             // The ref parameter lets the handler attach to the caller's own event field rather
             // than to a local copy; senders that are not IConnectionController throw on the cast.
             _event += (sender, args) =>
            {
                 _selectedChannel = ((IConnectionController)sender).SelectedChannel;
            };
        }

        #endregion
        #region Properties

        /// <summary>
        /// Yields null when DataExt is unset; a channel outside the array throws.
        /// </summary>
        public IData this[int channel] => DataExt?[channel];

        public IData[] DataExt { get; set; }
        
        public IData Data => this[_selectedChannel];       

        #endregion
    }
}
