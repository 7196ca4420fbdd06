/*
 * Declares managed views of dispatch-only COM interfaces from an external scripting server, so C#
 * code can read and change cells, text, styles, fonts, documents and page, guide and margin
 * settings through it. The runtime resolves each call at run time: it invokes the member through
 * IDispatch by the DispId given here, so every id must match the server exactly, and a wrong id
 * fails only when that member is used. Document hands out its preference objects and collections
 * as typed properties. Collection indexers return bare dispatch objects that callers cast to the
 * matching interface. Most settable values travel as VARIANTs typed object, so their managed type
 * depends on what the server sends.
 */
namespace InDesign
{
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Describes one cell. RowSpan and ColumnSpan are read-only ints. Width, fill and each edge's
    /// stroke settings are read and written as VARIANTs, and VerticalJustification is written as an
    /// enum.
    /// </summary>
    [ComImport, DefaultMember("Name"), Guid("2AEDEE08-3B9C-43A1-8D17-E51098755F02"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Cell
    {
        /// <summary>
        /// Read-only: each access is a separate dispatch call, so a caller that needs the span in a
        /// loop should read it once.
        /// </summary>
        int RowSpan
        {
            [DispId(1381199982), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        int ColumnSpan
        {
            [DispId(1129541742), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Read and written as a VARIANT. The getter returns whatever boxed value the server sends,
        /// so check its runtime type before casting. The setter packs any COM-compatible value into
        /// a VARIANT and leaves validation to the server.
        /// </summary>
        object Width
        {
            [DispId(2003072872), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(2003072872), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Same VARIANT get/set shape as Width, so nothing on the managed side restricts which kind
        /// of value is assigned.
        /// </summary>
        object FillColor
        {
            [DispId(1718379372), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1718379372), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Typed with the idVerticalJustification enum rather than object, so the value crosses as
        /// the enum's underlying integer and callers need no runtime type check.
        /// </summary>
        idVerticalJustification VerticalJustification
        {
            [DispId(1447715180), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1447715180), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        /// <summary>
        /// Each of the four edges has a weight and a type property, and each is a separate VARIANT
        /// get/set pair with its own DispId. No combined border member is declared, so styling a
        /// whole border takes eight separate assignments.
        /// </summary>
        object LeftEdgeStrokeWeight
        {
            [DispId(1279421559), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421559), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object LeftEdgeStrokeType
        {
            [DispId(1279421555), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1279421555), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeWeight
        {
            [DispId(1413639287), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639287), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object TopEdgeStrokeType
        {
            [DispId(1413639283), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1413639283), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeWeight
        {
            [DispId(1380084855), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084855), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object RightEdgeStrokeType
        {
            [DispId(1380084851), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1380084851), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeWeight
        {
            [DispId(1111649399), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649399), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object BottomEdgeStrokeType
        {
            [DispId(1111649395), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1111649395), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Indexed, enumerable collection. The indexer returns a raw dispatch object that callers cast
    /// to Cell. foreach works through the inherited IEnumerable, which the runtime bridges to the
    /// server's enumerator.
    /// </summary>
    [ComImport, Guid("32123964-F287-47F8-A447-F291E6C4E2C8"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Cells : IEnumerable
    {
        /// <summary>
        /// Shares its DispId with Count on Characters, Groups and Lines. Every read goes to the
        /// server, so cache the value before a loop if the collection does not change during it.
        /// </summary>
        int Count
        {
            [DispId(1668183141), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// DispId 0 is the dispatch default-value member, so this acts as the collection's item
        /// accessor. Index is boxed into a VARIANT. Which key types and which starting index are
        /// accepted is decided by the server, and a bad key fails in the call itself.
        /// </summary>
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// Exposes only the character's contents. No formatting members are declared on this interface.
    /// </summary>
    [ComImport, Guid("EE964064-06C6-11D2-AAC9-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Character
    {
        /// <summary>
        /// A VARIANT in both directions. Read it as object and test its type rather than assuming a
        /// string.
        /// </summary>
        object Contents
        {
            [DispId(1885564532), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1885564532), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Names a style. Its only member is the default-value Name, so the style's name is all a
    /// caller can read or change here.
    /// </summary>
    [ComImport, DefaultMember("Name"), Guid("496F0BE5-7834-11D2-AAF0-00C04FA37726"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CharacterStyle
    {
        /// <summary>
        /// DispId 0 matches the DefaultMember attribute, so late-bound callers that ask for the
        /// object's default value get this name. It is marshalled as a BSTR to and from a managed
        /// string.
        /// </summary>
        string Name
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// Adds FirstItem and LastItem to the usual Count, indexer and enumeration. Its indexer is
    /// typed dynamic rather than object.
    /// </summary>
    [ComImport, Guid("EE964076-06C6-11D2-AAC9-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Characters : IEnumerable
    {
        int Count
        {
            [DispId(1668183141), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Returns dynamic, so members of the result are bound at run time through IDispatch
        /// without a cast. A misspelled member name fails only at run time.
        /// </summary>
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// FirstItem returns object and needs a cast, while LastItem returns dynamic. Both are
        /// methods, so each call is its own dispatch round trip.
        /// </summary>
        [DispId(1718186611), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object FirstItem();
        [DispId(1818325876), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        dynamic LastItem();
    }

    /// <summary>
    /// Read-mostly view of an open document. ZeroPoint is its only writable member. Preference
    /// objects and collections are returned as interfaces declared in this namespace.
    /// </summary>
    [ComImport, Guid("1A5E8DB4-3443-11D1-803C-0060B03C02E4"), DefaultMember("Name"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Document
    {
        /// <summary>
        /// The preference getters return references to server objects. A setting is changed by
        /// assigning a property on the returned object, for example DocumentPreferences.PageWidth.
        /// </summary>
        DocumentPreference DocumentPreferences
        {
            [DispId(1684238448), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        GuidePreference GuidePreferences
        {
            [DispId(1734635632), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        ViewPreference ViewPreferences
        {
            [DispId(1987539056), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        string FullName
        {
            [DispId(1718509933), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        string Name
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Typed string here, whereas Link.FilePath uses the same DispId but is declared as object,
        /// so the two need different handling at call sites.
        /// </summary>
        string FilePath
        {
            [DispId(1885434984), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Read-only. No save member is declared, so this flag can only be inspected through this
        /// interface.
        /// </summary>
        bool Saved
        {
            [DispId(1769174628), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        /// <summary>
        /// Passed as a VARIANT. Nothing here checks the shape of the assigned value; the server
        /// accepts or rejects it.
        /// </summary>
        object ZeroPoint
        {
            [DispId(2053468783), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(2053468783), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// These collection getters return typed interfaces marshalled as Interface rather than raw
        /// dispatch objects, so unlike items taken from indexers they need no cast.
        /// </summary>
        XMLElements XMLElements
        {
            [DispId(1935166796), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        XMLTags XMLTags
        {
            [DispId(1952936792), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Pages Pages
        {
            [DispId(1885431667), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Spreads Spreads
        {
            [DispId(1886545011), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Page height and width are separate VARIANT properties. Resizing a page takes two independent
    /// dispatch calls.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE964063-06C6-11D2-AAC9-00C04FA349C7")]
    public interface DocumentPreference
    {
        object PageHeight
        {
            [DispId(1885890420), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1885890420), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object PageWidth
        {
            [DispId(1886872692), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1886872692), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Read-only. Family and style name come back as separate strings, so a caller that needs a
    /// combined name joins them itself.
    /// </summary>
    [ComImport, DefaultMember("Name"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("758A3D29-A294-4E59-AFE8-05F8F4E0F130")]
    public interface Font
    {
        string FontFamily
        {
            [DispId(1715888493), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        string FontStyleName
        {
            [DispId(1716745337), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// Same shape as Cells: Count, a DispId 0 indexer that returns a raw dispatch object, and
    /// enumeration through IEnumerable.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE964062-06C6-11D2-AAC9-00C04FA349C7")]
    public interface Groups : IEnumerable
    {
        int Count
        {
            [DispId(1668183141), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE964069-06C6-11D2-AAC9-00C04FA349C7")]
    public interface GuidePreference
    {
        /// <summary>
        /// A plain bool property, so get and set each make one dispatch call with no VARIANT type
        /// checks on the caller's side.
        /// </summary>
        bool GuidesLocked
        {
            [DispId(1734634603), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1734634603), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// Same Count, indexer and enumeration pattern as Cells and Groups. Items come back untyped and
    /// need a cast.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE96406A-06C6-11D2-AAC9-00C04FA349C7")]
    public interface Lines : IEnumerable
    {
        int Count
        {
            [DispId(1668183141), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
        }

        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// Name is the read-only default member at DispId 0.
    /// </summary>
    [ComImport, DefaultMember("Name"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("77617589-D3DE-11D1-AAA6-00C04FA349C7")]
    public interface Link
    {
        string Name
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Declared as object, unlike the string-typed Document.FilePath that shares this DispId,
        /// so test the returned value's type before using it as a path string.
        /// </summary>
        object FilePath
        {
            [DispId(1885434984), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }

    /// <summary>
    /// The four margins are independent VARIANT get/set properties. Each assignment is its own
    /// dispatch call, and nothing here checks that they fit the page.
    /// </summary>
    [ComImport, Guid("EE964073-06C6-11D2-AAC9-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MarginPreference
    {
        object Top
        {
            [DispId(1835102836), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102836), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object Bottom
        {
            [DispId(1835102818), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102818), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object Left
        {
            [DispId(1835102828), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102828), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        object Right
        {
            [DispId(1835102834), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1835102834), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Typed dynamic, so whatever the server returns is used late-bound without a cast.
        /// Indexing or member access on it is checked only at run time.
        /// </summary>
        dynamic ColumnsPositions
        {
            [DispId(1668312947), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1668312947), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
