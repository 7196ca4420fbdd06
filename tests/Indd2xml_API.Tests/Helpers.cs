using System;
using System.IO;
using System.Xml;
using Indd2xml_API.Client;
using NLog;
using Xunit;

namespace Indd2xml_API.Tests
{
    /// <summary>
    /// Drives the library as its caller does, on the test document description.
    /// </summary>
    internal static class Helpers
    {
        public static readonly Logger Log = LogManager.CreateNullLogger();

        public static string Data(string name)
        {
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Helpers).Assembly.CodeBase).LocalPath), "data", name);
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        public static string Write(string folder, string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        public static Indd Open(Preferences preferences = null, string document = null)
        {
            var indd = new Indd(preferences ?? new Preferences(), Log);
            Assert.True(indd.LoadIndesignFile(document ?? Data("Doc.xml")));
            return indd;
        }

        public static XmlDocument Load(string path)
        {
            var xml = new XmlDocument();
            xml.Load(path);
            return xml;
        }

        /// <summary>Open, extract and analyse with the test rules; returns the articles file.</summary>
        public static string Analyse(Indd indd, string folder)
        {
            string basic = Path.Combine(folder, "basic.xml"), articles = Path.Combine(folder, "articles.xml");
            Assert.True(indd.CreateBasicXml(basic));
            Assert.True(indd.AnalyseBasicXml(basic, Data("rules.xml"), articles));
            return articles;
        }
    }
}
