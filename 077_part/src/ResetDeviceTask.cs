/*
 * Resets the device at a ushort address as a DeviceTask with options 0. Construction announces
 * Priority.Level1. OnCompleted and OnAborted both move the task to Priority.Level7 and announce
 * it, so either outcome ends in the same state.
 */
#pragma warning disable 169, 414, 649
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

public partial class ResetDeviceTask : DeviceTask
{
    #region ClassFields
    private ushort address;

    private static readonly ILog Log = LogManager.GetLogger("ResetDeviceTask");
    #endregion
    #region Constructors
    public ResetDeviceTask(GcTarget context, ComStatus status, ushort address) : base(context, status, 0)
    {
        this.address = address;
        
        // If announcing the initial state throws, base resources are released before the exception
        // propagates.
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
    #endregion
}
