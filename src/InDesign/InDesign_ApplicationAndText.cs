namespace InDesign
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The application's interfaces that the code names beyond the other files of this folder, with
    /// only the members it reaches through the typed interface. A member carries the DispId that the
    /// files beside use for the same name; the others carry none. VARIANT results that the code
    /// dereferences are declared dynamic.
    /// </summary>
    [ComImport, Guid("400E83C8-4244-4D8B-84E2-775D2B3A3279"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        /// <summary>
        /// Opens the file and returns the document.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        dynamic Open([In, MarshalAs(UnmanagedType.Struct)] object From);
    }

    [ComImport, Guid("C4C49E3C-8DA4-420C-A4C5-375C27FC676E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ViewPreference
    {
        idMeasurementUnits HorizontalMeasurementUnits
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        idMeasurementUnits VerticalMeasurementUnits
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        idRulerOrigin RulerOrigin
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
    }

    [ComImport, Guid("6FD6EFFF-E167-4222-BEAD-D4241A269D80"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Texts : IEnumerable
    {
        /// <summary>
        /// Returns the collection of the texts from one character to the other; its first item is
        /// the whole span.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        dynamic ItemByRange([In, MarshalAs(UnmanagedType.Struct)] object From, [In, MarshalAs(UnmanagedType.Struct)] object To);
    }

    [ComImport, Guid("3AC602B3-4355-4583-998B-5104D51A89B3"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Text
    {
        dynamic Contents
        {
            [DispId(1885564532), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        TextStyleRanges TextStyleRanges
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport, Guid("9D170D41-16D7-4720-9B13-A5466DBBC958"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextStyleRanges : IEnumerable
    {
        int Count
        {
            [DispId(1668183141), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// Index is the 0-based position of the range's first character in its story.
    /// </summary>
    [ComImport, Guid("23555064-EEDA-4598-B68F-767554A845D6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextStyleRange
    {
        dynamic Contents
        {
            [DispId(1885564532), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        int Index
        {
            [DispId(1885955192), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        Tables Tables
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        dynamic AppliedCharacterStyle
        {
            [DispId(1668445044), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }

    [ComImport, Guid("038EDDE7-B7A5-4439-9C57-752173EC271F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Tables : IEnumerable
    {
        int Count
        {
            [DispId(1668183141), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// The sizes are VARIANTs holding numbers; StoryOffset is the anchor's insertion point.
    /// </summary>
    [ComImport, Guid("BA4BF87F-816D-4E00-9CD3-7E84FA77CD08"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Table
    {
        int Id
        {
            [DispId(1229201440), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        dynamic Width
        {
            [DispId(2003072872), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        dynamic Height
        {
            [DispId(1751607412), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        dynamic LeftBorderStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        dynamic RightBorderStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        dynamic TopBorderStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        dynamic BottomBorderStrokeWeight
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        dynamic StoryOffset
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        Rows Rows
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport, Guid("37CD4499-10DB-4CBF-9B70-19D7272D1DC9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextFrame
    {
        int Id
        {
            [DispId(1229201440), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        dynamic ParentPage
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }

    /// <summary>
    /// The code tells a text path apart by its type only; its members are reached late-bound.
    /// </summary>
    [ComImport, Guid("9EBB8E2E-0B05-4A9A-9239-37E6FC0FCF26"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TextPath
    {
    }

    /// <summary>
    /// The code tells a group apart by its type only; its members are reached late-bound.
    /// </summary>
    [ComImport, Guid("10CA27DE-4134-4EE4-83F7-7A4CE3CDA191"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Group
    {
    }

    [ComImport, Guid("4E3CFB2E-82EC-488B-9D19-F29FB64F7A23"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface XMLAttributes : IEnumerable
    {
        /// <summary>
        /// Adds the attribute with its value to the element.
        /// </summary>
        [DispId(1668441452), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        dynamic Add([In, MarshalAs(UnmanagedType.Struct)] object Name, [In, MarshalAs(UnmanagedType.Struct)] object Value);
    }
}
