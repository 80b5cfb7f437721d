/*
 * Formats raw counters as text: operating hours unchanged, and burn-in time counted in five-minute
 * units.
 */
namespace DRAVEVIO.DALI.Model
{
    public class DaliTimeCalculator
    {
        public const int NumberOf5MinutesChunksInHour = 12;

        public string CalculateAndRenderHoursOperation(int rawData)
        {
            return $"{rawData}h";
        }

        public string CalculateAndRenderBurnInTime(int rawData)
        {
            // For example, 27 units give 27 / 12 = 2 hours and (27 - 24) * 5 = 15 minutes,
            // rendered as "2h 15min".
            var hours = rawData / NumberOf5MinutesChunksInHour;
            var minutes = (rawData - hours * NumberOf5MinutesChunksInHour) * 5;
            return $"{hours}h {minutes}min";
        }

        public int CalculateNumberOfMinutes(int rawData)
        {
            return rawData * 5;
        }
    }
}
