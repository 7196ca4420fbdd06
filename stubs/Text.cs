// InDesign stand-in: stories and the spans of their text (paragraphs, style ranges, characters),
// with their styles, nested styles, and the tables and images anchored in them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace InDesignStub
{
    /// <summary>One character of a story and what it carries.</summary>
    internal class Glyph
    {
        public object Contents;
        public char Text;
        public RunStyle Style;
        public ParagraphData Paragraph;
        public Table Table;
        public Image Image;
    }

    internal class RunStyle
    {
        public Style CharacterStyle;
        public Font Font;
        public double PointSize;
        public Color FillColor;
        public InDesign.idCapitalization Capitalization;
        public InDesign.idPosition Position;
        public bool Underline;
        public double Strike;
    }

    internal class ParagraphData
    {
        public int Number;
        public Style Style;
        public InDesign.idJustification Justification;
        public Items NestedStyles = new Items();
        public short DropCapCharacters;
    }

    /// <summary>
    /// A span of a story's text. Index is the 0-based position of its first character in the story.
    /// </summary>
    public class Span
    {
        private static readonly Dictionary<string, char> specialText = new Dictionary<string, char>
        {
            { "idEmDash", '\u2014' }, { "idEnDash", '\u2013' }, { "idNonbreakingSpace", '\u00A0' }, { "idForcedLineBreak", '\u2028' },
            { "idBulletCharacter", '\u2022' }, { "idEmSpace", '\u2003' }, { "idEnSpace", '\u2002' }, { "idCopyrightSymbol", '\u00A9' }
        };

        internal Story Story;
        internal int Start;
        internal int Length;

        internal Span(Story story, int start, int length)
        {
            Story = story ?? (Story)this;
            Start = start;
            Length = length;
        }

        internal IEnumerable<Glyph> Glyphs { get { return Story.Text.Skip(Start).Take(Length); } }
        private Glyph First { get { return Story.Text[Math.Min(Start, Story.Text.Count - 1)]; } }

        public virtual dynamic Contents
        {
            get { return new string(Glyphs.Select(glyph => glyph.Text).ToArray()); }
            // Setting Contents always throws in this stub, unlike InDesign, where assigning
            // Contents replaces the text.
            set { throw new NotSupportedException("The stand-in does not change text."); }
        }

        public int Index { get { return Start; } }
        public dynamic ParentStory { get { return Story; } }

        public InDesign.Characters Characters
        {
            get { return new Items(Enumerable.Range(Start, Length).Select(position => (object)new Character(Story, position))); }
        }

        public InDesign.Paragraphs Paragraphs
        {
            get { return new Items(Story.ParagraphSpans.Where(paragraph => paragraph.Start < Start + Length && paragraph.Start + paragraph.Length > Start)); }
        }

        public InDesign.Texts Texts { get { return new Items(new[] { new Text(Story, Start, Length) }); } }

        public InDesign.TextStyleRanges TextStyleRanges
        {
            get
            {
                var ranges = new Items();
                int start = Start;
                for (int position = Start; position <= Start + Length; position++)
                {
                    // A new range starts whenever the RunStyle object changes. Two adjacent range
                    // elements with identical attributes therefore give two ranges here, where
                    // InDesign merges text of identical formatting into one range.
                    if (position == Start + Length || Story.Text[position].Style != Story.Text[start].Style)
                    {
                        if (position > start)
                        {
                            ranges.Add(new TextStyleRange(Story, start, position - start));
                        }
                        start = position;
                    }
                }
                return ranges;
            }
        }

        public InDesign.Tables Tables { get { return new Items(Glyphs.Where(glyph => glyph.Table != null).Select(glyph => glyph.Table)); } }
        public InDesign.Objects AllGraphics { get { return new Items(Glyphs.Where(glyph => glyph.Image != null).Select(glyph => glyph.Image)); } }

        /// <summary>The frames that hold the span's paragraphs; a cell's text answers its table's frames.</summary>
        public Items ParentTextFrames
        {
            get
            {
                if (Story.Anchor != null)
                {
                    return Story.Anchor.ParentTextFrames;
                }
                var paragraphs = Glyphs.Select(glyph => glyph.Paragraph).Distinct().ToList();
                return new Items(Story.Containers.Where(container => container.Value.Intersect(paragraphs).Any()).Select(container => container.Key));
            }
        }

        public InDesign.NestedStyles NestedStyles { get { return First.Paragraph.NestedStyles; } }
        public short DropCapCharacters { get { return First.Paragraph.DropCapCharacters; } set { First.Paragraph.DropCapCharacters = value; } }
        public dynamic AppliedParagraphStyle { get { return First.Paragraph.Style; } }
        public InDesign.idJustification Justification { get { return First.Paragraph.Justification; } }
        public dynamic AppliedCharacterStyle { get { return First.Style.CharacterStyle; } }
        public dynamic AppliedFont { get { return First.Style.Font; } }
        public double PointSize { get { return First.Style.PointSize; } }
        public dynamic FillColor { get { return First.Style.FillColor; } }
        public InDesign.idCapitalization Capitalization { get { return First.Style.Capitalization; } }
        public InDesign.idPosition Position { get { return First.Style.Position; } }
        public bool Underline { get { return First.Style.Underline; } }
        /// <summary>
        /// StrikeThru is derived from the weight being above zero, whereas InDesign keeps
        /// strike-through and its weight as separate properties.
        /// </summary>
        public bool StrikeThru { get { return First.Style.Strike > 0; } }
        public double StrikeThroughWeight { get { return First.Style.Strike; } }

        internal static char SpecialText(string name)
        {
            char text;
            return specialText.TryGetValue(name, out text) ? text : '\uFFFD';
        }
    }

    public class Story : Span, InDesign.Story
    {
        internal readonly List<Glyph> Text = new List<Glyph>();
        internal readonly List<Paragraph> ParagraphSpans = new List<Paragraph>();
        internal readonly List<KeyValuePair<object, List<ParagraphData>>> Containers = new List<KeyValuePair<object, List<ParagraphData>>>();
        internal readonly List<ParagraphData> Overset = new List<ParagraphData>();
        internal Character Anchor;

        internal Story(int id) : base(null, 0, 0)
        {
            Id = id;
        }

        public int Id { get; private set; }
        public dynamic TextContainers { get { return Anchor != null ? Anchor.Story.TextContainers : new Items(Containers.Select(container => container.Key)); } }

        /// <summary>
        /// A frame or path holds the paragraphs its range names ("1-2"), else those no earlier
        /// one holds.
        /// </summary>
        internal void AddContainer(object container, XmlElement node)
        {
            List<ParagraphData> held;
            if (node != null && node.HasAttribute("paragraphs"))
            {
                int[] range = node.GetAttribute("paragraphs").Split('-').Select(int.Parse).ToArray();
                held = ParagraphSpans.Select(paragraph => paragraph.Data).Where(data => data.Number >= range[0] && data.Number <= range[range.Length - 1]).ToList();
            }
            else
            {
                held = ParagraphSpans.Select(paragraph => paragraph.Data).Where(data => !Containers.Any(known => known.Value.Contains(data))).ToList();
            }
            Containers.Add(new KeyValuePair<object, List<ParagraphData>>(container, held));
        }

        /// <summary>
        /// Reads a paragraph of the description (or a table cell): its ranges, text, special
        /// characters, tables and images, then the return that ends it.
        /// </summary>
        internal void AddParagraph(XmlElement node, Document document)
        {
            var data = new ParagraphData
            {
                Number = ParagraphSpans.Count + 1,
                Style = new Style { Name = Document.Attribute(node, "style", "[Basic Paragraph]") },
                Justification = Document.Parse(node, "justification", InDesign.idJustification.idLeftAlign),
                DropCapCharacters = (short)Document.Number(node, "dropCap", 0)
            };
            int start = Text.Count;
            RunStyle style = NewStyle(null);

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == "nested")
                {
                    var nested = (XmlElement)child;
                    InDesign.idNestedStyleDelimiters kind;
                    string delimiter = nested.GetAttribute("delimiter");
                    data.NestedStyles.Add(new NestedStyle
                    {
                        AppliedCharacterStyle = new Style { Name = nested.GetAttribute("charStyle") },
                        Delimiter = Enum.TryParse(delimiter, out kind) ? (object)kind : delimiter,
                        Repetition = (int)Document.Number(nested, "repetition", 1),
                        Inclusive = Document.Attribute(nested, "inclusive", "true") == "true"
                    });
                }
                else if (child.Name == "range")
                {
                    style = NewStyle((XmlElement)child);
                    AddContent(child, style, data, document);
                }
                else
                {
                    AddContent(child, style, data, document, true);
                }
            }

            Text.Add(new Glyph { Contents = "\r", Text = '\r', Style = style, Paragraph = data });
            ParagraphSpans.Add(new Paragraph(this, start, Text.Count - start, data));
            Length = Text.Count;
        }

        private void AddContent(XmlNode node, RunStyle style, ParagraphData data, Document document, bool self = false)
        {
            foreach (XmlNode child in self ? new[] { node } : node.ChildNodes.Cast<XmlNode>().ToArray())
            {
                var glyph = new Glyph { Style = style, Paragraph = data, Text = '\uFFFC', Contents = "\uFFFC" };
                if (child is XmlText || child is XmlSignificantWhitespace)
                {
                    foreach (char text in child.Value)
                    {
                        Text.Add(new Glyph { Style = style, Paragraph = data, Text = text, Contents = text.ToString() });
                    }
                    continue;
                }
                else if (child.Name == "special")
                {
                    string name = ((XmlElement)child).GetAttribute("name");
                    glyph.Contents = (int)Enum.Parse(typeof(InDesign.idSpecialCharacters), name);
                    glyph.Text = SpecialText(name);
                }
                else if (child.Name == "table")
                {
                    glyph.Table = new Table((XmlElement)child, new Character(this, Text.Count), document);
                }
                else if (child.Name == "image")
                {
                    var frame = new PageItem { Id = document.NewId(), Document = document };
                    glyph.Image = document.NewImage((XmlElement)child, frame);
                    frame.AllGraphics.Add(glyph.Image);
                }
                else
                {
                    continue;
                }
                Text.Add(glyph);
            }
        }

        private static RunStyle NewStyle(XmlElement node)
        {
            node = node ?? new XmlDocument().CreateElement("range");
            return new RunStyle
            {
                CharacterStyle = new Style { Name = Document.Attribute(node, "charStyle", "[None]") },
                Font = new Font { FontFamily = Document.Attribute(node, "font", "Minion Pro"), FontStyleName = Document.Attribute(node, "fontStyle", "Regular") },
                PointSize = Document.Number(node, "size", 12),
                FillColor = new Color { Name = Document.Attribute(node, "color", "Black"), ColorValue = Document.Numbers(Document.Attribute(node, "colorValue", "0 0 0 100")).Cast<object>().ToArray() },
                Capitalization = Document.Parse(node, "capitalization", InDesign.idCapitalization.idNormal),
                Position = Document.Parse(node, "position", InDesign.idPosition.idNormal),
                Underline = Document.Attribute(node, "underline", "false") == "true",
                Strike = Document.Number(node, "strike", 0)
            };
        }
    }

    public class Paragraph : Span, InDesign.Paragraph
    {
        internal readonly ParagraphData Data;

        internal Paragraph(Story story, int start, int length, ParagraphData data) : base(story, start, length)
        {
            Data = data;
        }
    }

    public class TextStyleRange : Span, InDesign.TextStyleRange
    {
        internal TextStyleRange(Story story, int start, int length) : base(story, start, length) { }
    }

    public class Text : Span, InDesign.Text
    {
        internal Text(Story story, int start, int length) : base(story, start, length) { }
    }

    /// <summary>A special character's Contents is its idSpecialCharacters value.</summary>
    public class Character : Span, InDesign.Character
    {
        internal Character(Story story, int position) : base(story, position, 1) { }

        public override dynamic Contents { get { return Story.Text[Start].Contents; } }
    }

    public class Table : InDesign.Table
    {
        internal Table(XmlElement node, Character anchor, Document document)
        {
            Id = document.NewId(node);
            // StoryOffset is a Character here, while InDesign gives an InsertionPoint for a
            // table's position in its story.
            StoryOffset = anchor;
            Width = Document.Number(node, "width", 0);
            Height = Document.Number(node, "height", 0);
            LeftBorderStrokeWeight = RightBorderStrokeWeight = TopBorderStrokeWeight = BottomBorderStrokeWeight = Document.Number(node, "border", 0);
            foreach (XmlElement rowNode in node.SelectNodes("row"))
            {
                var row = new Row();
                foreach (XmlElement cellNode in rowNode.SelectNodes("cell"))
                {
                    // Every cell is a Story whose Id is 0, where InDesign gives each cell a Cell
                    // object with an id of its own.
                    var cell = new Story(0) { Anchor = anchor };
                    foreach (XmlElement paragraph in cellNode.SelectNodes("paragraph").Cast<XmlElement>().DefaultIfEmpty(cellNode))
                    {
                        cell.AddParagraph(paragraph, document);
                    }
                    row.Cells.Add(cell);
                }
                Rows.Add(row);
            }
        }

        public int Id { get; private set; }
        public dynamic Width { get; private set; }
        public dynamic Height { get; private set; }
        public dynamic LeftBorderStrokeWeight { get; private set; }
        public dynamic RightBorderStrokeWeight { get; private set; }
        public dynamic TopBorderStrokeWeight { get; private set; }
        public dynamic BottomBorderStrokeWeight { get; private set; }
        public dynamic StoryOffset { get; private set; }
        public readonly Items Rows = new Items();
        InDesign.Rows InDesign.Table.Rows { get { return Rows; } }
    }

    public class Row
    {
        public Items Cells { get; } = new Items();
    }

    public class NestedStyle : InDesign.NestedStyle
    {
        public object AppliedCharacterStyle { get; set; }
        public object Delimiter { get; set; }
        public int Repetition { get; set; }
        public bool Inclusive { get; set; }
    }

    /// <summary>A paragraph or character style.</summary>
    public class Style : InDesign.CharacterStyle
    {
        public string Name { get; set; }
    }

    public class Font : InDesign.Font
    {
        public string FontFamily { get; set; }
        public string FontStyleName { get; set; }
    }

    public class Color
    {
        public string Name { get; set; }
        public object[] ColorValue { get; set; }
    }
}
