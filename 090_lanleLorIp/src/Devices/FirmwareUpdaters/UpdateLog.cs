/*
 * Parses firmware-update log text into UpdateLogItem entries once, in the constructor, then
 * derives a TriStateStatus and a status message from them. Status and StatusMessage are set only
 * there, and every property raises PropertyChanged so a bound view refreshes. ToString lists the
 * entries one per line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{

    public class UpdateLog : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Materialised with ToArray, so the repeated Any, All, LastOrDefault and Count calls below
        /// do not re-parse lines.
        /// </summary>
        public IEnumerable<UpdateLogItem> LogItems { get; }

        private TriStateStatus _status;
        public TriStateStatus Status
        {
            get
            {
                return _status;
            }
            private set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        private string _statusMessage;
        public string StatusMessage
        {
            get
            {
                return _statusMessage;
            }

            private set
            {
                _statusMessage = value;
                OnPropertyChanged("StatusMessage");
            }
        }

        /// <summary>
        /// Local time of construction, in the current culture's long time format; unlike Status it
        /// can also be set from outside.
        /// </summary>
        private string _receptionTimestamp;
        public string ReceptionTimestamp
        {
            get
            {
                return _receptionTimestamp;
            }
            set
            {
                _receptionTimestamp = value;
                OnPropertyChanged("ReceptionTimestamp");
            }
        }


        public UpdateLog(string log)
        {
            ReceptionTimestamp = DateTime.Now.ToLongTimeString();
            // Splitting on both Environment.NewLine and "\n" handles CRLF and LF logs. For
            // example, "head\r\nA\nB" gives ["head","A","B"]. A trailing newline yields a final
            // empty string, which becomes an all-default item.
            var logLines = log.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None);
            // The first line is always dropped. A log of zero or one line gives no items, so
            // Status comes out OK.
            LogItems = logLines.Length <= 1 ?
                Enumerable.Empty<UpdateLogItem>() :
                logLines
                    .Skip(1)
                    .Select(s =>
                    {
                        return new UpdateLogItem(s);
                    }).ToArray();
            // Must run after LogItems is assigned, because the switch below reads both.
            Status = CalculcateStatus(LogItems);
            switch (Status)
            {
                case TriStateStatus.OK:
                    StatusMessage = "OK";
                    break;
                case TriStateStatus.Pending:
                    // Never null here, since Pending is returned only when some item has ActionId
                    // -1; the last such item supplies the message.
                    StatusMessage = LogItems.LastOrDefault(uli => uli.ActionId == -1).Description;
                    break;
                case TriStateStatus.Failed:
                    // The localized fallback text applies when no item is found.
                    var item = LogItems.LastOrDefault(uli => uli.StatusCode != 0) ?? LogItems.LastOrDefault();
                    StatusMessage = item?.Description ?? LocalizableStrings.Instance.GetString("FailedToReadUpdateLog");
                    break;
            }
        }

        public UpdateLogItem GetLastUpdateLogItem()
        {
            // Items with ActualStep 0 are skipped, which includes the all-default items made from
            // empty lines.
            return LogItems.LastOrDefault(uli => uli.ActualStep != 0);
        }

        private TriStateStatus CalculcateStatus(IEnumerable<UpdateLogItem> updateLogItems)
        {

            // Precedence is Failed, then Pending, then OK. For example, items with ActionId -1 and
            // one StatusCode 3 give Failed.
            if (updateLogItems.Any(uli => uli.StatusCode != 0))
            {
                return TriStateStatus.Failed;
            }

            if (updateLogItems.Any(uli => uli.ActionId == -1))
            {
                return TriStateStatus.Pending;
            }

            // All on an empty sequence is true, so an empty log counts as OK.
            if (updateLogItems.All(uli => uli.StatusCode == 0))
            {
                return TriStateStatus.OK;
            }

            return TriStateStatus.OK;
        }

        protected bool Equals(UpdateLog other)
        {
            // Only item counts are compared, never item contents. Two empty logs are equal, and
            // two non-empty logs with three items each are equal.
            if (LogItems.Count() == 0 && other.LogItems.Count() == 0)
            {
                return true;
            }

            return LogItems.Any() && LogItems.Count() == other.LogItems.Count();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((UpdateLog)obj);
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, LogItems);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override int GetHashCode()
        {
            var hashCode = 1721198563;
            // Mixes the item count, the only value Equals compares, with a fixed seed and multiplier.
            hashCode = hashCode * -1521134295 + LogItems.Count().GetHashCode();
            return hashCode;
        }
    }
}
