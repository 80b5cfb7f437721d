/*
 * Immutable record of three bytes, a ushort and a bool, fixed by the constructor and read back
 * through get-only properties. Nothing in the class changes them afterwards.
 */
#pragma warning disable 169, 414, 649
using System.Runtime.InteropServices;

public class DeviceRecord
{
    #region ClassFields
    private byte firstByte;
    
    private byte secondByte;
    
    private ushort word;
    
    private byte thirdByte;
    
    private bool flag;
    #endregion
    #region Constructors
    /// <summary>
    /// The flag parameter is marshaled as a one-byte value so unmanaged callers can pass it.
    /// </summary>
    public DeviceRecord(byte firstByte, byte secondByte, ushort word, byte thirdByte, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
        this.firstByte = firstByte;
        this.secondByte = secondByte;
        this.word = word;
        this.thirdByte = thirdByte;
        this.flag = flag;
    }
    #endregion
    #region Properties
    public byte FirstByte
    {
        get
        {
            return this.firstByte;
        }
    }

    public byte SecondByte
    {
        get
        {
            return this.secondByte;
        }
    }

    public ushort Word
    {
        get
        {
            return this.word;
        }
    }

    public byte ThirdByte
    {
        get
        {
            return this.thirdByte;
        }
    }

    public bool Flag
    {
        // The getter's result is also marshaled as a single byte, matching the constructor's flag
        // parameter.
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return this.flag;
        }
    }
    #endregion
}
#pragma warning restore 169, 414, 649
