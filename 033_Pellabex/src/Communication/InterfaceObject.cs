namespace Pellabex.Communication
{
    /// <summary>
    /// Interface objecty properties and their code descriptions BSG Table 139
    /// </summary>
    public enum InterfaceObject
    {
        Device = 0x00,
        Channel = 0xC4,
    }
}
