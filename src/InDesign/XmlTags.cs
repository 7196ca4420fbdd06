/*
 * Declares the dispatch COM collection of XML tags. Add creates a tag from an optional name and
 * colour, and Count reports how many tags there are. The indexer and the IEnumerable base read the
 * tags back as late-bound objects.
 */
namespace InDesign {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("1794DA80-BF48-48CD-BB4A-97AD338D6014")]
    public interface XMLTags : IEnumerable {
        /// <summary>
        /// Both arguments are optional, so Add can be called with neither, with only a name, or
        /// with both.
        /// </summary>
        [DispId(1668441452), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XMLTag Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TagColor);

        /// <summary>
        /// Each read of Count is a separate dispatch call, so it reflects tags added since the last
        /// read.
        /// </summary>
        int Count {
            [DispId(1668183141), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Index is marshalled as a VARIANT, so any type the application accepts may be passed. The
        /// item comes back through IDispatch as dynamic.
        /// </summary>
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
