/*
 * Adds convenience members to a native-handle wrapper and a seekable stream. The resource holder's
 * GetConfigurationResource overloads forward to a three-argument form with no management style.
 * Its Dispose releases the handle through ReleaseHandle(true) before suppressing finalization. The
 * stream derives Position from Seek and closes itself on both dispose paths before the base
 * dispose.
 */
using System;
using System.IO;
using Cyteza.Ets.Xml.ObjectModel;

public partial class NativeResourceHolder : NativeObject, IDisposable
{
    public HawkConfigurationDataResource GetConfigurationResource(ResourceName name, ComStatus status)
    {
        ResourceMgmtStyle? style = null;
        return this.GetConfigurationResource(name, status, style);
    }

    public HawkConfigurationDataResource GetConfigurationResource(ResourceName name)
    {
        ResourceMgmtStyle? style = null;
        // Passes a default ComStatus where the other overload passes the caller's.
        return this.GetConfigurationResource(name, default(ComStatus), style);
    }

    public virtual unsafe string DisplayName
    {
        get
        {
            return Module1.GetSpanText(nativeHandle);
        }
    }

    internal unsafe NativeSpan2* GetNativeHandle()
    {
        return nativeHandle;
    }

    /// <summary>
    /// Disposing calls Destroy; the non-disposing path calls the parameterless ReleaseHandle
    /// overload instead.
    /// </summary>
    protected virtual void ReleaseHandle(bool disposing)
    {
        if (disposing)
        {
            Destroy();
        }
        else
        {
            ReleaseHandle();
        }
    }

    public void Dispose()
    {
        this.ReleaseHandle(true);
        GC.SuppressFinalize(this);
    }
}

internal partial class SeekableStream : Stream
{
    private void FinalizeStream()
    {
        Close();
    }

    private void DestroyStream()
    {
        Close();
    }

    public override long Position
    {
        get
        {
            // Seeking by 0 from the current point moves nothing and returns the current position.
            return Seek(0L, SeekOrigin.Current);
        }
        set
        {
            Seek(value, SeekOrigin.Begin);
        }
    }

    public override bool CanSeek
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Both paths close the stream first, and the finally runs base.Dispose with the same flag even
    /// if Close throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                this.DestroyStream();
            }
            finally
            {
                base.Dispose(true);
            }
            return;
        }

        try
        {
            FinalizeStream();
        }
        finally
        {
            base.Dispose(false);
        }
    }
}
