/*
 * Builds InDesign XML markup for a document from an XML description of its articles and stories.
 * DrawStructure loads the input file and an optional tag list, creates any missing InDesign tags,
 * clears the story table, then passes the first document element to DrawXmlStructure under the
 * Root element. The helpers read character ranges from index and length attributes, find stories
 * that more than one article uses, and wrap story text in new XML elements. The two
 * AddCharacterRange methods need a CStory entry in arrayStory for the story's Id, so entries must
 * exist before those methods run.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml;
using InDesign;
using Indd2xml_PlugIn.Client;
using NLog;
using IXVEZO_Library.Client.Structure;

namespace Indd2xml_API.Client
{
    internal partial class DrawArticleStructure
    {
        private readonly InDesign.Application application;
        /// <summary>
        /// Maps an InDesign story Id to its CStory. Values are cast to CStory on each read, and a
        /// missing key gives null.
        /// </summary>
        private Hashtable arrayStory;
        private readonly InDesign.Document document;
        private readonly Logger log;
        /// <summary>
        /// Set only by AddCharacterRangeToXmlStructure, and only when it actually creates an
        /// element; otherwise it keeps the previous one.
        /// </summary>
        private XMLElement lastCreatedObject;

        #region Constructors

        /// <summary>
        /// Only stores the references and makes no InDesign calls. Preferences must not be null
        /// once DrawStructure runs, because that method reads UserPreferences.TagsFileName.
        /// </summary>
        public DrawArticleStructure(Preferences preferences, InDesign.Document document, InDesign.Application application,
            Logger log, IPlugIn plugIn = null)
        {
            this.log = log;
            Preferences = preferences;
            this.document = document;
            this.application = application;
            PlugIn = plugIn;
        }

        #endregion

        private Preferences Preferences { get; set; }
        private IPlugIn PlugIn { get; set; }

        /// <summary>
        /// Returns false, after logging, when the input file or the tag file fails to load or
        /// DrawXmlStructure reports failure; otherwise returns true.
        /// </summary>
        public bool DrawStructure(String inputFileName)
        {
            XmlDocument xmlDoc = null;
            XmlDocument xmlTag = null;

            //load the universe
            try
            {
                log.Info("Loading the xml file");
                xmlDoc = new XmlDocument();
                xmlDoc.Load(inputFileName);
            }
            catch (Exception exception)
            {
                log.ErrorException(
                    string.Format("Could not load the file: {0} - error: {1}", inputFileName, exception.Message),
                    exception);
                return false;
            }

            // The first element named document anywhere in the file, in document order, or null if
            // there is none.
            var mainNode = (XmlElement) xmlDoc.SelectSingleNode("//document");

            // The tag file is read only when a name is configured. If it fails to load, the method
            // stops before any article is drawn.
            if (!(String.IsNullOrEmpty(Preferences.UserPreferences.TagsFileName)))
            {
                //load the universe
                try
                {
                    log.Info("Loading the xml tag file");
                    xmlTag = new XmlDocument();
                    xmlTag.Load(Preferences.UserPreferences.TagsFileName);
                }
                catch (Exception exception)
                {
                    log.ErrorException(
                        string.Format("Could not load the file: {0} - error: {1}", Preferences.UserPreferences.TagsFileName,
                            exception.Message), exception);
                    return false;
                }

                //recreate tag
                foreach (XmlNode node in xmlTag.SelectNodes("//tag/@name"))
                {
                    // Every name in the list is added; a name already present in the document is
                    // reused.
                    AddXmlTag(node.InnerText, null);
                }
                xmlTag = null;
            }

            // A new table on each call, so story entries from an earlier call are not reused.
            arrayStory = new Hashtable();
            //main node
            XMLElement rootElement = document.XMLElements["Root"];

            //Only draw article => only one article at top
            if (!DrawXmlStructure(mainNode, "Article", rootElement))
            {
                log.Error("Could not draw the xml structure");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirrors an XML subtree into InDesign markup. For example, &lt;meta lang="fr"&gt; becomes
        /// a meta element holding a lang element whose content is fr, with meta's child nodes
        /// following as nested elements.
        /// </summary>
        private void DrawMetDataStructure(XmlNode node, XMLElement root)
        {
            //Create xml tag
            XMLTag xmlTag = AddXmlTag(node.Name, null);

            //Create XML element
            XMLElement targetElt = root.XMLElements.Add(xmlTag);

            // Attributes are added before the recursion, so they come ahead of the nested child
            // elements.
            foreach (XmlAttribute attr in node.Attributes)
            {
                targetElt.XMLElements.Add(attr.Name, attr.Value);
            }

            //loop child node
            foreach (XmlElement newNode in node.ChildNodes)
            {
                DrawMetDataStructure(newNode, targetElt);
            }
        }

        /// <summary>
        /// Looks only at direct children that are text items, skipping article and visuel children.
        /// Returns true at the first storyId that at least two articles reference, leaving that id
        /// in storyId.
        /// </summary>
        private bool ProcessMultiArticleStory(XmlElement xmlDocument, XmlElement xmlArticle, ref int storyId)
        {
            foreach (XmlElement xmlNode in xmlArticle.ChildNodes)
            {
                switch (xmlNode.Name)
                {
                    case "article":
                    case "visuel":
                        break;

                    default:
                        // storyId is written on every text child, so on a false result it holds
                        // the last id checked, or its value on entry if there were no text
                        // children.
                        storyId = Convert.ToInt32(xmlNode.Attributes["storyId"].Value);
                        if (MultiArticleUsingStory(xmlDocument, storyId))
                        {
                            return true;
                        }
                        break;
                }
            }
            //Pas de story commune entre article principal est multiarticle
            return false;
        }

        /// <summary>
        /// True when some direct text child of the article, other than article or visuel children,
        /// carries this storyId. Nested articles are not searched.
        /// </summary>
        private bool FindMultiArticleStory(XmlElement xmlArticle, int storyId)
        {
            foreach (XmlElement xmlNode in xmlArticle.ChildNodes)
            {
                switch (xmlNode.Name)
                {
                    case "article":
                    case "visuel":
                        break;

                    default:
                        if (storyId == Convert.ToInt32(xmlNode.Attributes["storyId"].Value))
                        {
                            return true;
                        }
                        break;
                }
            }
            //Pas de story commune entre article principal est multiarticle
            return false;
        }

        /// <summary>
        /// True when at least two article elements contain a descendant whose storyId attribute
        /// equals the given id.
        /// </summary>
        private bool MultiArticleUsingStory(XmlElement xmlDocument, int storyId)
        {
            int count = 0;
            //call from root
            XmlElement xmlDoc;

            // Starts from the element itself when it is the document element, otherwise from its
            // parent.
            if (xmlDocument.Name.Equals("document"))
            {
                xmlDoc = xmlDocument;
            }
            else
            {
                xmlDoc = (XmlElement) xmlDocument.ParentNode;
            }
            //Find All Multi Article

            foreach (XmlElement xmlNode in xmlDoc.SelectNodes("//article"))
            {
                // Each article counts at most once, however many of its descendants match. Because
                // the XPath begins with //, every article in the owner document is checked, nested
                // ones included. An outer article therefore also matches stories held by its inner
                // articles.
                if (xmlNode.SelectNodes(".//*[@storyId='" + storyId + "']").Count > 0)
                {
                    count++;
                    // Stops at the second matching article. Example: if articles A and B both hold
                    // an item with storyId 5, the count reaches 2 and the result is true.
                    if (count > 1)
                    {
                        return true;
                    }
                }
            }
            //Pas de story utilisé par plusieurs article
            return false;
        }

        /// <summary>
        ///     Creation des tags InDesign
        /// </summary>
        private XMLTag AddXmlTag(string prefix, dynamic color)
        {
            // Returns the document's tag with this exact name, creating it if it does not exist.
            // An existing tag is returned unchanged.
            XMLTags tags;
            XMLTag xmlTag = null;

            tags = document.XMLTags;
            xmlTag = GetXmlTag(tags, prefix);

            if (xmlTag == null)
            {
                xmlTag = tags.Add(prefix);

                // A colour is applied only to a newly created tag, never to one that already
                // exists.
                if (color != null)
                {
                    // color is dynamic. A value whose runtime type is named idUIColors is assigned
                    // directly. Any other value must expose a TagColor property, whose value is
                    // copied.
                    if (color.GetType().Name.Equals("idUIColors"))
                    {
                        xmlTag.TagColor = color;
                    }
                    else
                    {
                        xmlTag.TagColor = color.TagColor;
                    }
                }
            }
            return xmlTag;
        }

        /// <summary>
        /// Linear, case-sensitive search by name; returns null when no tag matches.
        /// </summary>
        private XMLTag GetXmlTag(XMLTags tags, string prefix)
        {
            int tagCount = tags.Count;
            // Collection indexes run from 1 to Count, matching InDesign's 1-based indexing.
            for (int i = 1; i <= tagCount; i++)
            {
                if (tags[i].Name.Equals(prefix))
                {
                    return tags[i];
                }
            }
            return null;
        }

        /// <summary>
        ///     Search range of character refered by story
        /// </summary>
        private void ComputeArticleCharacterRange(XmlElement xmlArticle, int storyId, ref int startPos, ref int endPos)
        {
            // Merges the positions of every direct child of the article that belongs to storyId
            // into one span, taking the smallest start and the largest end. If nothing matches,
            // startPos and endPos keep their incoming values.
            int tStoryId;
            int tStartPos = 0;
            int tEndPos = 0;
            // Stays false until a range is accepted, so the first accepted range sets both bounds
            // instead of being compared with the incoming values.
            bool first = false;

            foreach (XmlElement xmlTag in xmlArticle.ChildNodes)
            {
                //Only element
                if ((!xmlTag.Name.Equals("visuel")) && (!xmlTag.Name.Equals("article")))
                {
                    //StoryId
                    tStoryId = Convert.ToInt32(xmlTag.Attributes["storyId"].Value);
                    // Children belonging to other stories are ignored. Every child other than
                    // article and visuel must carry a storyId attribute.
                    if (tStoryId.Equals(storyId))
                    {
                        if (xmlTag.Name.Equals("table"))
                        {
                            // A table occupies a single anchor character, so its range is indexTr
                            // alone; like a paragraph range, the first one seeds both bounds.
                            tStartPos = Convert.ToInt32(xmlTag.Attributes["indexTr"].Value);
                            tEndPos = tStartPos;
                            //Only one character
                            if (!first || tStartPos < startPos)
                            {
                                startPos = tStartPos;
                            }
                            if (!first || tEndPos > endPos)
                            {
                                endPos = tEndPos;
                            }
                            first = true;
                        }
                        else
                        {
                            //direct paragraph
                            foreach (XmlElement xmlTag2 in xmlTag.ChildNodes)
                            {
                                foreach (XmlElement xmlRange in xmlTag2.ChildNodes)
                                {
                                    tStartPos = Convert.ToInt32(xmlRange.Attributes["index"].Value);
                                    // End is inclusive. Example: index 10 with length 5 gives
                                    // positions 10 to 14.
                                    tEndPos = tStartPos + Convert.ToInt32(xmlRange.Attributes["length"].Value) - 1;
                                    // A range with length 0 holds only a carriage return; its end
                                    // falls before its start, so it only seeds bounds that no
                                    // other range has set (and never at index 1, where its end is 0).
                                    if (tEndPos >= tStartPos || (!first && tEndPos > 0))
                                    {
                                        // The first accepted range replaces both incoming bounds;
                                        // later ranges can only widen them.
                                        if (!first)
                                        {
                                            startPos = tStartPos;
                                            endPos = tEndPos;
                                            first = true;
                                        }
                                        if (tStartPos < startPos)
                                        {
                                            startPos = tStartPos;
                                        }
                                        if (tEndPos > endPos)
                                        {
                                            endPos = tEndPos;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the span of one item. A visuel or table covers a single position; any other item's
        /// span merges the index/length ranges of its grandchildren. If no range is accepted, the
        /// incoming values are kept.
        /// </summary>
        private void ComputeCharacterRange(XmlElement xmlTag, ref int startPos, ref int endPos)
        {
            int tStartPos = 0;
            int tEndPos = 0;
            bool first = false;

            // Reads the index attribute here, whereas ComputeArticleCharacterRange reads indexTr
            // for tables.
            if (xmlTag.Name.Equals("visuel") || xmlTag.Name.Equals("table"))
            {
                // Visuals and tables are anchored on one character, so the range is that character.
                startPos = Convert.ToInt32(xmlTag.Attributes["index"].Value);
                endPos = startPos;
            }
            else
            {
                foreach (XmlElement xmlTag2 in xmlTag.ChildNodes)
                {
                    foreach (XmlElement xmlRange in xmlTag2.ChildNodes)
                    {
                        tStartPos = Convert.ToInt32(xmlRange.Attributes["index"].Value);
                        // Example: index 3 with length 1 gives start 3 and end 3, a single
                        // character.
                        tEndPos = tStartPos + Convert.ToInt32(xmlRange.Attributes["length"].Value) - 1;
                        //If it's contains only carriage return, length = 0: it only seeds bounds
                        //that no other range has set
                        //ex: <concordance length="0" index="0" style="texte fin" $ID="14">
                        if (tEndPos >= tStartPos || (!first && tEndPos > 0))
                        {
                            if (!first)
                            {
                                startPos = tStartPos;
                                endPos = tEndPos;
                                first = true;
                            }
                            if (tStartPos < startPos)
                            {
                                startPos = tStartPos;
                            }
                            if (tEndPos > endPos)
                            {
                                endPos = tEndPos;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the text from startPos to endPos in a new element under xmlElementStory and
        /// returns it. Unlike AddCharacterRangeToXmlStructure, it neither updates lastCreatedObject
        /// nor skips a range made of the first character alone.
        /// </summary>
        private XMLElement AddCharacterRangeToXmlStructureBegin(Story story, XMLElement xmlElementStory,
            XMLTag xmlTagArticle, int startPos, int endPos)
        {
            ((CStory) (arrayStory[story.Id])).UpdateStoryTagPosition();
            // Each position is shifted by the offset CStory.GetIndex returns for it, after
            // UpdateStoryTagPosition has refreshed that entry.
            int diff1 = ((CStory) (arrayStory[story.Id])).GetIndex(startPos);
            int diff2 = ((CStory) (arrayStory[story.Id])).GetIndex(endPos);

            Characters chars = story.Characters;
            InDesign.Character texStart = chars[startPos + diff1];
            InDesign.Character texEnd;
            // An end past the story's length is clamped. Example: with 100 characters and an
            // adjusted end of 103, the last character is used.
            if ((endPos + diff2) > chars.Count)
            {
                texEnd = chars.LastItem();
            }
            else
            {
                texEnd = chars[endPos + diff2];
            }
            // ItemByRange returns a collection, and its first Text item is what gets marked up.
            Text element = story.Texts.ItemByRange(texStart, texEnd)[1];
            var xmlElement = xmlElementStory.XMLElements.Add(xmlTagArticle, element);
            return xmlElement;
        }

        /// <summary>
        /// Tags either the whole paragraph numbered indexPara or, when indexPara is 0 or less, the
        /// adjusted character span from startPos to endPos.
        /// </summary>
        private void AddCharacterRangeToXmlStructure(Story story, XMLElement xmlElementArticle, XMLTag xmlTag,
            int startPos, int endPos, int indexPara)
        {
            Characters chars = story.Characters;
            // The paragraph path uses indexPara directly, with no CStory offset.
            if (indexPara > 0)
            {
                lastCreatedObject =
                    xmlElementArticle.XMLElements.Add(xmlTag, story.Paragraphs[indexPara]);
            }
            else
            {
                ((CStory) (arrayStory[story.Id])).UpdateStoryTagPosition();
                // Example: startPos 1, endPos 1 and diff1 0 create nothing, and lastCreatedObject
                // keeps its earlier element.
                int diff1 = ((CStory) (arrayStory[story.Id])).GetIndex(startPos);
                int diff2 = ((CStory) (arrayStory[story.Id])).GetIndex(endPos);

                //Not only with first character else recursive structure
                if (!((startPos == 1) && (endPos == 1) && (diff1 == 0)))
                {
                    InDesign.Character texStart = chars[startPos + diff1];

                    InDesign.Character texEnd;

                    if ((endPos + diff2) > chars.Count)
                    {
                        texEnd = chars.LastItem();
                    }
                    else
                    {
                        texEnd = chars[endPos + diff2];
                    }

                    // The same clamped start and end as in AddCharacterRangeToXmlStructureBegin,
                    // with the first Text item of the range being marked up.
                    object element = story.Texts.ItemByRange(texStart, texEnd)[1];
                    lastCreatedObject = xmlElementArticle.XMLElements.Add(xmlTag, element);
                }
            }
        }
    }
}
