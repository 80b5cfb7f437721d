/*
 * Runs a device comparison as a DeviceTask. It keeps the target, device and parameter it was built
 * with and forwards the comparison call to the base class. It also owns one native AlignedBlock
 * pointer. Construction puts the task in Priority.Level1 and announces that through StatusChanged.
 * Both ReleaseResources paths free the block before the base class releases its own resources.
 */
#pragma warning disable 169, 414, 649
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Xml.Linq;

public partial class CompareDeviceTask : DeviceTask
{
    #region ClassFields
    private ManagedTarget target;
    
    private object device;
    
    private uint parameter;
    
    /// <summary>
    /// Starts null. ReleaseNative frees it and resets it to null, so a second free does nothing.
    /// </summary>
    private unsafe AlignedBlock* block;
    
    private XDocument result;

    private static readonly ILog Log = LogManager.GetLogger("CompareDeviceTask");
    #endregion
    #region Constructors
    public unsafe CompareDeviceTask(GcTarget context, ComStatus status, ManagedTarget target, object device, uint parameter, DeviceKind kind) : base(context, status, (uint)kind)
    {
        this.target = target;
        this.device = device;
        this.parameter = parameter;

        // If raising the status event throws, constructed stays false, and the finally block
        // releases base resources before the exception leaves the constructor.
        bool constructed = false;
        try
        {
            this.block = null;
            this.State = Priority.Level1;
            base.RaiseStatusChanged(this, new awp(Priority.Level1));
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                base.ReleaseResources(true);
            }
        }
    }
    #endregion
    #region ClassMethods
    private void ReleaseManaged()
    {
        this.ReleaseNative();
    }
    
    /// <summary>
    /// Hands the block first to Module1.a and then to Module1.j, then clears the field so a
    /// repeated call finds null and skips both calls.
    /// </summary>
    private unsafe void ReleaseNative()
    {
        AlignedBlock* current;

        AlignedBlock* pending = this.block;
        
        if (pending != null)
        {
            current = pending;
            Module1.a(current);
            Module1.j((void*)current);
            this.block = null;
        }
    }
    #endregion
    #region Properties
    public XDocument Result
    {
        get
        {
            return this.result;
        }
    }

    public object Device
    {
        get
        {
            return this.device;
        }
    }
    #endregion
    #region ClassMethods0
    /// <summary>
    /// Passes all four arguments unchanged to base.n and returns its int result.
    /// </summary>
    internal unsafe int CompareDevices(DescriptorValue descriptor, ExtraHandle* extra, CallbackHandle* callback, SlotRef* slot)
    {
        return base.n(descriptor, extra, callback, slot);
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void ReleaseResources([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // The finally blocks keep the base release running even when freeing the block throws. The
        // disposing path reaches ReleaseNative through ReleaseManaged.
        if (disposing)
        {
            try
            {
                this.ReleaseManaged();
            }
            finally
            {
                base.ReleaseResources(true);
            }
        }
        else
        {
            try
            {
                this.ReleaseNative();
            }
            finally
            {
                base.ReleaseResources(false);
            }
        }
    }
    #endregion
}
