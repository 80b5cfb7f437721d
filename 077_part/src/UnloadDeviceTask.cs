/*
 * Unloads a device as a DeviceTask in one of three forms: with no status, by ushort address, or by
 * target and device. Each form stores the filter and item callbacks and the parameter, starts in
 * Priority.Level1 and announces it. Completion and abort both end in Priority.Level7. MatchFilter
 * lets the filter callback decide on a native com target and a tag, and optionally supply a value.
 */
#pragma warning disable 169, 414, 649
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class UnloadDeviceTask : DeviceTask
{
    #region ClassFields
    private DeviceTask.TaskFilterCallback filter;

    private DeviceTask.TaskCallback callback;
    
    private ManagedTarget target;
    
    private object device;
    
    private ushort address;
    
    /// <summary>
    /// True only for the form built without a ComStatus; the other two forms set it false.
    /// </summary>
    private bool flag;
    
    private uint parameter;

    private static readonly ILog Log = LogManager.GetLogger("UnloadDeviceTask");
    #endregion
    #region Constructors
    /// <summary>
    /// This form passes 0 as the ComStatus and sets bit 25 (33554432) on top of the code; for
    /// example, code 3 gives options 33554435.
    /// </summary>
    public UnloadDeviceTask(GcTarget context, uint parameter, EnumCode code, DeviceTask.TaskFilterCallback filter, DeviceTask.TaskCallback callback) : base(context, 0, (uint)((int)code | 33554432u))
    {
        this.filter = filter;
        this.callback = callback;
        this.address = 0;
        this.flag = true;
        this.parameter = parameter;
        
        bool constructed = false;
        try
        {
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

    public UnloadDeviceTask(GcTarget context, ComStatus status, ushort address, uint parameter, EnumCode code, DeviceTask.TaskFilterCallback filter, DeviceTask.TaskCallback callback) : base(context, status, (uint)code)
    {
        this.filter = filter;
        this.callback = callback;
        this.address = address;
        this.flag = false;
        this.parameter = parameter;
        
        bool constructed = false;
        try
        {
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
    
    public UnloadDeviceTask(GcTarget context, ComStatus status, ManagedTarget target, object device, uint parameter, EnumCode code, DeviceTask.TaskFilterCallback filter, DeviceTask.TaskCallback callback) : base(context, status, (uint)code)
    {
        this.filter = filter;
        this.callback = callback;
        this.address = 0;
        this.flag = false;
        this.parameter = parameter;
        
        bool constructed = false;
        try
        {
            // Only this form sets target and device, inside the try; in the other forms they stay
            // null.
            this.target = target;
            this.device = device;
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
    public override void OnCompleted()
    {
        this.State = Priority.Level7;
        this.RaiseStatusChanged(this, new awp(Priority.Level7));
    }

    public override void OnAborted()
    {
        this.State = Priority.Level7;
        this.RaiseStatusChanged(this, new awp(Priority.Level7));
    }

    /// <summary>
    /// Returns false, leaving result untouched, when there is no filter or the filter rejects. On
    /// acceptance it writes the out value into *result unless that value is uint.MaxValue, then
    /// returns true. For example, an out value of 7 stores 7, while uint.MaxValue keeps the prior
    /// contents.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe bool MatchFilter(NativeComTarget* comTarget, uint* result, byte tag)
    {
        if (this.filter != null)
        {
            uint value;
            ByteTagHandle handle = new ByteTagHandle(comTarget, tag);

            if (this.filter.Invoke(this, handle, out value))
            {
                if (value != uint.MaxValue)
                {
                    *((int*)(result)) = (int)value;
                }

                return true;
            }
        }
        
        return false;
    }
    #endregion
}
