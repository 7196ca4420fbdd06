/*
 * Declares the dispatch COM collection of child XML elements. Add creates an element and returns
 * it, the indexer fetches one as a late-bound object, and the IEnumerable base lets foreach walk
 * the children.
 */
namespace InDesign {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("02D7A301-43A3-11D4-BE38-005004B43E1C")]
    public interface XMLElements : IEnumerable {
        /// <summary>
        /// This DispId is the same as the one on XMLTags.Add. XMLContent is optional and may be
        /// left out.
        /// </summary>
        [DispId(1668441452), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        XMLElement Add([In, MarshalAs(UnmanagedType.Struct)] object MarkupTag, [In, MarshalAs(UnmanagedType.Struct), Optional] object XMLContent);

        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {
            // DispId 0 is the dispatch default member. The result is dynamic, so member names used
            // on it are checked only at run time.
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
