using System.Xml;
using NLog;

namespace Indd2xml_API.Client
{
    /// <summary>
    /// 1029605 - Modification de l'AddCharacters pour inclure les attributs lors de la generation des tags characters
    /// </summary>
    public partial class ExtractContent
    {
        /// <summary>
        /// Writes one self-closing characters element carrying the style name and font attributes,
        /// with no text content.
        /// </summary>
        private void AddCharacters(XmlWriter xmlWriter, InDesign.CharacterStyle characterStyle, CFont font)
        {
            xmlWriter.WriteStartElement("characters");
            xmlWriter.WriteAttributeString("charStyle", characterStyle.Name);
            WriteFontAttributes(xmlWriter, font);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Ajout d'un tableau.
        /// </summary>
        /// <param name="xmlWriter">Ecriture dans le fichier XML.</param>
        /// <param name="table">Tableau.</param>
        /// <param name="character">Caractère.</param>
        /// <param name="style">Style d'un caractère.</param>
        /// <param name="storyId">Code de l'article.</param>
        /// <param name="indexPara">Numéro du paragraphe.</param>
        /// <param name="spreadId">Code de la double page.</param>
        /// <param name="textFrameId">Code de la zone de texte.</param>
        /// <param name="page">Numéro de la page.</param>
        private void AddTable(XmlWriter xmlWriter, InDesign.Table table, InDesign.Character character, InDesign.TextStyleRange style, string storyId, int indexPara, string spreadId, string textFrameId, int page)
        {
            // Adds half of each side border stroke to the size, since a stroke sits centred on the
            // edge; width 100 with left and right strokes of 2 and 4 gives 103.
            double tableWidth = table.Width + (table.LeftBorderStrokeWeight + table.RightBorderStrokeWeight) / 2;
            double tableHeight = table.Height + (table.TopBorderStrokeWeight + table.BottomBorderStrokeWeight) / 2;
            // The table image is exported first so that its path can be written into the XML
            // entry.
            string imagePath = ExportTable(table, character);
            ExportTableToXml(xmlWriter, table, style, storyId, indexPara, imagePath, spreadId, textFrameId, page);
        }
    }
}
