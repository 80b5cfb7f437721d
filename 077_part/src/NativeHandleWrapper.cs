/*
 * Holds a GcTarget, a ComStatus, an index, a size and a read-only flag together with a native
 * ReferenceOperand pointer. It can expose that pointer as a managed COM object, write its fields
 * into a DescriptorValue, and release itself through Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class NativeHandleWrapper : IDisposable
{
    #region ClassFields
    internal GcTarget Device;
    
    internal ComStatus Context;
    
    internal ushort Index;
    
    internal uint Size;
    
    internal bool IsReadOnly;
    
    private unsafe ReferenceOperand* reference;
    #endregion
    #region Properties
    public unsafe object GetComObject()
    {
        // Marshal.GetObjectForIUnknown needs a non-null interface pointer, so the reference must
        // be set before this is called.
        IntPtr pointer = new IntPtr((void*)this.reference);
        return Marshal.GetObjectForIUnknown(pointer);
    }
    #endregion
    #region ClassMethods3
    /// <summary>
    /// Writes Context at offset 0, Index at offset 4 and Size at offset 8. Bytes 6 and 7 and
    /// IsReadOnly are not written.
    /// </summary>
    internal unsafe void WriteTo(DescriptorValue* descriptor)
    {
        *((int*)(descriptor)) = (int)Context;
        *((ushort*)((byte*)descriptor + 4)) = Index;
        *((int*)((byte*)descriptor + 8)) = (int)Size;
    }
    #endregion
    #region ClassMethods4
    [HandleProcessCorruptedStateExceptions]
    protected virtual void ReleaseResources([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // A true disposing argument calls this.d and false calls this.c.
        if (disposing)
        {
            this.d();
        }
        else
        {
            this.c();
        }
    }
    #endregion
    #region ClassMethods5
    public void Dispose()
    {
        this.ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
