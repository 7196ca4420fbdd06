/*
 * Declares the dispatch COM view of an XML tag; it exposes only the tag's colour, which is read
 * and written as a VARIANT.
 */
namespace InDesign {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("1DAF831A-ABD6-4DE7-8ADF-A93FC2319046"), DefaultMember("Name")]
    public interface XMLTag {
        object TagColor {
            [DispId(1481917298), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // The setter shares the getter's DispId; the dispatch call kind, not the id, tells a
            // read from a write.
            [DispId(1481917298), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
