/*
 * Parses one tab-separated log line into seven positional fields and defines item identity by time
 * stamp, session and action.
 */
using System;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public class UpdateLogItem
    {

        /// <summary>
        /// Wrapper characters stripped from every field, so "&lt;42&gt;" parses as 42.
        /// </summary>
        private static readonly char[] StartEndChars = { '<', '>', ' ' };
        public int ReadNumber { get; set; }
        public string TimeStamp { get; }
        public long SessionId { get; }
        public int ActionId { get; }
        public int ActualStep { get; private set; }
        public int TotalSteps { get; private set; }
        public int StatusCode { get; }
        public string Description { get; }

        public UpdateLogItem(string line)
        {
            // RemoveEmptyEntries collapses consecutive tabs, which shifts later fields to earlier
            // positions.
            var elements = line.Split(new[] { "\t" }, StringSplitOptions.RemoveEmptyEntries);
            // An empty line leaves every field at its default: StatusCode 0, ActionId 0,
            // ActualStep 0 and a null Description. Fewer than seven fields throws
            // IndexOutOfRangeException, and non-numeric text throws FormatException.
            if (!string.IsNullOrEmpty(line))
            {
                TimeStamp = elements[0].Trim(StartEndChars);
                SessionId = long.Parse(elements[1].Trim(StartEndChars));
                ActionId = int.Parse(elements[2].Trim(StartEndChars));
                ActualStep = int.Parse(elements[3].Trim(StartEndChars));
                TotalSteps = int.Parse(elements[4].Trim(StartEndChars));
                StatusCode = int.Parse(elements[5].Trim(StartEndChars));
                Description = elements[6].Trim(StartEndChars);
            }
        }

        protected bool Equals(UpdateLogItem other)
        {
            // StatusCode, the steps and Description are ignored, so two entries for the same
            // action and time compare equal.
            return string.Equals(TimeStamp, other.TimeStamp) && SessionId == other.SessionId && ActionId == other.ActionId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UpdateLogItem)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same three fields Equals compares. Unchecked lets the multiply by 397
                // wrap instead of throwing.
                var hashCode = (TimeStamp?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ SessionId.GetHashCode();
                hashCode = (hashCode * 397) ^ ActionId;
                return hashCode;
            }
        }

        public override string ToString()
        {
            return $"Session: {SessionId}, Status: {StatusCode}, Description {Description}";
        }
    }
}
