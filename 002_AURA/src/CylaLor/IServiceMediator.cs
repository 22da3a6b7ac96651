/*
 * Declares the imported COM interface used to reach the lighting service. Two getters return the
 * capability and status XML as BSTR strings, and a write-only string indexer exposed as SetProfile
 * takes a key and an XML value.
 */
namespace CylaLor
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport]
    [Guid("76C92A6B-B131-4DF9-9D24-CCD6014EFB5F")]
    [TypeIdentifier]
    public interface IServiceMediator
    {
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_QueryAllDeviceStatus();
        [IndexerName("SetProfile")]
        [DispId(1)]
        string this[[In] [MarshalAs(UnmanagedType.BStr)] string deviceId] { [DispId(1)][param: In][param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(4)]
         string get_QueryAllDeviceCap();


    }
}
