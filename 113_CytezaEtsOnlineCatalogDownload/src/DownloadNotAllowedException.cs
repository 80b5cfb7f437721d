/*
 * Signals that the server refused a download for the listed catalog items, giving one of two
 * reasons. TryIfIsMe and FromData convert between this exception and CustomExceptionData, with Id
 * holding the reason's enum name, so the refusal can be carried as data and rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.OnlineCatalog.Download
{
    public class DownloadNotAllowedException : ApplicationException
    {
        public enum ReasonType
        {
            NotInAnyMarket,
            EndOfLife
        }

        private readonly ReasonType _reason;
        private readonly IEnumerable<string> _catalogItemIds;

        /// <summary>
        /// The base message is built from the ids before the body runs, and the ids are then copied
        /// with ToList. Later changes to the caller's list therefore don't show, and a null list
        /// throws.
        /// </summary>
        public DownloadNotAllowedException(ReasonType reason, IList<string> catalogItemIds) : base(MakeMessage(reason, catalogItemIds))
        {
            _reason = reason;
            _catalogItemIds = catalogItemIds.ToList();
        }

        public ReasonType Reason
        {
            get { return _reason; }
        }

        public IEnumerable<string> CatalogItemIds
        {
            get { return _catalogItemIds; }
        }

        public static CustomExceptionData TryIfIsMe(Exception exception)
        {
            var downloadNotAllowedException = exception as DownloadNotAllowedException;
            // Any other exception type, or null, gives null, so callers can try several converters
            // in turn.
            if (downloadNotAllowedException == null)
                return null;
            return new CustomExceptionData {CatalogItemIds = downloadNotAllowedException.CatalogItemIds, Id = downloadNotAllowedException.Reason.ToString()};
        }

        public static DownloadNotAllowedException FromData(CustomExceptionData data)
        {
            // Matches the enum name exactly and case-sensitively, for example "EndOfLife". Any
            // other Id throws ArgumentException.
            if (data.Id == ReasonType.NotInAnyMarket.ToString())
                return new DownloadNotAllowedException(ReasonType.NotInAnyMarket, data.CatalogItemIds.ToList());
            if (data.Id == ReasonType.EndOfLife.ToString())
                return new DownloadNotAllowedException(ReasonType.EndOfLife, data.CatalogItemIds.ToList());
            throw new ArgumentException(string.Format("{0} is not a known reason for DownloadNotAllowed", data.Id));
        }

        private static string MakeMessage(ReasonType reason, IEnumerable<string> catalogItemIds)
        {
            // Every reason other than NotInAnyMarket gets the end-of-life text. Ids "A" and "B"
            // produce "...: A,B".
            var message = reason == ReasonType.NotInAnyMarket
                              ? "The following catalog items are not supported in any market: {0}"
                              : "The following catalog items have reached the end of life: {0}";
            return string.Format(message, string.Join(",", catalogItemIds));
        }
    }
}
