// InDesign stand-in: a plain replacement for the host program, which this machine does not have.
// It opens a document description (plain XML, see README) into an object model that answers what
// the library reads from InDesign; it lays nothing out and renders nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace InDesignStub
{
    [ProgId("InDesign.Application")]
    public class Application : InDesign.Application
    {
        /// <summary>
        /// From is read as the path of a plain XML description, not of an InDesign file as
        /// InDesign's Open expects, and none of the other Open arguments that InDesign accepts can
        /// be passed.
        /// </summary>
        public dynamic Open(object From)
        {
            return new Document((string)From);
        }
    }

    public class Document : InDesign.Document
    {
        private int lastId = 100000;
        private readonly Dictionary<Story, XmlElement> storySources = new Dictionary<Story, XmlElement>();

        public Document(string path)
        {
            var description = new XmlDocument();
            description.Load(path);
            XmlElement root = description.DocumentElement;

            FullName = Path.GetFullPath(path);
            FilePath = Path.GetDirectoryName(FullName);
            Name = Attribute(root, "name", Path.GetFileName(path));
            DocumentPreferences = new DocumentPreference { PageWidth = Number(root, "pageWidth", 612), PageHeight = Number(root, "pageHeight", 792) };
            // The horizontal and vertical units are both read from the single units attribute, so
            // they always match here, whereas InDesign keeps the two settings apart.
            ViewPreferences = new ViewPreference
            {
                HorizontalMeasurementUnits = Parse(root, "units", InDesign.idMeasurementUnits.idPoints),
                VerticalMeasurementUnits = Parse(root, "units", InDesign.idMeasurementUnits.idPoints),
                RulerOrigin = Parse(root, "rulerOrigin", InDesign.idRulerOrigin.idSpreadOrigin)
            };
            GuidePreferences = new GuidePreference { GuidesLocked = Attribute(root, "guidesLocked", "false") == "true" };
            ZeroPoint = Numbers(Attribute(root, "zeroPoint", "0 0")).Cast<object>().ToArray();
            XMLTags = new XMLTags();
            XMLElements = new XMLElements(this);
            XMLElements.Add("Root", Type.Missing);

            foreach (XmlElement story in root.SelectNodes("story"))
            {
                AddStory(story, int.Parse(story.GetAttribute("id")));
            }
            foreach (XmlElement master in root.SelectNodes("master"))
            {
                var spread = new Spread { Name = master.GetAttribute("name"), IDMLComponentName = "MasterSpread" };
                AddPages(spread, master, MasterSpreads);
            }
            foreach (XmlElement spreadNode in root.SelectNodes("spread"))
            {
                var spread = new Spread { Id = NewId(spreadNode), Parent = this, IDMLComponentName = "Spread" };
                AddPages(spread, spreadNode, Spreads);
            }
        }

        public InDesign.DocumentPreference DocumentPreferences { get; private set; }
        public InDesign.GuidePreference GuidePreferences { get; private set; }
        public InDesign.ViewPreference ViewPreferences { get; private set; }
        public string FullName { get; private set; }
        public string Name { get; private set; }
        public string FilePath { get; private set; }
        /// <summary>
        /// Saved is fixed at true here, unlike InDesign, where it is false for a document never
        /// saved to a file.
        /// </summary>
        public bool Saved { get { return true; } }
        public object ZeroPoint { get; set; }
        public InDesign.XMLElements XMLElements { get; private set; }
        public InDesign.XMLTags XMLTags { get; private set; }

        public readonly Items Pages = new Items();
        public readonly Items Spreads = new Items();
        public readonly Items MasterSpreads = new Items();
        public readonly Items Stories = new Items();

        InDesign.Pages InDesign.Document.Pages { get { return Pages; } }
        InDesign.Spreads InDesign.Document.Spreads { get { return Spreads; } }

        #region Reading the description

        internal int NewId(XmlElement node = null)
        {
            return node != null && node.HasAttribute("id") ? int.Parse(node.GetAttribute("id")) : ++lastId;
        }

        internal Story AddStory(XmlElement node, int id)
        {
            var story = new Story(id);
            foreach (XmlElement paragraph in node.SelectNodes("paragraph"))
            {
                story.AddParagraph(paragraph, this);
            }
            storySources[story] = node;
            Stories.Add(story);
            return story;
        }

        /// <summary>A new story with the text of the given one, for an item overridden from a master.</summary>
        internal Story CopyStory(Story story)
        {
            return AddStory(storySources[story], ++lastId);
        }

        private void AddPages(Spread spread, XmlElement node, Items spreads)
        {
            spreads.Add(spread);
            foreach (XmlElement pageNode in node.SelectNodes("page"))
            {
                double[] margins = Numbers(Attribute(pageNode, "margins", "36 36 36 36"));
                var page = new Page
                {
                    Id = NewId(pageNode),
                    Name = Attribute(pageNode, "name", (Pages.Count + 1).ToString()),
                    Parent = spread,
                    Index = spread.Pages.Count,
                    AppliedMaster = MasterSpreads.Cast<Spread>().FirstOrDefault(master => master.Name == pageNode.GetAttribute("master")),
                    MarginPreferences = new MarginPreference
                    {
                        Top = margins[0], Left = margins[1], Bottom = margins[2], Right = margins[3],
                        ColumnsPositions = Numbers(Attribute(pageNode, "columns", "0 0")).Cast<object>().ToArray()
                    }
                };
                spread.Pages.Add(page);
                if (spread.IDMLComponentName == "Spread")
                {
                    page.DocumentOffset = Pages.Count;
                    Pages.Add(page);
                }
                AddItems(page, pageNode, page.PageItems);
            }
        }

        private void AddItems(object parent, XmlElement node, Items items)
        {
            foreach (XmlElement itemNode in node.ChildNodes.OfType<XmlElement>())
            {
                PageItem item;
                if (itemNode.Name == "textFrame")
                {
                    item = new TextFrame { Story = (Story)Stories.ItemByID(int.Parse(itemNode.GetAttribute("story"))) };
                    ((TextFrame)item).Story.AddContainer(item, itemNode);
                }
                else if (itemNode.Name == "group")
                {
                    item = new Group();
                }
                else
                {
                    item = new PageItem();
                }
                item.Id = NewId(itemNode);
                item.Parent = parent;
                item.Document = this;
                item.GeometricBounds = Numbers(Attribute(itemNode, "bounds", "0 0 0 0")).Cast<object>().ToArray();
                items.Add(item);

                foreach (XmlElement child in itemNode.ChildNodes.OfType<XmlElement>())
                {
                    if (child.Name == "image")
                    {
                        item.AllGraphics.Add(NewImage(child, item));
                    }
                    else if (child.Name == "textPath")
                    {
                        var textPath = new TextPath { Parent = item, Story = (Story)Stories.ItemByID(int.Parse(child.GetAttribute("story"))) };
                        textPath.Story.AddContainer(textPath, child);
                        item.TextPaths.Add(textPath);
                    }
                }
                AddItems(item, itemNode, item.PageItems);
                if (!itemNode.HasAttribute("bounds") && item.PageItems.Count > 0)
                {
                    // A group's bounds are those of the items it holds.
                    var bounds = item.PageItems.Cast<PageItem>().Select(child => child.GeometricBounds.Select(Convert.ToDouble).ToArray()).ToList();
                    item.GeometricBounds = new object[] { bounds.Min(b => b[0]), bounds.Min(b => b[1]), bounds.Max(b => b[2]), bounds.Max(b => b[3]) };
                }
            }
        }

        internal Image NewImage(XmlElement node, PageItem parent)
        {
            return new Image { Id = NewId(node), Parent = parent, Document = this, ItemLink = new Link { Name = node.GetAttribute("link") } };
        }

        internal static string Attribute(XmlElement node, string name, string absent)
        {
            return node.HasAttribute(name) ? node.GetAttribute(name) : absent;
        }

        internal static double Number(XmlElement node, string name, double absent)
        {
            return node.HasAttribute(name) ? XmlConvert.ToDouble(node.GetAttribute(name)) : absent;
        }

        internal static T Parse<T>(XmlElement node, string name, T absent)
        {
            return node.HasAttribute(name) ? (T)Enum.Parse(typeof(T), node.GetAttribute(name)) : absent;
        }

        internal static double[] Numbers(string text)
        {
            return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(XmlConvert.ToDouble).ToArray();
        }

        #endregion
    }

    public class DocumentPreference : InDesign.DocumentPreference
    {
        public object PageHeight { get; set; }
        public object PageWidth { get; set; }
    }

    public class ViewPreference : InDesign.ViewPreference
    {
        public InDesign.idMeasurementUnits HorizontalMeasurementUnits { get; set; }
        public InDesign.idMeasurementUnits VerticalMeasurementUnits { get; set; }
        public InDesign.idRulerOrigin RulerOrigin { get; set; }
    }

    public class GuidePreference : InDesign.GuidePreference
    {
        public bool GuidesLocked { get; set; }
    }

    public class MarginPreference : InDesign.MarginPreference
    {
        public object Top { get; set; }
        public object Bottom { get; set; }
        public object Left { get; set; }
        public object Right { get; set; }
        public dynamic ColumnsPositions { get; set; }
    }
}
