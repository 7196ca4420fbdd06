/*
 * Declares late-bound COM interfaces for pages, spreads, page items, stories, paragraphs,
 * paragraph and nested styles, and table rows of the scripted application's documents. Every
 * interface is ComImport and IDispatch-based, so each member call goes through IDispatch to the
 * running application by its DispId rather than by vtable slot. Collection interfaces take their
 * element through a default indexer (DispId 0) and extend IEnumerable so they can be walked with
 * foreach. Indexers hand back element objects typed as object or dynamic, which callers cast or
 * late-bind to the matching interface. Members typed object carry VARIANTs whose runtime type is
 * whatever the application returns.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace InDesign
{
	/// <summary>
	/// Getter and setter of each property share one DispId; IDispatch tells them apart by the
	/// invoke kind (property get or put), not by a separate id.
	/// </summary>
	[Guid("9D630202-57E3-4DC6-8400-FA4FF179CA76"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface NestedStyle
	{
		/// <summary>
		/// Marshalled as a VARIANT both ways, so the getter's result must be type-checked before
		/// casting, and the setter accepts any value the VARIANT conversion can carry.
		/// </summary>
		object AppliedCharacterStyle
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1668445044)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1668445044)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}

		object Delimiter
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1919513701)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1919513701)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// Plain int, passed directly without VARIANT wrapping in the interface signature.
		/// </summary>
		int Repetition
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1919509364)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1919509364)]
			[param: In]
			set;
		}

		bool Inclusive
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1919510883)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1919510883)]
			[param: In]
			set;
		}
	}

	/// <summary>
	/// Count uses the same DispId as Count on every other collection here that has one, since
	/// dispatch ids are looked up per object, not per interface.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("7D9500F2-779A-48AE-8C40-EAA7EA27EEDB")]
	public interface NestedStyles : IEnumerable
	{
		int Count
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
			get;
		}

		/// <summary>
		/// Index is marshalled as a VARIANT, so the key type (position or otherwise) is decided by
		/// the application; the result is an IDispatch pointer surfaced as object.
		/// </summary>
		object this[[MarshalAs(UnmanagedType.Struct), In] object Index]
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	/// <summary>
	/// Same collection shape as NestedStyles; Story.AllGraphics returns it.
	/// </summary>
	[Guid("CF550CEA-6B35-47B3-9149-5819BF3E7F35"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface Objects : IEnumerable
	{
		int Count
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
			get;
		}

		object this[[MarshalAs(UnmanagedType.Struct), In] object Index]
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	/// <summary>
	/// Id and Index are separate members with their own DispIds and may differ for the same page.
	/// </summary>
	[ComImport, DefaultMember("Name"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("49173ED6-8B86-11D1-8065-0060B03C02E4")]
	public interface Page
	{
		/// <summary>
		/// Marshalled as an interface pointer, so the result is already typed as MarginPreference
		/// and needs no cast.
		/// </summary>
		MarginPreference MarginPreferences
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1768779888)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		int Index
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1885955192)]
			get;
		}

		/// <summary>
		/// Typed dynamic, so members accessed on the result are resolved at runtime through
		/// IDispatch with no compile-time check; a wrong member name fails only when that line
		/// runs.
		/// </summary>
		dynamic AppliedMaster
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1886216563)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1886216563)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}

		int Id
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1229201440)]
			get;
		}

		/// <summary>
		/// Returned as a VARIANT typed object; the caller must test its runtime type before
		/// treating it as a specific container.
		/// </summary>
		object Parent
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1885434469)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
	}

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("D7D2C131-D321-11D1-AAA2-00C04FA349C7")]
	public interface PageItems : IEnumerable
	{
		int Count
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
			get;
		}

		object this[[MarshalAs(UnmanagedType.Struct), In] object Index]
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	[ComImport, Guid("49173ED7-8B86-11D1-8065-0060B03C02E4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Pages : IEnumerable
	{
		int Count
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
			get;
		}

		/// <summary>
		/// Unlike the other collection indexers this one is dynamic, so page members can be used
		/// without a cast but are bound at runtime.
		/// </summary>
		dynamic this[[MarshalAs(UnmanagedType.Struct), In] object Index]
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// A method rather than a property, so it is invoked as a dispatch method call and returns
		/// the element as an IDispatch pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig), DispId(1718186611)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object FirstItem();

		[MethodImpl(MethodImplOptions.PreserveSig), DispId(1818325876)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object LastItem();
	}

	/// <summary>
	/// Texts and Characters come back as typed interface pointers, while DropCapCharacters is a
	/// 16-bit short.
	/// </summary>
	[ComImport, Guid("EE96407B-06C6-11D2-AAC9-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Paragraph
	{
		/// <summary>
		/// Shares its DispId with ParagraphStyle.DropCapCharacters.
		/// </summary>
		short DropCapCharacters
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1684235105)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1684235105)]
			[param: In]
			set;
		}

		Texts Texts
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1954051187)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		Characters Characters
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1667789427)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("496F0BE1-7834-11D2-AAF0-00C04FA37726"), DefaultMember("Name"), ComImport]
	public interface ParagraphStyle
	{
		/// <summary>
		/// DispId 0 makes Name the dispatch default value, which matches the DefaultMember
		/// attribute on this interface.
		/// </summary>
		string Name
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// The enum crosses the boundary as its underlying integer value.
		/// </summary>
		idJustification Justification
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1885432942)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1885432942)]
			[param: In]
			set;
		}

		short DropCapLines
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1684237417)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1684237417)]
			[param: In]
			set;
		}

		short DropCapCharacters
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1684235105)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1684235105)]
			[param: In]
			set;
		}
	}

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EE96407C-06C6-11D2-AAC9-00C04FA349C7"), ComImport]
	public interface Paragraphs : IEnumerable
	{
		/// <summary>
		/// No Count is declared here, so callers either index or enumerate through IEnumerable.
		/// </summary>
		object this[[MarshalAs(UnmanagedType.Struct), In] object Index]
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	[Guid("9FE13A74-A89B-4EF7-B6E1-1DCB6489D026"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Name"), ComImport]
	public interface Row
	{
		/// <summary>
		/// A VARIANT in both directions.
		/// </summary>
		object Height
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1751607412)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1751607412)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// Enum passed as its underlying integer, like Justification.
		/// </summary>
		idVerticalJustification VerticalJustification
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1447715180)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1447715180)]
			[param: In]
			set;
		}

		Cells Cells
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1130720371)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C4B2153C-014C-4AA7-AED0-510F6C770F19"), ComImport]
	public interface Rows : IEnumerable
	{
		int Count
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
			get;
		}

		object this[[MarshalAs(UnmanagedType.Struct), In] object Index]
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	/// <summary>
	/// Same Count-plus-indexer shape as the other collections.
	/// </summary>
	[Guid("2407F2DB-4E36-11D1-8047-0060B03C02E4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface Spreads : IEnumerable
	{
		int Count
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1668183141)]
			get;
		}

		object this[[MarshalAs(UnmanagedType.Struct), In] object Index]
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	[Guid("EE96407F-06C6-11D2-AAC9-00C04FA349C7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Name"), ComImport]
	public interface Story
	{
		/// <summary>
		/// Read and written as a VARIANT, so the getter's runtime type must be checked before use.
		/// </summary>
		object Contents
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1885564532)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1885564532)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// Typed object rather than a collection interface, so the caller casts or late-binds the
		/// result.
		/// </summary>
		object TextContainers
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1937007475)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		Objects AllGraphics
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1632072294)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		int Id
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1229201440)]
			get;
		}

		int Index
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1885955192)]
			get;
		}

		Texts Texts
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1954051187)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		Characters Characters
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1667789427)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Returned as a typed interface pointer; its elements still come back as object from the
		/// indexer.
		/// </summary>
		Paragraphs Paragraphs
		{
			[MethodImpl(MethodImplOptions.PreserveSig), DispId(1885434483)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
