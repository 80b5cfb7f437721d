/*
 * Base for device operations that run through a fixed lifecycle and report to listeners. Execute
 * calls the subclass's Initialize, then dispatches on the State it leaves: Priority.Level3 leads
 * to OnCompleted and Priority.Level5 to OnAborted. State changes go out through StatusChanged with
 * an awp carrying the new level. Progress, status text and failure go out through ProgressChanged.
 * Dispose and ReleaseResources let subclasses free their native memory first and then chain to
 * this class.
 */
#pragma warning disable 169, 414, 649
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public abstract partial class DeviceTask : IDisposable
{
    #region ClassFields
    private ChangeHandler statusChanged;

    private EventHandler progressChanged;

    protected GcTarget Context;
    
    protected ComStatus Target;
    
    protected uint Options;
    
    /// <summary>
    /// Subclass constructors set this to Priority.Level1. Execute reads it after Initialize to
    /// choose the follow-up call.
    /// </summary>
    protected Priority State;
    
    protected int ProgressValue;
    
    protected string StatusText;
    
    protected bool HasFailed;
    
    protected Exception Error;
    
    protected bool IsCancelled;
    
    protected uint Token;
    
    private unsafe SlotRef* slot;

    #endregion
    #region ClassMethods
    public abstract void Initialize();
    
    public abstract void OnCompleted();
    
    public abstract void OnAborted();
    
    #endregion
    #region Properties
    public GcTarget TaskContext
    {
        get
        {
            return this.Context;
        }
    }

    public ComStatus TaskTarget
    {
        get
        {
            return this.Target;
        }
    }

    public Priority CurrentState
    {
        get
        {
            return this.State;
        }
    }

    public int Progress
    {
        get
        {
            return this.ProgressValue;
        }
    }

    public string Status
    {
        get
        {
            return this.StatusText;
        }
    }

    public bool Failed
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return this.HasFailed;
        }
    }

    public Exception LastError
    {
        get
        {
            return this.Error;
        }
    }

    public bool Cancelled
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return this.IsCancelled;
        }
    }

    #endregion

    #region EventDefinitions

    /// <summary>
    /// Add and remove are synchronized on the instance, so concurrent subscribers cannot lose each
    /// other's delegates during the combine step.
    /// </summary>
    public event ChangeHandler StatusChanged
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            statusChanged = ((ChangeHandler)(System.Delegate.Combine(statusChanged, value)));
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            statusChanged = ((ChangeHandler)(System.Delegate.Remove(statusChanged, value)));
        }
    }

    [SpecialName]
    protected void RaiseStatusChanged(object sender, awp args)
    {
        // Reading the field once into a local keeps a concurrent unsubscribe from nulling it
        // between the check and the call.
        ChangeHandler handler = statusChanged;

        if (handler != null)
        {
            handler.Invoke(sender, args);
        }
    }

    public event EventHandler ProgressChanged
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            progressChanged = ((EventHandler)(System.Delegate.Combine(progressChanged, value)));
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            progressChanged = ((EventHandler)(System.Delegate.Remove(progressChanged, value)));
        }
    }

    [SpecialName]
    protected void RaiseProgressChanged(object sender, EventArgs args)
    {
        EventHandler handler = progressChanged;

        if (handler != null)
        {
            handler.Invoke(sender, args);
        }
    }
    #endregion
    #region ClassMethods0
    /// <summary>
    /// The two checks are separate ifs, not else-if: if OnCompleted leaves State at
    /// Priority.Level5, OnAborted runs as well. Any other state after Initialize triggers neither
    /// call.
    /// </summary>
    public void Execute()
    {
        this.Initialize();
        if (this.State == Priority.Level3)
        {
            this.OnCompleted();
        }

        if (this.State == Priority.Level5)
        {
            this.OnAborted();
        }
    }

    /// <summary>
    /// Only sets the flag that Cancelled reads back; this method itself stops nothing.
    /// </summary>
    public void Cancel()
    {
        this.IsCancelled = true;
    }

    /// <summary>
    /// A negative progress keeps the previous value and null text keeps the previous text, but
    /// failed is always overwritten. For example, UpdateProgress(-1, null, true) changes only
    /// Failed and still raises ProgressChanged with EventArgs.Empty.
    /// </summary>
    public void UpdateProgress(int progress, string text, [MarshalAs(UnmanagedType.U1)] bool failed)
    {
        if (progress >= 0)
        {
            this.ProgressValue = progress;
        }

        if (text != null)
        {
            this.StatusText = text;
        }

        this.HasFailed = failed;
        EventHandler handler;
        EventArgs args = EventArgs.Empty;
        handler = this.progressChanged;
        
        if (handler != null)
        {
            handler.Invoke(this, args);
        }
    }

    /// <summary>
    /// Equivalent to setting State and raising StatusChanged by hand, with this task as sender.
    /// </summary>
    protected void SetState(Priority state)
    {
        this.State = state;
        ChangeHandler handler;
        awp args = new awp(state);
        handler = this.statusChanged;
        
        if (handler != null)
        {
            handler.Invoke(this, args);
        }
    }
    #endregion
    #region Delegates
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool TaskCallback(DeviceTask task, IDeletable item);
    #endregion
    #region NestedTypes
    /// <summary>
    /// Returning true reports a match. UnloadDeviceTask treats an out value of uint.MaxValue as
    /// leaving its result untouched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool TaskFilterCallback(DeviceTask task, IValueMatcher matcher, out uint value);
    #endregion
    #region ClassMethods1

    /// <summary>
    /// A true disposing argument calls this.o and false calls this.n. Subclass overrides chain here
    /// from a finally block after freeing their own blocks.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void ReleaseResources([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.o();
        }
        else
        {
            this.n();
        }
    }
    #endregion
    #region ClassMethods2
    /// <summary>
    /// Calls this.n with the value and uint.MaxValue, then returns the same pointer it was given so
    /// calls can be chained.
    /// </summary>
    protected unsafe DescriptorValue* AppendBytes(DescriptorValue* descriptor, ushort value)
    {
        this.n(descriptor, value, uint.MaxValue);
        return descriptor;
    }
    #endregion
    #region ClassMethods3
    /// <summary>
    /// SuppressFinalize runs only after the release returns; if ReleaseResources throws, it is
    /// skipped.
    /// </summary>
    public void Dispose()
    {
        this.ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
    #endregion
}
