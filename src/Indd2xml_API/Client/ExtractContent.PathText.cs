#region Using

using System.Xml;

using InDesign;
using NLog;

using Indd2xml_API.Client.Elements;

#endregion Using

namespace Indd2xml_API.Client
{
    /// <summary>
    /// Methdos for extracting content from an InDesign Document
    /// </summary>
    public partial class ExtractContent
    {
        #region Methods

        /// <summary>
        /// Writes the story of every text path on the page item to the XML writer, in path order;
        /// an item with no text paths writes nothing.
        /// </summary>
        private void AddPathText(XmlWriter xmlWriter, dynamic pageItem)
        {
            // Unlocks the parent item before the text paths are read.
            IXVEZO_Library.Client.InddManager.UnlockParentItem(pageItem);

            var textPaths = pageItem.TextPaths;
            // The count is read once, before the loop starts.
            int pathCount = textPaths.Count;

            //Note that we are doing a 1-based index here. This is easier for InDesign, and it doesn't matter for us.
            for (int textPathIndex = 1; textPathIndex <= pathCount; textPathIndex++)
            {
                TextPath textPath = textPaths[textPathIndex];

                AddStoryFromTextFrame(xmlWriter, textPath);
            }
        }

        #endregion Methods
    }
}
