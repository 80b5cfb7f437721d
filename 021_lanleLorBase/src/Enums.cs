using System;

namespace lanleLor.Base
{
    /// <summary>
    /// Priority of a scheduled communication element; a higher value is executed earlier.
    /// Critical elements bypass the queue.
    /// </summary>
    public enum Priority
    {
        Low = 0,
        Normal = 1,
        Medium = 2,
        High = 3,
        Highest = 4,
        Critical = 5,
        /// <summary>038's name for the priority of reads whose answers refresh the screen.</summary>
        NormalReply = Normal
    }

    /// <summary>
    /// How a scheduled element is executed: once, or again and again (cyclic/repeatable).
    /// </summary>
    [Flags]
    public enum ExecutionMode
    {
        Once = 0,
        Cyclic = 1,
        Repeatable = 2,
        Synchronous = 4,
        Asynchronous = 8,
        Asynchronously = Asynchronous,
        AllChannels = 16,
        AllChannelsRepeated = AllChannels | Cyclic,
        AllwaysOnConnectionInit = 32,
        AllwaysRefreshOnTimer = 64,

        // The names 038 uses for the same modes.
        OneTime = Once,
        Immediate = Once,
        Insert = Once,
        Exclusive = Once,
        IgnoreExistingSimilar = Once,
        Repeated = Cyclic,
        Repetitive = Cyclic,
        InParallel = Asynchronous,
        WaitForCompletion = Synchronous,
        NoWaitForCompletion = Asynchronous
    }

    public enum MediationResult
    {
        Success,
        Error,
        UnknownError,
        AddressIncorrect,
        AnotherConnectionAlreadyEstablished,
        ConnectDeviceError,
        ConnectionInterfaceDamaged,
        ConnectionOptionIsNotSupported,
        ConnectionToDeviceIsAlreadyOpened,
        ConnectionToDeviceIsRefused,
        ConnectionTypeIsNotSupported,
        DeviceWithAddressNotAvailable,
        MatchingKeyNotFound,
        NoConnectionsAvailable
    }

    public enum Manufacturer : ushort
    {
        Siemens = 0x0001,
        DRAVEVIO = 0x0002,
        Zalriza = 0x0048,
        MELMENEX = 0x0100,
        Quasario = 0x0101,
        Selsatia = 0x0102,
        Bribelia = 0x0103,
        Mireren = 0x0104,
        QUAMEBEX = 0x0105
    }

    public enum MaskVersion : ushort
    {
        MV0701 = 0x0701,
        MaskVersion07B0 = 0x07B0,
        MaskVersion1701 = 0x1701
    }

    public enum ConnectionType
    {
        Usb,
        Ip
    }

    public enum ConnectionMode
    {
        ReadWrite,
        ReadOnly
    }

    public enum ConnectionState
    {
        Closed,
        Open
    }

    public enum Theme
    {
        Light,
        Dark
    }

    public enum ExtensionInitializationResult
    {
        Success,
        Cancelled,
        Failed
    }
}
