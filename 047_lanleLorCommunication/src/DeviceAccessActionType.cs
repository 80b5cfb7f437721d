namespace lanleLor.Communication
{
    public enum DeviceAccessActionType
    {
        Read,
        Write
    }
}
