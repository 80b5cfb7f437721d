namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Size of a communication object or of a group address's value.
    /// </summary>
    public enum ObjectSize
    {
        Bit1,
        Bit2,
        Bit3,
        Bit4,
        Bit5,
        Bit6,
        Bit7,
        Byte1,
        Byte2,
        Byte3,
        Byte4,
        Byte6,
        Byte8,
        Byte10,
        Byte14,
        LegacyVarData
    }
}
