/*
 * Writes an InDesign document's page frames into XML through dynamic COM calls, and overrides
 * items that pages inherit from their master spreads. The constructor stores the preferences,
 * document, application and logger that the other methods read. EnumAllItems wraps one "frames"
 * element around an EnumItems call per page. OverRideFromMaster starts a recursive walk over
 * master items.
 */
using Indd2xml_PlugIn.Client;
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Indd2xml_API.Client
{
    public partial class ExtractContent
    {
        Preferences Preferences { get; set; }
        IPlugIn PlugIn { get; set; }
        string DocumentName { get; set; }

        NLog.Logger log;
        ArrayList storyTreated;
        int pageStart;
        double pageWidth;

        InDesign.Document document;
        InDesign.Application application;

        public ExtractContent(Preferences preferences, InDesign.Document document, InDesign.Application application, NLog.Logger log, IPlugIn plugIn = null, string documentName = null)
        {
            this.log = log;
            this.Preferences = preferences;
            this.document = document;
            this.application = application;
            this.PlugIn = plugIn;

            DocumentName = documentName;
        }

        /// <summary>
        /// The same page serves as override source, override target and the first parent to walk.
        /// </summary>
        bool OverRideFromMaster(InDesign.Page page, int index, XmlWriter xmlWriter)
        {
            return OverRideItems(page, page, page, index, xmlWriter);
        }

        bool OverRideItems(InDesign.Page pageFrom, InDesign.Page pageTo, dynamic parent, int indexInSpread, XmlWriter xmlWriter)
        {
            try
            {
                dynamic pageItems = null;
                // Nested items may lack MasterPageItems; the exception is swallowed and a null
                // result counts as success.
                try { pageItems = parent.MasterPageItems; } catch { }
                if (pageItems == null) return true;

                int nbItems = pageItems.Count;
                bool allHandled = true;

                for (int i = 1; i <= nbItems; i++)
                {
                    var item = pageItems[i];
                    if (GetMasterNameOfItem(item).Equals(pageFrom.AppliedMaster.Name))
                    {
                        // A failed override is ignored, but the item's own master items are still
                        // walked.
                        try { item.Override(pageTo); }
                        catch { }
                        // The return value is true only when every item walked is.
                        allHandled &= OverRideItems(pageFrom, pageTo, item, indexInSpread, xmlWriter);
                    }
                    else
                    {
                        // The item comes from another master, so the walk moves to that master's
                        // page at the same spread position; COM collections are 1-based, hence the
                        // +1.
                        InDesign.Page page = pageFrom.AppliedMaster.Pages[indexInSpread + 1];
                        allHandled &= OverRideItems(page, pageTo, page, indexInSpread, xmlWriter);
                    }
                }

                return allHandled;
            }
            catch { }

            // Any exception makes the walk report failure.
            return false;
        }

        private string GetMasterNameOfItem(dynamic item)
        {
            dynamic parent = item.Parent;
            while (!(parent.IDMLComponentName.Contains("MasterSpread")))
            {
                parent = parent.Parent;
            }
            return parent.Name;
        }

        int GetColumnIndex(InDesign.Page page, double left)
        {
            InDesign.MarginPreference marginPreferences = page.MarginPreferences;
            double marginLeft = (double)marginPreferences.Left;
            object[] columns = marginPreferences.ColumnsPositions;

            int index = 0;
            for (int i = 0; i < columns.Length; i++)
            {
                // ColumnsPositions holds left and right edges in pairs; ++i reads the right edge
                // and the loop's i++ then skips to the next left edge. With [0,100,110,210],
                // margin 36 and left 50, i becomes 1 and 50 < 136, so 1 is returned. This is an
                // array position, not a column number. With left 200, i reaches 3 and 3 >= 2
                // forces the last pair.
                double columnRight = (double)columns[++i];
                if (left < columnRight + marginLeft || i >= columns.Length - 2)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        void EnumAllItems(XmlWriter xmlWriter)
        {
            // Collect all pages in the document
            InDesign.Pages pages = document.Pages;

            // Get number of pages
            int nbPages = pages.Count;

            // Process all page items
            xmlWriter.WriteStartElement("frames");
            // InDesign page collections are indexed from 1 to Count inclusive.
            for (int i = 1; i <= nbPages; i++)
            {
                InDesign.Page page = pages[i];
                EnumItems(xmlWriter, page);
            }

            xmlWriter.WriteEndElement(); // frames
        }


    }
}
