using System.IO;
using System.Xml.Serialization;
using Indd2xml_API.Client;
using Indd2xml_PlugIn.Client;
using InDesign;
using IXVEZO_Library.Client.Export;
using Xunit;
using static Indd2xml_API.Tests.Helpers;

namespace Indd2xml_API.Tests
{
    public class SamplePlugIn : IPlugIn
    {
        public PlugIn Host { get; set; }
    }

    public class OpenAndSettingsTests
    {
        [Fact]
        public void LoadIndesignFile_SetsPointsAndPageOrigin_DisposePutsTheEarlierSettingsBack()
        {
            Indd indd = Open();
            Document document = indd.CurrentDocument;

            Assert.Equal("Test.indd", document.Name);
            Assert.Equal(idMeasurementUnits.idPoints, document.ViewPreferences.HorizontalMeasurementUnits);
            Assert.Equal(idMeasurementUnits.idPoints, document.ViewPreferences.VerticalMeasurementUnits);
            Assert.Equal(idRulerOrigin.idPageOrigin, document.ViewPreferences.RulerOrigin);
            Assert.Equal(new object[] { 0, 0 }, (object[])document.ZeroPoint);
            Assert.False(document.GuidePreferences.GuidesLocked);

            indd.Dispose();

            Assert.Equal(idMeasurementUnits.idMillimeters, document.ViewPreferences.HorizontalMeasurementUnits);
            Assert.Equal(idMeasurementUnits.idMillimeters, document.ViewPreferences.VerticalMeasurementUnits);
            Assert.Equal(idRulerOrigin.idSpreadOrigin, document.ViewPreferences.RulerOrigin);
            Assert.Equal(new object[] { 5.0, 7.0 }, (object[])document.ZeroPoint);
            Assert.True(document.GuidePreferences.GuidesLocked);
            Assert.Null(indd.CurrentDocument);
        }

        [Fact]
        public void LoadIndesignFile_PathThatDoesNotExistReturnsFalseAndOpensNothing()
        {
            using (var indd = new Indd(new Preferences(), Log))
            {
                Assert.False(indd.LoadIndesignFile(Path.Combine(NewFolder(), "missing.xml")));
                Assert.Null(indd.CurrentDocument);
            }
        }

        [Fact]
        public void LoadIndesignFile_OpenCopyOpensACopyInTheTemporaryFolder()
        {
            using (var indd = new Indd(new Preferences(), Log))
            {
                Assert.True(indd.LoadIndesignFile(Data("Doc.xml"), true));
                Assert.Equal(Path.Combine(Path.GetTempPath(), "Doc.xml"), indd.CurrentDocument.FullName);
            }
        }

        [Fact]
        public void LoadPlugIns_FindsAnXI2XAssemblyInTheApplicationDataFolder()
        {
            string config = System.Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            try
            {
                System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
                string folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "IXVEZO", "Indd2xml", "PlugIn");
                Directory.CreateDirectory(folder);
                File.Copy(typeof(SamplePlugIn).Assembly.Location, Path.Combine(folder, "XI2XSample.dll"));
                var plugIns = new PlugIn();

                plugIns.LoadPlugIns();

                IPlugIn plugIn = plugIns.SetPlugIn("XI2XSample.dll");
                Assert.Equal(typeof(SamplePlugIn).FullName, plugIn.GetType().FullName);
                Assert.Same(plugIns, plugIn.Host);
                Assert.Null(plugIns.SetPlugIn("XI2XOther.dll"));
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            }
        }

        [Fact]
        public void SpecificSettings_ReadFromPrefsFile_ValuesOutOfRangeFallBack()
        {
            var serializer = new XmlSerializer(typeof(SpecificSettings));
            var settings = (SpecificSettings)serializer.Deserialize(new StringReader(
                "<PREFS><StyleFileName>rules.xml</StyleFileName><Resolution>5000</Resolution><CheckSpecialChar>true</CheckSpecialChar></PREFS>"));

            Assert.Equal("rules.xml", settings.StyleFileName);
            Assert.True(settings.CheckSpecialChar);
            Assert.Equal(72, settings.Resolution);

            settings.Quality = (ExportQualities)7;
            settings.Colour = (ExportColors)7;
            Assert.Equal(ExportQualities.STANDARD, settings.Quality);
            Assert.Equal(ExportColors.RGB, settings.Colour);
        }
    }
}
