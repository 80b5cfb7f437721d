/*
 * Defines a configuration loader that wraps a native loader pointer, and a read-only byte stream.
 * The loader's short GetConfigurationResource overloads fill in defaults and forward to the
 * three-argument overload. Its disposal releases managed state when disposing and native state
 * when finalizing. The stream builds Position and whole-content reads on Seek.
 */
using Cyteza.Ets.Xml.ObjectModel;
using System;
using System.IO;

public partial class ConfigurationLoader : OleDbConnectionDefinition, IDisposable
{
    public HawkConfigurationDataResource GetConfigurationResource(ResourceName find, RelDatabasesState configureRelativeDatabaseState)
    {
        // A null style is passed on to the three-argument overload.
        ResourceMgmtStyle? findPType = default(ResourceMgmtStyle?);
        return this.GetConfigurationResource(find, configureRelativeDatabaseState, findPType);
    }

    public HawkConfigurationDataResource GetConfigurationResource(ResourceName find)
    {
        ResourceMgmtStyle? findPType = default(ResourceMgmtStyle?);
        // Without a database state, UseExistingConnection is used.
        return this.GetConfigurationResource(find, RelDatabasesState.UseExistingConnection, findPType);
    }

    public virtual unsafe string Name
    {
        get
        {
            return NativeMethods.GetName(this.nativeLoader);
        }
    }

    internal unsafe NativeConfigurationLoader* NativeHandle()
    {
        return this.nativeLoader;
    }

    protected virtual void DisposeCore(bool disposing)
    {
        // Managed state is released only on an explicit Dispose; native release and
        // base.FinalizeNative run only on the finalizer path.
        if (disposing)
        {
            this.ReleaseManaged();
        }
        else
        {
            try
            {
                this.ReleaseNative();
            }
            finally
            {
                // The finally block runs base.FinalizeNative even if ReleaseNative throws.
                base.FinalizeNative();
            }
        }
    }

    public void Dispose()
    {
        this.DisposeCore(true);
        // Stops the finalizer from calling DisposeCore(false) later.
        GC.SuppressFinalize(this);
    }
}

internal partial class ByteBufferStream : Stream
{
    private void CloseOnFinalize()
    {
        this.Close();
    }

    private void CloseOnDispose()
    {
        this.Close();
    }

    public byte[] ReadAllBytes()
    {
        int num = (int)Length;
        byte[] array = new byte[num];
        // Rewinds first so the result does not depend on the current position.
        Seek(0L, SeekOrigin.Begin);
        Read(array, 0, num);
        return array;
    }

    public override long Position
    {
        get
        {
            // Seeking zero bytes from Current returns the offset without moving it.
            return Seek(0L, SeekOrigin.Current);
        }
        set
        {
            Seek(value, SeekOrigin.Begin);
        }
    }

    public override bool CanRead
    {
        get
        {
            return true;
        }
    }

    protected override void Dispose(bool place)
    {
        if (place)
        {
            try
            {
                this.CloseOnDispose();
            }
            finally
            {
                // base.Dispose runs even if Close throws.
                base.Dispose(true);
            }
        }
        else
        {
            try
            {
                this.CloseOnFinalize();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
