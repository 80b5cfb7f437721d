using System;

namespace NCytezaUpdateV4Lib
{
    public enum ERestartFlag : byte
    {
        RESTART_NONE = 0,
        RESTART_SYSTEM_RESET = 1,
        RESTART_RESTORE_FACTORY_SETTINGS = 2
    }

    public static class CGlobals
    {
        /// <summary>
        ///     Tauscht die Bytes (Big Endian der Datei nach Little Endian)
        /// </summary>
        public static ushort ufnReverseBytes(ushort uValue)
        {
            return (ushort)((uValue >> 8) | (uValue << 8));
        }

        /// <summary>
        ///     Die 6 Bytes (48 Bit) eines Werts, höchstwertiges Byte zuerst (wie in der Updatedatei)
        /// </summary>
        public static byte[] afnUlongToBytes(ulong uValue)
        {
            byte[] aBytes = BitConverter.GetBytes(uValue);
            Array.Reverse(aBytes);
            byte[] aResult = new byte[6];
            Array.Copy(aBytes, 2, aResult, 0, 6);
            return aResult;
        }
    }
}
