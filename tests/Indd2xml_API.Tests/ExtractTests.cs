using System.IO;
using System.Linq;
using System.Xml;
using Indd2xml_API.Client;
using Xunit;
using static Indd2xml_API.Tests.Helpers;

namespace Indd2xml_API.Tests
{
    public class ExtractTests
    {
        private static XmlDocument Extract(Preferences preferences, string document = null)
        {
            string basic = Path.Combine(NewFolder(), "basic.xml");
            using (Indd indd = Open(preferences, document))
            {
                Assert.True(indd.CreateBasicXml(basic));
            }
            return Load(basic);
        }

        private static string Text(XmlNode node)
        {
            return string.Join("|", node.SelectNodes(".//contents|.//idEmDash|.//idWhiteSpace").Cast<XmlNode>().Select(n => n.Name == "contents" ? n.InnerText : n.Name));
        }

        [Fact]
        public void CreateBasicXml_WritesEachStoryOnceWithItsParagraphsRangesTablesAndImages()
        {
            var preferences = new Preferences();
            preferences.UserPreferences.CheckSpecialChar = true;

            XmlDocument xml = Extract(preferences);

            Assert.Equal("2", xml.DocumentElement.GetAttribute("pages"));
            Assert.Equal(1, xml.SelectNodes("//story[@id='100']").Count);
            var paragraphs = xml.SelectNodes("//story[@id='100']/paragraph").Cast<XmlElement>().ToList();
            Assert.Equal(new[] { "210", "210-211", "211", "211" }, paragraphs.Select(p => p.GetAttribute("textFrameId")));
            Assert.Equal(new[] { "0", "16", "38", "48" }, paragraphs.Select(p => p.GetAttribute("index")));
            Assert.Equal("3", paragraphs[0].GetAttribute("page"));
            Assert.Equal("Title", paragraphs[0].GetAttribute("paraStyle"));

            var title = (XmlElement)paragraphs[0].SelectSingleNode("characters");
            Assert.Equal("Arial|Bold_Italic|24|Blue|#0066FF|True|1|15", string.Join("|", new[] { "fontName", "fontStyle", "fontSize", "textColorName", "textColor", "textUnderline", "index", "length" }.Select(title.GetAttribute)));
            Assert.Equal("Harbour reopens", Text(title));
            Assert.Equal("#FF0000", xml.SelectSingleNode("//story[@id='102']//characters/@textColor").Value);

            var body = paragraphs[1].SelectNodes("characters").Cast<XmlElement>().ToList();
            Assert.Equal("Lead", body[0].GetAttribute("charStyle"));
            Assert.Equal("Two words ", Text(body[0]));
            Assert.Equal("then|idEmDash|more", Text(body[1]));
            Assert.Equal("idWhiteSpace|idWhiteSpace", Text(body[2]));

            var table = (XmlElement)xml.SelectSingleNode("//table[@id='300']");
            Assert.Equal("46", table.GetAttribute("index"));
            Assert.Equal(new[] { "A", "B" }, table.SelectNodes("row/cell/p/characters/contents").Cast<XmlNode>().Select(n => n.InnerText));
            Assert.Equal("47", xml.SelectSingleNode("//characters/visuel[@id='310']/@index").Value);
            Assert.Equal("photo.jpg", xml.SelectSingleNode("//frame[@id='220']/visuel/@link").Value);
            Assert.Equal("340", xml.SelectSingleNode("//frame[@id='330']/frame/story[@id='201']/paragraph/@objectId").Value);
            Assert.Null(xml.SelectSingleNode("//paragraph[@paraStyle='Folio' and not(@objectId)]"));
        }

        [Fact]
        public void CreateBasicXml_NestedStylesEndAtTheirDelimiters()
        {
            string document = Write(NewFolder(), "Nested.xml", "<document><spread><page><textFrame bounds='0 0 100 100' story='1'/></page></spread>"
                + "<story id='1'><paragraph><nested charStyle='Drop' delimiter='idAnyCharacter'/><nested charStyle='UpTo' delimiter=':' inclusive='false'/>"
                + "<nested charStyle='Sentence' delimiter='idSentence'/><range>Note: First one. Rest</range></paragraph></story></document>");

            XmlDocument xml = Extract(new Preferences(), document);

            var runs = xml.SelectNodes("//characters").Cast<XmlElement>().Select(run => run.GetAttribute("charStyle") + "=" + Text(run));
            Assert.Equal(new[] { "Drop=N", "UpTo=ote", "Sentence=: First one.", "[None]= Rest" }, runs);
        }

        [Fact]
        public void CreateBasicXml_WritesTheMasterItemsOnEachPageWhenAsked()
        {
            var preferences = new Preferences();
            preferences.UserPreferences.ExportMasterInformation = true;

            XmlDocument xml = Extract(preferences);

            var folio = (XmlElement)xml.SelectSingleNode("//frame[@top='760']");
            Assert.Equal("3", folio.GetAttribute("page"));
            Assert.Equal("Folio", Text(folio));
        }

        [Fact]
        public void CreateBasicXml_WithMelodyWritesStylesAndFontsWithoutText()
        {
            var preferences = new Preferences();
            preferences.GlobalPreferences.UseMelody = true;

            XmlDocument xml = Extract(preferences);

            Assert.NotEmpty(xml.SelectNodes("//characters[@fontName='Arial']").Cast<XmlNode>());
            Assert.Empty(xml.SelectNodes("//characters/*|//characters/@index").Cast<XmlNode>());
        }

        [Fact]
        public void CreateBasicXml_ExportsTablesAndImagesIntoTheDocumentsFilesFolder()
        {
            string folder = NewFolder();
            var preferences = new Preferences();
            var settings = preferences.UserPreferences;
            settings.ExportFolder = folder;
            settings.CreateThumbnail = settings.CreatePictureOfTable = settings.CroppedThumbnail = true;
            settings.ExportFormat = 1;

            XmlDocument xml = Extract(preferences);

            foreach (string name in new[] { "Image221.jpg", "Image221_C.jpg", "Image310.jpg", "Table300.jpg" })
            {
                Assert.True(File.Exists(Path.Combine(folder, "Test.indd_files", name)), name);
            }
            Assert.EndsWith("Table300.jpg", xml.SelectSingleNode("//table/@file").Value);
            Assert.EndsWith("Image221.jpg", xml.SelectSingleNode("//visuel[@id='221']/@file").Value);
        }

        [Fact]
        public void CreateBasicXml_ExportFolderThatDoesNotExistFallsBackToTheDocumentsFolder()
        {
            string folder = NewFolder();
            string document = Path.Combine(folder, "Doc.xml");
            File.Copy(Data("Doc.xml"), document);
            var preferences = new Preferences();
            preferences.UserPreferences.ExportFolder = Path.Combine(folder, "missing");
            preferences.UserPreferences.CreateThumbnail = true;
            preferences.UserPreferences.ExportFormat = 1;

            Extract(preferences, document);

            Assert.True(File.Exists(Path.Combine(folder, "Test.indd_files", "Image221.jpg")));
        }

        [Fact]
        public void CreateBasicXml_FileThatCannotBeWrittenReturnsFalse()
        {
            using (Indd indd = Open())
            {
                Assert.False(indd.CreateBasicXml(Path.Combine(NewFolder(), "missing", "basic.xml")));
            }
        }
    }
}
