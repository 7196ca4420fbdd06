using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Indd2xml_API.Client;
using Xunit;
using static Indd2xml_API.Tests.Helpers;

namespace Indd2xml_API.Tests
{
    public class AnalyseAndDrawTests
    {
        private static string Children(XmlNode node)
        {
            return string.Join(" ", node.ChildNodes.Cast<XmlElement>().Select(child => child.Name + ":" + child.GetAttribute("storyId")));
        }

        [Fact]
        public void AnalyseBasicXml_SortsTheParagraphsIntoArticlesByTheRules()
        {
            XmlDocument xml;
            using (Indd indd = Open())
            {
                xml = Load(Analyse(indd, NewFolder()));
            }

            Assert.Equal("Test.indd", xml.SelectSingleNode("/document/information/@name").Value);
            var articles = xml.SelectNodes("/document/article");
            Assert.Equal(2, articles.Count);
            Assert.Equal("Title:100 Text:100 table:100 visuel:100 Text:100 visuel: Note:200 Caption:102", Children(articles[0]));
            Assert.Equal("Title:200 Text:200 article: Back:201", Children(articles[1]));
            Assert.Equal("SubText:201", Children(articles[1].SelectSingleNode("article")));
            Assert.Equal(2, articles[0].SelectNodes("Text[1]/paragraph").Count);
            Assert.Null(((XmlElement)articles[0].SelectSingleNode("Text[1]")).GetAttributeNode("indexPara"));
            Assert.Equal("4", articles[0].SelectSingleNode("Text[2]/@indexPara").Value);
            Assert.Equal("OnCaption", articles[0].SelectSingleNode("Caption/@function").Value);
            Assert.Null(xml.SelectSingleNode("//paragraph[@paraStyle='Folio']"));
        }

        [Fact]
        public void AnalyseBasicXml_RulesOrInputThatDoNotLoadGiveFalse()
        {
            string folder = NewFolder();
            string notXml = Write(folder, "notXml.xml", "not xml");
            using (Indd indd = Open())
            {
                string basic = Path.Combine(folder, "basic.xml");
                Assert.True(indd.CreateBasicXml(basic));

                Assert.False(indd.AnalyseBasicXml(basic, notXml, Path.Combine(folder, "a.xml")));
                Assert.False(indd.AnalyseBasicXml(basic, Path.Combine(folder, "missing.xml"), Path.Combine(folder, "b.xml")));
                Assert.False(indd.AnalyseBasicXml(notXml, Data("rules.xml"), Path.Combine(folder, "c.xml")));
            }
        }

        private static List<dynamic> All(dynamic collection)
        {
            var items = new List<dynamic>();
            foreach (dynamic item in collection)
            {
                items.Add(item);
            }
            return items;
        }

        private static List<dynamic> Elements(dynamic element)
        {
            return All(element.XMLElements);
        }

        private static string Tags(dynamic element)
        {
            List<dynamic> children = Elements(element);
            return string.Join(" ", children.Select(child => (string)child.MarkupTag.Name));
        }

        [Fact]
        public void DrawStructure_TagsEachArticleOverItsTextInTheDocumentsStructure()
        {
            string folder = NewFolder();
            var preferences = new Preferences();
            preferences.UserPreferences.TagsFileName = Write(folder, "tags.xml", "<tags><tag name='Headline'/><tag name='Article'/></tags>");
            using (Indd indd = Open(preferences))
            {
                string articles = Analyse(indd, folder);
                Assert.True(indd.DrawStructure(articles));

                dynamic document = indd.CurrentDocument;
                Assert.NotNull(document.XMLTags["Headline"]);
                dynamic root = document.XMLElements["Root"];
                Assert.Equal("information Story", Tags(root));
                dynamic information = Elements(root)[0];
                Assert.Equal("name pages", Tags(information));
                Assert.Equal("Test.indd", (string)Elements(information)[0].Contents);

                dynamic story = Elements(root)[1];
                Assert.Equal("Article Article", Tags(story));
                dynamic first = Elements(story)[0], second = Elements(story)[1];
                Assert.Equal("Table note", (string)first.Contents);
                Assert.Equal("Second title\rSecond body", (string)second.Contents);
                Assert.Equal("Title Text table visuel Text visuel Note Caption", Tags(first));
                Assert.Equal("Title Text Article Back", Tags(second));
                Assert.Equal("SubText", Tags(Elements(second)[2]));

                List<dynamic> children = Elements(first);
                var texts = children.Select(element => ((string)element.Contents).TrimEnd('\r')).ToList();
                Assert.Equal(new[] { "Harbour reopens", "Two words then\u2014more  \rFerry: \uFFFC\uFFFC", "\uFFFC", "\uFFFC", "Overset text" }, texts.Take(5));
                dynamic title = Elements(first)[0];
                List<dynamic> attributes = All(title.XMLAttributes);
                Assert.Equal("storyId=100 indexPara=1", string.Join(" ", attributes.Select(a => (string)a.Name + "=" + (string)a.Value)));

                // A second run finds the listed tags already in the document.
                Assert.True(indd.DrawStructure(articles));
            }
        }

        [Fact]
        public void DrawStructure_SharedStoryArticleRangeStartsAtATableListedBeforeItsParagraphs()
        {
            string articles = Write(NewFolder(), "articles.xml", "<document><article><table storyId='100' index='46' indexTr='46'/>"
                + "<Text storyId='100'><paragraph><characters index='49' length='12'/></paragraph></Text></article>"
                + "<article><Title storyId='100' indexPara='1'><paragraph><characters index='1' length='15'/></paragraph></Title></article></document>");
            using (Indd indd = Open())
            {
                Assert.True(indd.DrawStructure(articles));

                dynamic story = Elements(((dynamic)indd.CurrentDocument).XMLElements["Root"])[0];
                Assert.Equal("\uFFFC\uFFFC\rOverset text", (string)Elements(story)[0].Contents);
            }
        }

        [Fact]
        public void DrawStructure_ArticlesFileThatDoesNotLoadReturnsFalse()
        {
            using (Indd indd = Open())
            {
                Assert.False(indd.DrawStructure(Write(NewFolder(), "articles.xml", "not xml")));
            }
        }
    }
}
