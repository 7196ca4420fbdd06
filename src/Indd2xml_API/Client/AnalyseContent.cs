using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Indd2xml_PlugIn.Client;
using NLog;

namespace Indd2xml_API.Client
{
    /// <summary>
    /// Sorts the paragraphs of the basic XML into articles with the style rules file and writes the
    /// articles XML that DrawArticleStructure draws.
    /// </summary>
    public class AnalyseContent
    {
        #region Private attributes

        private readonly Logger log;
        private readonly InDesign.Document document;
        private readonly InDesign.Application application;

        private XmlDocument output;
        private XmlElement mainArticle;
        private XmlElement currentArticle;
        private XmlElement lastImageArticle;
        private XmlElement lastTableArticle;
        private XmlElement lastGroup;

        #endregion

        #region Constructor

        public AnalyseContent(Preferences preferences, InDesign.Document document, InDesign.Application application, Logger log, IPlugIn plugIn = null, string documentName = null)
        {
            this.log = log;
            Preferences = preferences;
            this.document = document;
            this.application = application;
            PlugIn = plugIn;
            DocumentName = documentName;
        }

        #endregion

        private Preferences Preferences { get; set; }
        private IPlugIn PlugIn { get; set; }
        private string DocumentName { get; set; }

        #region Public methods

        /// <summary>
        /// Reads the stories and images of the basic XML in reading order and writes the articles
        /// XML: the document's information, then the articles that the rules open. Returns false,
        /// with the error logged, when a file cannot be read or written.
        /// </summary>
        public bool AnalyseXml(string inputFileName, string sortFileName, string outputFileName)
        {
            var styles = new CStyles(log);
            try
            {
                var input = new XmlDocument();
                input.Load(inputFileName);
                if (!styles.OpenStyleDefs(sortFileName))
                {
                    return false;
                }

                output = new XmlDocument();
                XmlElement root = output.CreateElement("document");
                output.AppendChild(root);
                XmlElement information = output.CreateElement("information");
                information.SetAttribute("name", input.DocumentElement.GetAttribute("name"));
                information.SetAttribute("pages", input.DocumentElement.GetAttribute("pages"));
                root.AppendChild(information);
                mainArticle = currentArticle = lastImageArticle = lastTableArticle = lastGroup = null;

                foreach (XmlElement item in GetReadingOrder(input))
                {
                    if (item.Name.Equals("visuel"))
                    {
                        lastImageArticle = GetOpenArticle();
                        lastImageArticle.AppendChild(output.ImportNode(item, false));
                    }
                    else
                    {
                        foreach (XmlElement paragraph in item.SelectNodes("paragraph"))
                        {
                            AddParagraph(styles, item.GetAttribute("id"), paragraph);
                        }
                    }
                }

                output.Save(outputFileName);
                return true;
            }
            catch (Exception exception)
            {
                log.ErrorException(string.Format("Could not analyse the file: {0} - error: {1}", inputFileName, exception.Message), exception);
                return false;
            }
            finally
            {
                styles.CloseStyleDefs();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The stories and the images placed in frames, each at its first frame, sorted by page,
        /// column and top.
        /// </summary>
        private IEnumerable<XmlElement> GetReadingOrder(XmlDocument input)
        {
            var stories = input.SelectNodes("//story").Cast<XmlElement>().ToDictionary(story => story.GetAttribute("id"));
            var places = new List<KeyValuePair<XmlElement, double[]>>();

            foreach (XmlElement frame in input.SelectNodes("//frame"))
            {
                double[] place = { XmlConvert.ToDouble(frame.GetAttribute("page")), XmlConvert.ToDouble(frame.GetAttribute("column")), XmlConvert.ToDouble(frame.GetAttribute("top")) };
                var items = frame.SelectNodes("story|visuel").Cast<XmlElement>().ToList();
                XmlElement story;
                if (stories.TryGetValue(frame.GetAttribute("storyId"), out story))
                {
                    items.Add(story);
                }

                places.AddRange(items.Select(item => new KeyValuePair<XmlElement, double[]>(item, place)));
            }

            // Sorted by place, each item's first entry is its first frame.
            return places.OrderBy(item => item.Value[0]).ThenBy(item => item.Value[1]).ThenBy(item => item.Value[2]).Select(item => item.Key).Distinct();
        }

        /// <summary>
        /// The open (sub-)article, a new article when none is open yet.
        /// </summary>
        private XmlElement GetOpenArticle()
        {
            if (currentArticle == null)
            {
                mainArticle = currentArticle = output.CreateElement("article");
                output.DocumentElement.AppendChild(mainArticle);
            }
            return currentArticle;
        }

        /// <summary>
        /// Puts the paragraph into the article that the first matching rule names, in the element
        /// named by the rule's tag, and its tables and anchored images after it.
        /// </summary>
        private void AddParagraph(CStyles styles, string storyId, XmlElement paragraph)
        {
            var first = (XmlElement)paragraph.SelectSingleNode("characters") ?? output.CreateElement("characters");
            CStyles.CStyle rule = styles.GetStyleDefs(paragraph.GetAttribute("paraStyle"), first.GetAttribute("charStyle"), first.GetAttribute("fontStyle"), first.GetAttribute("fontSize"), first.GetAttribute("fontName"));
            if (rule == null)
            {
                rule = new CStyles.CStyle();
            }
            if (rule.Ignore)
            {
                return;
            }

            XmlElement article;
            if (rule.NewArticle || currentArticle == null)
            {
                currentArticle = null;
                article = GetOpenArticle();
            }
            else if (rule.SubArticle)
            {
                article = output.CreateElement("article");
                currentArticle.AppendChild(article);
                currentArticle = article;
            }
            else if (rule.AttachToArticle)
            {
                article = currentArticle = mainArticle;
            }
            else if (rule.AttachToImage || rule.AttachToTable)
            {
                article = (rule.AttachToImage ? lastImageArticle : lastTableArticle) ?? currentArticle;
            }
            else
            {
                article = currentArticle;
            }

            string tag = string.IsNullOrEmpty(rule.Tag) ? "Text" : rule.Tag;
            if (lastGroup == null || article.LastChild != lastGroup || !lastGroup.Name.Equals(tag) || !lastGroup.GetAttribute("storyId").Equals(storyId))
            {
                lastGroup = output.CreateElement(tag);
                lastGroup.SetAttribute("storyId", storyId);
                lastGroup.SetAttribute("indexPara", paragraph.GetAttribute("indexPara"));
                if (!string.IsNullOrEmpty(rule.ScriptFunction))
                {
                    lastGroup.SetAttribute("function", rule.ScriptFunction);
                }
                article.AppendChild(lastGroup);
            }
            else
            {
                // indexPara stands only on a group of one whole paragraph.
                lastGroup.RemoveAttribute("indexPara");
            }
            lastGroup.AppendChild(output.ImportNode(paragraph, true));

            foreach (XmlElement anchored in paragraph.SelectNodes("characters/table|characters/visuel"))
            {
                // An anchored object is drawn over its own character, never as a whole paragraph.
                var element = (XmlElement)output.ImportNode(anchored, false);
                element.RemoveAttribute("indexPara");
                article.AppendChild(element);
                if (anchored.Name.Equals("table"))
                {
                    lastTableArticle = article;
                }
                else
                {
                    lastImageArticle = article;
                }
            }
        }

        #endregion
    }
}
