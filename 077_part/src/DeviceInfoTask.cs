/*
 * Queries information about the device at a ushort address as a DeviceTask and exposes the result
 * as an XML document. Construction stores the address and target, clears the native com-target
 * pointer and announces Priority.Level1. Aborting moves the task to Priority.Level7 and announces
 * that too.
 */
#pragma warning disable 169, 414, 649
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;

public partial class DeviceInfoTask : DeviceTask
{
    #region ClassFields
    private ushort address;
    
    private ManagedTarget target;
    
    private XDocument document;
    
    private unsafe NativeComTarget* comTarget;

    private static readonly ILog Log = LogManager.GetLogger("DeviceInfoTask");
    #endregion
    #region Constructors
    public unsafe DeviceInfoTask(GcTarget context, ComStatus status, ushort address, ManagedTarget target, NativeResourceCode code) : base(context, status, (uint)code)
    {
        // All field setup sits inside the try, so a throw at any step releases base resources
        // before the exception propagates.
        bool constructed = false;
        try
        {
            this.address = address;
            this.target = target;
            this.comTarget = null;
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
    #region Properties
    public XDocument DeviceInfo
    {
        get
        {
            return this.document;
        }
    }
    #endregion
    #region ClassMethods
    /// <summary>
    /// Execute calls this when Initialize leaves the state at Priority.Level5.
    /// </summary>
    public override void OnAborted()
    {
        this.State = Priority.Level7;
        base.RaiseStatusChanged(this, new awp(Priority.Level7));
    }

    internal unsafe int QueryDeviceInfo(DescriptorValue descriptor, ExtraHandle* extra, CallbackHandle* callback, SlotRef* slot)
    {
        return base.n(descriptor, extra, callback, slot);
    }
    #endregion
}
