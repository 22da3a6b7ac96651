/*
 * Imported COM interface with the same GUID, used to cast the service object.
 */
namespace CylaLor
{
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("76C92A6B-B131-4DF9-9D24-CCD6014EFB5F")]
    public interface ServiceMediator : IServiceMediator
    {
    }
}
