using System;
using System.Collections;
using System.Xml;
using InDesign;
using IXVEZO_Library.Client.Structure;

namespace Indd2xml_API.Client
{
    internal partial class DrawArticleStructure
    {
        private XmlElement documentNode;
        private Hashtable storyElements;

        /// <summary>
        /// Draws each article of the node as a tagName element under parent, and the document's
        /// information through DrawMetDataStructure. Returns false, with the error logged, when
        /// drawing fails.
        /// </summary>
        private bool DrawXmlStructure(XmlElement node, string tagName, XMLElement parent)
        {
            try
            {
                documentNode = node;
                storyElements = new Hashtable();
                foreach (XmlElement child in node.ChildNodes)
                {
                    if (child.Name.Equals("article"))
                    {
                        DrawArticle(child, tagName, parent);
                    }
                    else
                    {
                        DrawMetDataStructure(child, parent);
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                log.ErrorException(string.Format("Could not draw the structure - error: {0}", exception.Message), exception);
                return false;
            }
        }

        /// <summary>
        /// A main article whose story another article shares is drawn over its range inside the
        /// story's element, which is tagged once; any other article is an element of parent. Each
        /// child is tagged over its text, sub-articles inside the article.
        /// </summary>
        private void DrawArticle(XmlElement article, string tagName, XMLElement parent)
        {
            XMLTag articleTag = AddXmlTag(tagName, null);
            XMLElement articleElement;
            int storyId = 0;

            if (article.ParentNode == documentNode && ProcessMultiArticleStory(documentNode, article, ref storyId))
            {
                Story story = GetStory(storyId);
                var storyElement = (XMLElement)storyElements[storyId];
                if (storyElement == null)
                {
                    storyElement = parent.XMLElements.Add(AddXmlTag("Story", null), story);
                    storyElements.Add(storyId, storyElement);
                }

                int startPos = 0, endPos = 0;
                ComputeArticleCharacterRange(article, storyId, ref startPos, ref endPos);
                articleElement = AddCharacterRangeToXmlStructureBegin(story, storyElement, articleTag, startPos, endPos);
            }
            else
            {
                articleElement = parent.XMLElements.Add(articleTag);
            }
            CopyAttributes(article, articleElement);

            foreach (XmlElement child in article.ChildNodes)
            {
                if (child.Name.Equals("article"))
                {
                    DrawArticle(child, tagName, articleElement);
                    continue;
                }

                XMLTag xmlTag = AddXmlTag(child.Name, null);
                if (child.HasAttribute("storyId"))
                {
                    int startPos = 0, endPos = 0;
                    ComputeCharacterRange(child, ref startPos, ref endPos);
                    int indexPara = child.HasAttribute("indexPara") ? Convert.ToInt32(child.GetAttribute("indexPara")) : 0;
                    AddCharacterRangeToXmlStructure(GetStory(Convert.ToInt32(child.GetAttribute("storyId"))), articleElement, xmlTag, startPos, endPos, indexPara);
                }
                else
                {
                    lastCreatedObject = articleElement.XMLElements.Add(xmlTag);
                }
                CopyAttributes(child, lastCreatedObject);
            }
        }

        /// <summary>
        /// The document's story with that id, remembered in a CStory when first met.
        /// </summary>
        private Story GetStory(int storyId)
        {
            Story story = ((dynamic)document).Stories.ItemByID(storyId);
            if (!arrayStory.ContainsKey(story.Id))
            {
                arrayStory.Add(story.Id, new CStory(story));
            }
            return story;
        }

        private static void CopyAttributes(XmlElement node, XMLElement element)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                element.XMLAttributes.Add(attribute.Name, attribute.Value);
            }
        }
    }
}
