// InDesign stand-in: spreads, pages, page items and the collections that hold them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace InDesignStub
{
    /// <summary>
    /// One collection for every kind the library reads: 1-based, by index or by name.
    /// </summary>
    public class Items : InDesign.Pages, InDesign.Spreads, InDesign.Characters, InDesign.Paragraphs, InDesign.TextStyleRanges,
        InDesign.Tables, InDesign.NestedStyles, InDesign.Objects, InDesign.PageItems, InDesign.Rows, InDesign.Cells, InDesign.Texts
    {
        private readonly List<object> items = new List<object>();

        public Items(IEnumerable<object> items = null)
        {
            if (items != null)
            {
                this.items.AddRange(items);
            }
        }

        public int Count { get { return items.Count; } }

        public dynamic this[object Index]
        {
            get { return Index is string ? items.First(item => ((dynamic)item).Name == (string)Index) : items[Convert.ToInt32(Index) - 1]; }
        }

        public void Add(object item)
        {
            items.Add(item);
        }

        public bool Contains(object item)
        {
            return items.Contains(item);
        }

        public dynamic FirstItem()
        {
            return items[0];
        }

        public dynamic LastItem()
        {
            return items[items.Count - 1];
        }

        public dynamic ItemByID(int id)
        {
            return items.First(item => ((dynamic)item).Id == id);
        }

        public dynamic ItemByRange(object From, object To)
        {
            var from = (Span)From;
            var to = (Span)To;
            return new Items(new[] { new Text(from.Story, from.Start, Math.Max(0, to.Start + to.Length - from.Start)) });
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Spread
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public object Parent { get; set; }
        public string IDMLComponentName { get; set; }
        public Items Pages { get; } = new Items();
    }

    public class Page : InDesign.Page
    {
        private readonly List<object> overridden = new List<object>();

        public int Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public int DocumentOffset { get; set; }
        public object Parent { get; set; }
        public dynamic AppliedMaster { get; set; }
        public InDesign.MarginPreference MarginPreferences { get; set; }
        public string IDMLComponentName { get { return "Page"; } }
        public Items PageItems { get; } = new Items();

        /// <summary>The items of the applied master's page that have not been overridden here.</summary>
        public Items MasterPageItems
        {
            get
            {
                if (AppliedMaster == null)
                {
                    return new Items();
                }
                Items masterPages = AppliedMaster.Pages;
                Page masterPage = masterPages[Math.Min(Index, masterPages.Count - 1) + 1];
                return new Items(masterPage.PageItems.Cast<object>().Where(item => !overridden.Contains(item)));
            }
        }

        internal void Overridden(object item)
        {
            overridden.Add(item);
        }
    }

    /// <summary>
    /// A rectangle, oval or other shape; the kinds that the library tells apart derive from it.
    /// </summary>
    public class PageItem
    {
        public int Id { get; set; }
        public object[] GeometricBounds { get; set; }
        public dynamic Parent { get; set; }
        public bool Locked { get; set; }
        public Items AllGraphics { get; } = new Items();
        public Items TextPaths { get; } = new Items();
        public Items PageItems { get; } = new Items();
        internal Document Document { get; set; }

        public dynamic ParentPage
        {
            get
            {
                object parent = Parent;
                while (parent is PageItem)
                {
                    parent = ((PageItem)parent).Parent;
                }
                return parent as Page;
            }
        }

        /// <summary>Writes a blank placeholder file: no renderer is rebuilt.</summary>
        public void ExportFile(string format, string to)
        {
            // The format argument is ignored and an empty file is written, unlike InDesign's
            // ExportFile, which renders the item in the requested format.
            File.WriteAllBytes(to, new byte[0]);
        }

        /// <summary>Puts a copy of this master item on the page.</summary>
        public dynamic Override(dynamic page)
        {
            // MemberwiseClone copies references, so the copy shares its AllGraphics, TextPaths and
            // PageItems collections with the master item, and their images and paths still name
            // the master item as Parent; in InDesign the overridden item gets children of its own.
            var copy = (PageItem)MemberwiseClone();
            copy.Id = Document.NewId();
            copy.Parent = page;
            var frame = copy as TextFrame;
            if (frame != null)
            {
                frame.Story = Document.CopyStory(frame.Story);
                frame.Story.AddContainer(frame, null);
            }
            page.PageItems.Add(copy);
            page.Overridden(this);
            return copy;
        }
    }

    public class TextFrame : PageItem, InDesign.TextFrame
    {
        internal Story Story { get; set; }
        public InDesign.Story ParentStory { get { return Story; } }
    }

    public class Group : PageItem, InDesign.Group
    {
    }

    public class TextPath : InDesign.TextPath
    {
        internal Story Story { get; set; }
        public InDesign.Story ParentStory { get { return Story; } }
        public dynamic Parent { get; set; }
    }

    public class Image : PageItem
    {
        public Link ItemLink { get; set; }
    }

    public class Link
    {
        public string Name { get; set; }
    }
}
