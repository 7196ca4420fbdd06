/*
 * Declares a dispatch-only COM view of an XML element, whose two read-only properties lead to its
 * attribute collection and its child element collection.
 */
namespace InDesign {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComImport, Guid("88E69192-43A2-11D4-BE38-005004B43E1C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface XMLElement {
        XMLAttributes XMLAttributes {
            // The call is made late through IDispatch with this DispId, so the number must match
            // the application's.
            [DispId(1635021656), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        XMLElements XMLElements {
            [DispId(1935166796), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
