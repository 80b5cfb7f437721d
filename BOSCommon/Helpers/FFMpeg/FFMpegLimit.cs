namespace BOSCommon.Helpers.FFMpeg
{
    /// <summary>How many camera streams (ffmpeg processes) the server runs at once.</summary>
    public static class FFMpegLimit
    {
        private static int mLimit = 1;

        public static int Limit
        {
            get => mLimit;
            set => mLimit = Math.Max(1, value);
        }
    }
}
