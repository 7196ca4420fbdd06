// InDesign stand-in: the document's XML structure, kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace InDesignStub
{
    /// <summary>
    /// A 1-based list whose items are also found by name.
    /// </summary>
    public abstract class NamedList<T> : IEnumerable
    {
        protected readonly List<T> Entries = new List<T>();
        private readonly Func<T, string> name;

        protected NamedList(Func<T, string> name)
        {
            this.name = name;
        }

        public int Count { get { return Entries.Count; } }

        public dynamic this[object Index]
        {
            get { return Index is string ? Entries.FirstOrDefault(item => name(item) == (string)Index) : Entries[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return Entries.GetEnumerator();
        }
    }

    public class XMLTag : InDesign.XMLTag
    {
        public string Name { get; set; }
        public object TagColor { get; set; }
    }

    public class XMLTags : NamedList<XMLTag>, InDesign.XMLTags
    {
        public XMLTags() : base(tag => tag.Name) { }

        /// <summary>Adds the tag; as in the host, a name already in use throws.</summary>
        public InDesign.XMLTag Add(object Name, object TagColor)
        {
            if (this[(string)Name] != null)
            {
                throw new COMException("The name is already in use: " + Name);
            }
            // A tag added without a colour keeps null as its colour in this stub, whereas InDesign
            // gives each new tag a colour of its own.
            var tag = new XMLTag { Name = (string)Name, TagColor = TagColor is Missing ? null : TagColor };
            Entries.Add(tag);
            return tag;
        }
    }

    /// <summary>
    /// An element knows its tag, attributes, children and what it tags: a span of text, a string
    /// or nothing.
    /// </summary>
    public class XMLElement : InDesign.XMLElement
    {
        internal XMLElement(Document document, XMLTag tag, object content)
        {
            MarkupTag = tag;
            Content = content;
            XMLElements = new XMLElements(document);
        }

        public XMLTag MarkupTag { get; private set; }
        public object Content { get; private set; }
        public XMLAttributes XMLAttributes { get; } = new XMLAttributes();
        public InDesign.XMLElements XMLElements { get; private set; }
        InDesign.XMLAttributes InDesign.XMLElement.XMLAttributes { get { return XMLAttributes; } }

        /// <summary>The text the element tags.</summary>
        public string Contents
        {
            get { return Content is Span ? (string)((Span)Content).Contents : Content as string ?? string.Empty; }
        }
    }

    public class XMLElements : NamedList<XMLElement>, InDesign.XMLElements
    {
        private readonly Document document;

        internal XMLElements(Document document) : base(element => element.MarkupTag.Name)
        {
            this.document = document;
        }

        /// <summary>A tag given by name is created when the document lacks it.</summary>
        public InDesign.XMLElement Add(object MarkupTag, object XMLContent)
        {
            var tag = MarkupTag as XMLTag ?? document.XMLTags[MarkupTag] ?? (XMLTag)document.XMLTags.Add(MarkupTag, Missing.Value);
            var element = new XMLElement(document, tag, XMLContent is Missing ? null : XMLContent);
            Entries.Add(element);
            return element;
        }
    }

    public class XMLAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class XMLAttributes : NamedList<XMLAttribute>, InDesign.XMLAttributes
    {
        public XMLAttributes() : base(attribute => attribute.Name) { }

        public dynamic Add(object Name, object Value)
        {
            var attribute = new XMLAttribute { Name = (string)Name, Value = (string)Value };
            Entries.Add(attribute);
            return attribute;
        }
    }
}
