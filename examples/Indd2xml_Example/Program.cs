/*
 * Runs the conversion from the command line: it deserializes the settings file, loads the named
 * plug-in if there is one, then opens the document, extracts the basic XML, analyses it into
 * articles and draws them, stopping at the first failed step. On success it prints the document's
 * XML tree, starting from its Root element. It exits with 0 on success, 1 when a step fails and 2
 * for a wrong argument count.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Indd2xml_API.Client;
using Indd2xml_PlugIn.Client;
using NLog;

namespace Indd2xml_Example
{
    /// <summary>
    /// Does the library's caller's part: reads the settings, then opens the document, extracts the
    /// basic XML, analyses it into articles, draws them and prints the document's XML structure.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Indd2xml_Example.exe DOCUMENT SETTINGS OUTDIR");
                return 2;
            }

            SpecificSettings settings;
            using (var reader = File.OpenRead(args[1]))
            {
                settings = (SpecificSettings)new XmlSerializer(typeof(SpecificSettings)).Deserialize(reader);
            }

            IPlugIn plugIn = null;
            // Without a plug-in name, null is passed to every step.
            if (!string.IsNullOrEmpty(settings.PlugInName))
            {
                var plugIns = new PlugIn();
                plugIns.LoadPlugIns();
                plugIn = plugIns.SetPlugIn(settings.PlugInName);
            }

            Directory.CreateDirectory(args[2]);
            string basicXml = Path.Combine(args[2], "basic.xml");
            string articlesXml = Path.Combine(args[2], "articles.xml");

            using (var indd = new Indd(new Preferences { UserPreferences = settings }, LogManager.GetLogger("Indd2xml")))
            {
                // The || chain runs the steps in order and stops at the first false one, and Step
                // reports its name. basic.xml feeds the analysis, and the analysis's articles.xml
                // feeds the drawing.
                if (!Step("open", indd.LoadIndesignFile(args[0]) && indd.CurrentDocument != null)
                    || !Step("extract", indd.CreateBasicXml(basicXml, plugIn))
                    || !Step("analyse", indd.AnalyseBasicXml(basicXml, settings.StyleFileName, articlesXml, plugIn))
                    || !Step("draw", indd.DrawStructure(articlesXml, plugIn)))
                {
                    return 1;
                }

                Print(indd.CurrentDocument.XMLElements["Root"], string.Empty);
            }
            return 0;
        }

        private static bool Step(string name, bool done)
        {
            // It returns done unchanged, so it can sit inside the condition chain.
            if (!done)
            {
                Console.Error.WriteLine("The step '{0}' failed.", name);
            }
            return done;
        }

        /// <summary>
        /// Prints the element's tag, attributes and tagged text, then its children indented.
        /// </summary>
        private static void Print(dynamic element, string indent)
        {
            Console.Write("{0}<{1}", indent, element.MarkupTag.Name);
            foreach (dynamic attribute in element.XMLAttributes)
            {
                Console.Write(" {0}=\"{1}\"", attribute.Name, attribute.Value);
            }
            string text = element.Contents;
            // Carriage returns are shown escaped so that each element prints on one line.
            Console.WriteLine(">{0}", text.Replace("\r", "\\r"));

            foreach (dynamic child in element.XMLElements)
            {
                // Each level adds two spaces of indent.
                Print(child, indent + "  ");
            }
        }
    }
}
