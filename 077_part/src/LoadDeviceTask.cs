/*
 * Loads data into a device as a DeviceTask. It carries optional filter and item callbacks, the
 * target, the device, a byte payload and a parameter. One constructor takes the payload and the
 * other leaves it null. Both start with no native BlockHandle2, set Priority.Level1 and announce
 * it, and release base resources if that announcement throws. ReleaseResources frees the block on
 * both paths before chaining to the base release from a finally block.
 */
#pragma warning disable 169, 414, 649
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class LoadDeviceTask : DeviceTask
{
    #region ClassFields
    private DeviceTask.TaskFilterCallback filter;

    private DeviceTask.TaskCallback callback;
    
    private ManagedTarget target;
    
    private object device;
    
    private byte[] data;
    
    private uint parameter;
    
    private unsafe BlockHandle2* block;

    private static readonly ILog Log = LogManager.GetLogger("LoadDeviceTask");
    #endregion
    #region Constructors
    /// <summary>
    /// The VariantType goes to the base as its int value reinterpreted as uint, so a negative value
    /// becomes a large unsigned one; for example, -1 becomes 4294967295.
    /// </summary>
    public unsafe LoadDeviceTask(GcTarget context, ComStatus status, ManagedTarget target, object device, byte[] data, uint parameter, VariantType type, DeviceTask.TaskFilterCallback filter, DeviceTask.TaskCallback callback) : base(context, status, (uint)(int)type)
    {
        this.filter = filter;
        this.callback = callback;
        this.target = target;
        this.device = device;
        this.data = data;
        this.parameter = parameter;

        bool constructed = false;
        try
        {
            this.block = null;
            this.State = Priority.Level1;
            this.RaiseStatusChanged(this, new awp(Priority.Level1));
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
    
    /// <summary>
    /// Identical to the payload overload except that data is null.
    /// </summary>
    public unsafe LoadDeviceTask(GcTarget context, ComStatus status, ManagedTarget target, object device, uint parameter, VariantType type, DeviceTask.TaskFilterCallback filter, DeviceTask.TaskCallback callback) : base(context, status, (uint)(int)type)
    {
        this.filter = filter;
        this.callback = callback;
        this.target = target;
        this.device = device;
        this.data = null;
        this.parameter = parameter;

        bool constructed = false;
        try
        {
            this.block = null;
            this.State = Priority.Level1;
            this.RaiseStatusChanged(this, new awp(Priority.Level1));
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
    /// Calls Module1.b and then Module1.j on the block and clears the field, so a second call finds
    /// null and skips both.
    /// </summary>
    private unsafe void ReleaseNative()
    {
        BlockHandle2* current;

        BlockHandle2* pending = this.block;
        
        if (pending != null)
        {
            current = pending;
            Module1.b(current);
            Module1.j((void*)current);
            this.block = null;
        }
    }
    #endregion
    #region ClassMethods0
    [HandleProcessCorruptedStateExceptions]
    protected override void ReleaseResources([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // The try/finally keeps the base release running even if freeing the block throws. Both
        // branches free the block; the disposing one does so via ReleaseManaged.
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
