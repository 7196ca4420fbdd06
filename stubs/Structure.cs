// InDesign stand-in: the document's XML structure, kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace InDesignStub
{
    public class XMLTag : InDesign.XMLTag
    {
        public string Name { get; set; }
        public object TagColor { get; set; }
    }

    public class XMLTags : InDesign.XMLTags
    {
        private readonly List<XMLTag> tags = new List<XMLTag>();

        /// <summary>Adds the tag, or returns the one of that name already there.</summary>
        public InDesign.XMLTag Add(object Name, object TagColor)
        {
            XMLTag tag = tags.FirstOrDefault(known => known.Name == (string)Name);
            if (tag == null)
            {
                tag = new XMLTag { Name = (string)Name, TagColor = TagColor is Missing ? null : TagColor };
                tags.Add(tag);
            }
            return tag;
        }

        public int Count { get { return tags.Count; } }

        public dynamic this[object Index]
        {
            get { return Index is string ? tags.FirstOrDefault(tag => tag.Name == (string)Index) : tags[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return tags.GetEnumerator();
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

    public class XMLElements : InDesign.XMLElements
    {
        private readonly Document document;
        private readonly List<XMLElement> elements = new List<XMLElement>();

        internal XMLElements(Document document)
        {
            this.document = document;
        }

        /// <summary>A tag given by name is created when the document lacks it.</summary>
        public InDesign.XMLElement Add(object MarkupTag, object XMLContent)
        {
            var tag = MarkupTag as XMLTag ?? (XMLTag)document.XMLTags.Add(MarkupTag, Missing.Value);
            var element = new XMLElement(document, tag, XMLContent is Missing ? null : XMLContent);
            elements.Add(element);
            return element;
        }

        public int Count { get { return elements.Count; } }

        public dynamic this[object Index]
        {
            get { return Index is string ? elements.FirstOrDefault(element => element.MarkupTag.Name == (string)Index) : elements[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }
    }

    public class XMLAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class XMLAttributes : InDesign.XMLAttributes
    {
        private readonly List<XMLAttribute> attributes = new List<XMLAttribute>();

        public dynamic Add(object Name, object Value)
        {
            var attribute = new XMLAttribute { Name = (string)Name, Value = (string)Value };
            attributes.Add(attribute);
            return attribute;
        }

        public int Count { get { return attributes.Count; } }

        public dynamic this[object Index]
        {
            get { return Index is string ? attributes.FirstOrDefault(attribute => attribute.Name == (string)Index) : attributes[Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return attributes.GetEnumerator();
        }
    }
}
