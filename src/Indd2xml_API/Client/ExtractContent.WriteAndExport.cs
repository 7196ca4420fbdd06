/*
 * Writes InDesign font, text and special-character data into an XmlWriter and exports graphics as
 * JPG thumbnails into a per-document folder. ShowChar collects plain characters in a shared
 * StringBuilder and flushes it through WriteContent only when a special character arrives, so any
 * text still buffered after the last character is not written here. ExportPicture and
 * GetExportFileName build their paths from GetExportFolderName, which also creates that folder.
 * GetPageIndex maps an item's horizontal position to a page number using pageWidth.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using IXVEZO_Library.Client;
using Indd2xml_PlugIn.Client;

namespace Indd2xml_API.Client
{
    public partial class ExtractContent
    {

        #region private methods

        /// <summary>
        /// Writes attributes onto the element the caller currently has open, so it must run before
        /// any child content of that element is written.
        /// </summary>
        private void WriteFontAttributes(XmlWriter xmlWriter, CFont font)
        {
            xmlWriter.WriteAttributeString("fontName", font.Name);
            xmlWriter.WriteAttributeString("fontStyle", font.Style);
            xmlWriter.WriteAttributeString("fontSize", font.Size.ToString());
            if (!string.IsNullOrEmpty(font.Color))
            {
                xmlWriter.WriteAttributeString("textColorName", font.Color);

                if (font.ColorValue != null)
                {
                    // A two-entry ColorValue is treated as a gradient: each entry is its own
                    // colour array, and the converted results are joined with ";" to give
                    // "first;second". Any other length is passed whole as a single colour.
                    if (font.ColorValue.Length == 2)
                    {
                        string strGradient = string.Empty;
                        for (int i = 0; i < font.ColorValue.Length; i++)
                        {
                            object[] color = (object[])font.ColorValue[i];
                            if (i == 0)
                            {
                                strGradient = InddManager.GetHexaColorFromCMYKorRGB(color);
                            }
                            else
                            {
                                strGradient = string.Format("{0};{1}", strGradient, InddManager.GetHexaColorFromCMYKorRGB(color));
                            }

                        }

                        xmlWriter.WriteAttributeString("textColor", strGradient);
                    }
                    else
                    {
                        xmlWriter.WriteAttributeString("textColor", InddManager.GetHexaColorFromCMYKorRGB(font.ColorValue));
                    }

                }


            }
            xmlWriter.WriteAttributeString("textCase", font.Capitalization);
            xmlWriter.WriteAttributeString("position", font.Position);
            xmlWriter.WriteAttributeString("textUnderline", font.Underline.ToString());
            xmlWriter.WriteAttributeString("textItalic", font.Strike.ToString());
        }

        private void WriteContent(XmlWriter xmlWriter, string content)
        {
            //if content contains only white spaces, it will write white spaces
            if (content.Trim().Length == 0)
            {
                for (int wht = 0; wht < content.Length; wht++)
                {
                    xmlWriter.WriteElementString("idWhiteSpace", null);
                }
            }
            else
            {
                xmlWriter.WriteElementString("contents", content);
            }
        }


        private void ShowChar(XmlWriter xmlWriter, InDesign.Character currentCharacter,
            StringBuilder concatenatedContent)
        {
            // Contents holds either an int-backed special-character value or a string, and the
            // runtime type name decides which. Any other type is silently skipped.
            if (currentCharacter.Contents.GetType().Name.Contains("Int"))
            {
                // Flushing the buffered text before the special character keeps the output in
                // document order.
                if (concatenatedContent.Length > 0)
                {
                    WriteContent(xmlWriter, concatenatedContent.ToString());
                    concatenatedContent.Clear();
                }
                ShowSpecialChar(xmlWriter, currentCharacter);
            }
            else if (currentCharacter.Contents.GetType().Name.Contains("String"))
            {
                concatenatedContent.Append(currentCharacter.Contents);

            }
        }

        private void ShowSpecialChar(XmlWriter xmlWriter, InDesign.Character content)
        {
            // The enum member's name becomes the element name, written as an empty element.
            var specialChar = (InDesign.idSpecialCharacters)content.Contents;
            string specialCharString = specialChar.ToString();


            xmlWriter.WriteElementString(specialCharString, null);
        }

        private string ExportPicture(dynamic graphic, dynamic pageItem)
        {
            // Returns null when no export folder is set or thumbnails are off. Otherwise it
            // returns the extension-less base path, even when the JPG bit is clear and nothing is
            // exported.
            if (!string.IsNullOrEmpty(Preferences.UserPreferences.ExportFolder))
            {
                if (!Preferences.UserPreferences.CreateThumbnail)
                    return null;

                string filename = GetExportFileName(graphic.Id.ToString());
                // Bit 1 of the ExportFormat flags selects JPG output.
                if ((Preferences.UserPreferences.ExportFormat & 1) == 1)
                {
                    var filepath = filename + ".jpg";

                    Export exportParameter = new Export()
                    {
                        ExportColor = Preferences.UserPreferences.Colour,
                        ExportFormat = Export.ExportFormats.JPG,
                        ExportQuality = Preferences.UserPreferences.Quality, //quality for ExportFormat JPG
                        ExportRange = Export.ExportRanges.ExportAll,
                        ExportResolution = Preferences.UserPreferences.Resolution,
                        ExportSpread = true
                    };
                    //export image to folder
                    InddManager.ExportItem(document, graphic, filepath, InddManager.idExport.Graphics,
                        exportParameter: exportParameter);

                    //export cropped image
                    if (Preferences.UserPreferences.CroppedThumbnail)
                    {

                        // The cropped copy exports the page item rather than the graphic, with the
                        // same settings and a "_C" suffix.
                        var croppedFilepath = filename + "_C" + ".jpg";

                        InddManager.ExportItem(document, pageItem, croppedFilepath,
                            InddManager.idExport.Graphics, exportParameter: exportParameter);
                    }
                }
                return filename;
            }
            else
            {
                return null;
            }
        }


        private string GetExportFileName(string id, bool table = false)
        {
            // When a document is given, the folder ends with a separator, so id "42" yields a path
            // ending in "_files\Image42".
            var folderName = GetExportFolderName(Preferences, document, DocumentName);


            if (table)
                folderName += "Table" + id;
            else folderName += "Image" + id;



            return folderName;
        }

        public static string GetExportFolderName(Preferences preferences, InDesign.Document document, string documentName = null)
        {
            var folder = preferences.UserPreferences.ExportFolder;

            // A missing or nonexistent export folder falls back to the document's folder.
            if (document != null && (string.IsNullOrEmpty(folder) || (!System.IO.Directory.Exists(folder))))
            {
                folder = document.FilePath;
            }


            if (document != null)
            {
                // A saved document uses its own Name. An unsaved one prefers the file-name part of
                // documentName and falls back to Name.
                if (document.Saved)
                {
                    folder = Path.Combine(folder, document.Name + "_files\\");

                }

                else if (!string.IsNullOrEmpty(documentName))
                {
                    folder = Path.Combine(folder, Path.GetFileName(documentName) + "_files\\");

                }
                else
                {
                    folder = Path.Combine(folder, document.Name + "_files\\");
                }
            }


            // Every call may create the directory as a side effect, including for ExportPicture
            // when nothing is exported.
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            return folder;
        }



        private int GetPageIndex(dynamic item)
        {
            // GeometricBounds is ordered top, left, bottom, right, so index 1 is the item's left
            // edge.
            double x = item.GeometricBounds[1];

            // Pages are assumed to sit side by side at pageWidth intervals. For x = 900 and
            // pageWidth = 612, truncating 1.47 gives 1, so the result is page 2.
            var page = 1 + Convert.ToInt32(Math.Truncate(x / pageWidth));

            return page;
        }


        #endregion
    }
}
