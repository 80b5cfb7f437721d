/*
 * Keeps a GcTarget context, a ushort address, three native pointers and a ComHandle. Disposal goes
 * through ReleaseResources, which calls this.g whether or not it is disposing.
 */
using log4net;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class GatewayHelper : IDisposable
{
    #region ClassFields
    private GcTarget context;

    private ushort address;

    private unsafe NativeSpan2* span;
    
    private unsafe ArrayItem* items;
    
    private unsafe NativeComTarget* comTarget;
    
    private ComHandle handle;

    private static readonly ILog Log = LogManager.GetLogger("GatewayHelper");
    #endregion
    #region ClassMethods
    /// <summary>
    /// Calls the same this.g as both ReleaseResources branches.
    /// </summary>
    private void ReleaseManaged()
    {
        this.g();
    }
    #endregion
    #region Properties
    private ushort Address
    {
        get
        {
            return this.address;
        }
    }
    #endregion
    #region ClassMethods3
    [HandleProcessCorruptedStateExceptions]
    protected virtual void ReleaseResources([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.g();
        }
        else
        {
            this.g();
        }
    }
    #endregion
    #region ClassMethods4
    /// <summary>
    /// Suppresses finalization only once ReleaseResources(true) has returned without throwing.
    /// </summary>
    public void Dispose()
    {
        this.ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
