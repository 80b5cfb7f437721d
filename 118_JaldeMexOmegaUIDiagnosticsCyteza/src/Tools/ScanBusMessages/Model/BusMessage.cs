/*
 * Holds one row of the scan log. Every field is stored as display text set by the view model, and
 * each setter raises a change notification with the property's name so bound cells refresh. Stop,
 * connection-state and time-only rows fill only some fields and leave the rest null.
 */
using System;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusMessages.Model
{
    public class BusMessage : NotifyPropertyChangedBase
    {
        #region Properties
        /// <summary>
        /// Times, addresses and priority are kept as already formatted text, so a saved and
        /// reloaded log shows exactly what was displayed.
        /// </summary>
        private string receivedTime;
        private string priority;
        private string sourceAddress;
        private string service;
        private string destinationAddress;
        private string destinationName;
        private string type;
        private string info;
        private string sourceName;

        public string SourceAddress
        {
            get { return sourceAddress; }
            set
            {
                sourceAddress = value;
                OnPropertyChanged(@"SourceAddress");
            }
        }

        public string Priority
        {
            get { return priority; }
            set
            {
                priority = value;
                OnPropertyChanged(@"Priority");
            }
        }

        public string ReceivedTime
        {
            get { return receivedTime; }
            set
            {
                receivedTime = value;
                OnPropertyChanged(@"ReceivedTime");
            }
        }

        /// <summary>
        /// Either the from-bus marker for group messages, the stop marker, or the name of a
        /// connection state.
        /// </summary>
        public string Service
        {
            get { return service; }
            set
            {
                service = value;
                OnPropertyChanged(@"Service");
            }
        }

        public string DestinationAddress
        {
            get { return destinationAddress; }
            set
            {
                destinationAddress = value;
                OnPropertyChanged(@"DestinationAddress");
            }
        }

        public string DestinationName
        {
            get { return destinationName; }
            set
            {
                destinationName = value;
                OnPropertyChanged(@"DestinationName");
            }
        }

        /// <summary>
        /// "Read", "Write" or "Response", optionally followed by " (Secure)"; null on rows that are
        /// not group messages.
        /// </summary>
        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged(@"Type");
            }
        }

        /// <summary>
        /// The decoded value text for group messages, or the stopped-listening text on stop rows.
        /// </summary>
        public string Info
        {
            get { return info; }
            set
            {
                info = value;
                OnPropertyChanged(@"Info");
            }
        }

        public string SourceName
        {
            get { return sourceName; }
            set
            {
                sourceName = value;
                OnPropertyChanged(@"SourceName");
            }
        }
        #endregion

        #region Constructors

        public BusMessage()
        {

        }
        #endregion
    }
}
