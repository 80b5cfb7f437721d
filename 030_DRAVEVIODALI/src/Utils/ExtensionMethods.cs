    /*
     * Two small extension helpers: a tolerance-aware "below" test for integers and a character
     * shift.
     */
    namespace DRAVEVIO.DALI.Utils
    {
        public static class ExtensionMethods
        {
            public static bool IsBelow(this int value, int threshold, int tolerance)
            {
                if (value > threshold + tolerance)
                {
                    return false;
                }

                // Only values at or under threshold minus tolerance pass: with threshold 10 and
                // tolerance 2, 8 gives true and 9 gives false.
                if (value > threshold - tolerance)
                {
                    return false;
                }

                return true;
            }

            public static char Offset(this char @char, int offset) =>
                (char)(@char + offset);
        }
    }
