/*
 * Writes one XML element per paragraph of an InDesign container, taken through dynamic COM
 * objects, with attributes that place the paragraph on a page and frame, followed by its styled
 * character runs. For each paragraph it first works out the page number, the spread id and a frame
 * id string, either from the paragraph's parent text frames or, when it has none, from the last
 * text frame of its story. A paragraph whose location cannot be resolved is skipped and gets no
 * element. With nested styles, CheckNestedStyle writes the styled segments and moves a shared
 * character cursor, and the remaining text is written by style range; without them every style
 * range is written. firstStyle, space and lang are passed by ref so the paragraph style is written
 * by whichever step handles the first run.
 */
namespace Indd2xml_API.Client
{
    using System;
    using System.Linq;
    using System.Xml;
    using IXVEZO_Library.Client;
    using Indd2xml_PlugIn.Client;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using Indd2xml_API.Client.Elements;

    public partial class ExtractContent
    {
        /// <summary>
        /// The table flag picks the element name ("p" inside tables, "paragraph" otherwise), and
        /// embededInformation, when given, adds object attributes to every paragraph element.
        /// </summary>
        private void AddParagraphContents(XmlWriter xmlWriter, dynamic container, string storyId, bool table = false, EmbededInformation embededInformation = null)
        {
            string textFrameId;
            int pageNumber = 0;
            string spreadId = string.Empty;

            int count, nestedCount, x, y, i, srCount, characterCount;
            int excludeX;
            string texto;
            int firstTr;
            string space = string.Empty, lang = string.Empty;
            bool firstStyle;

            dynamic paragraph;
            dynamic parentFrames;
            dynamic parentFrame;
            dynamic frameParent;

            InDesign.TextStyleRanges styleRanges;
            InDesign.TextStyleRange styleRange;
            InDesign.NestedStyles nestStyle;
            InDesign.Text nestedText;

            InDesign.Tables inTables;
            InDesign.CharacterStyle cStyle;
            InDesign.Character beginChar;
            InDesign.Character endChar;
            // Both preferences are read once here and passed unchanged to every character-writing
            // call for all paragraphs.
            bool checkSpecialCharacter = Preferences.UserPreferences.CheckSpecialChar;
            bool exportTextPosition = Preferences.UserPreferences.ExportTextPosition;
            
            CFont font;

            int frameCount;
            
            count = container.Paragraphs.Count;

            // InDesign collections are 1-based, so y runs from 1 to count and is also written out
            // as indexPara.
            for (y = 1; y <= count; y++)
            {
                // Only the frame id and the first-style flag are reset for each paragraph.
                textFrameId = string.Empty;
                firstStyle = true;

                paragraph = container.Paragraphs[y];

                try
                {
                    parentFrames = paragraph.ParentTextFrames;

                    // A paragraph that flows across threaded frames has several parents; their ids
                    // are joined with "-", so frames 245 and 250 give "245-250", while page and
                    // spread come from the first frame only.
                    if (parentFrames.Count > 0)
                    {
                        frameCount = parentFrames.Count;

                        for (x = 1; x <= frameCount; x++)
                        {
                            parentFrame = paragraph.ParentTextFrames[x];

                            if (parentFrame is InDesign.TextFrame)
                            {
                                if (parentFrame.ParentPage != null)
                                {
                                    if (x > 1)
                                    {
                                        textFrameId += "-";
                                    }
                                    else
                                    {
                                        pageNumber = GetPageNumber(parentFrame);
                                        spreadId = parentFrame.ParentPage.Parent.Id.ToString();
                                    }

                                    textFrameId = string.Concat(textFrameId, parentFrame.Id.ToString());
                                }
                                else
                                {
                                    // Only this frame's id is left out; the paragraph is still
                                    // written.
                                    log.Error("The parent page of the Text could not be recovered.");
                                }
                            }
                            else
                            {
                                // A parent that is not a TextFrame is resolved through its own
                                // Parent; that parent's id is appended with no separator, and page
                                // and spread are reassigned from it.
                                frameParent = parentFrame.Parent;

                                if (frameParent.ParentPage != null)
                                {
                                    pageNumber = GetPageNumber(frameParent);
                                    spreadId = frameParent.ParentPage.Parent.Id.ToString();

                                    textFrameId = string.Concat(textFrameId, frameParent.Id.ToString());
                                }
                                else
                                {
                                    log.Error("The parent page of the Text could not be recovered.");
                                }
                            }
                        }
                    }
                    else
                    {
                        // No parent frames, for example text that does not fit in its frames, so
                        // the location is taken from the story instead.
                        InDesign.Story story = paragraph.ParentStory;
                        InDesign.TextFrame nTextFrame = null;

                        dynamic parentContainer = story.TextContainers;
                        int containerCount = parentContainer.Count;
                        for (int k = 0; k < containerCount; k++)
                        {
                            // Walks the containers from last to first, so the last text frame of
                            // the story is used when the paragraph itself has no parent frame (for
                            // example overset text). InDesign collections are 1-based, so index
                            // containerCount - k runs from containerCount down to 1.
                            if (parentContainer[containerCount - k] is InDesign.TextFrame)
                            {
                                nTextFrame = parentContainer[containerCount - k];
                                break;
                            }
                        }

                        if (nTextFrame != null)
                        {
                            pageNumber = GetPageNumber(nTextFrame);
                            textFrameId = nTextFrame.Id.ToString();
                            // If the frame is not on a page, ParentPage may be null; the resulting
                            // exception falls into the catch below and the paragraph is skipped.
                            spreadId = nTextFrame.ParentPage.Parent.Id.ToString();
                        }
                        else
                        {
                            log.Error("The TextFrame could not be recovered");

                            // The story has no text frame at all, so no element is written for
                            // this paragraph.
                            continue;
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Any failure while resolving the location is logged and skips the paragraph,
                    // so a partially written element is never opened.
                    log.ErrorException(string.Format("Could not locate the paragraph - error: {0}", exp.Message), exp);
                    continue;
                }

                // The element is opened only after the location has been resolved, so every path
                // that skips a paragraph leaves the writer unchanged.
                if (table)
                {
                    xmlWriter.WriteStartElement("p");
                }
                else
                {
                    xmlWriter.WriteStartElement("paragraph");
                }

                xmlWriter.WriteAttributeString("page", pageNumber.ToString());
                xmlWriter.WriteAttributeString("textFrameId", textFrameId);
                // index is the paragraph's own Index from InDesign, while indexPara is its 1-based
                // position within this container.
                xmlWriter.WriteAttributeString("index", paragraph.Index.ToString());
                xmlWriter.WriteAttributeString("indexPara", y.ToString());
                if (embededInformation != null)
                {
                    xmlWriter.WriteAttributeString("objectId", embededInformation.ObjectId.ToString());
                    xmlWriter.WriteAttributeString("objectName", embededInformation.ObjectName);

                    // The attachment attributes are added only when non-empty, so a null and an
                    // empty string behave the same.
                    if (!string.IsNullOrEmpty(embededInformation.AttachToImage))
                    {
                        xmlWriter.WriteAttributeString("attachedToImage", embededInformation.AttachToImage);
                    }

                    if (!string.IsNullOrEmpty(embededInformation.AttachToTable))
                    {
                        xmlWriter.WriteAttributeString("attachedToTable", embededInformation.AttachToTable);
                    }
                }

                nestStyle = paragraph.NestedStyles;

                nestedCount = nestStyle.Count;

                // When the paragraph has nested styles, the styled segments are written first and
                // any text left over is written afterwards.
                if (nestedCount > 0)
                {
                    // excludeX is a 1-based character cursor that CheckNestedStyle moves forward
                    // by ref; the loop stops once it passes the last character.
                    excludeX = 1;
                    // characterCount bounds the nested-style walk in characters.
                    characterCount = paragraph.Contents.Length;

                    for (i = 1; i <= nestedCount; i++)
                    {
                        if (excludeX > characterCount)
                        {
                            break;
                        }

                        CheckNestedStyle(xmlWriter, ref excludeX, characterCount, nestStyle, i, paragraph, ref firstStyle, ref space, ref lang, spreadId, storyId, textFrameId, pageNumber, y, checkSpecialCharacter, table, exportTextPosition);
                    }

                    // Whatever text follows the last nested style is written as ordinary style
                    // ranges. When excludeX equals characterCount, that single remaining character
                    // (usually the paragraph return) is not written.
                    if (excludeX < characterCount)
                    {
                        // The leftover range runs from the cursor to the last character,
                        // inclusive, for example characters 8 to 20 when the nested styles ended
                        // at 7.
                        beginChar = paragraph.Characters[excludeX];
                        endChar = paragraph.Characters[characterCount];

                        // ItemByRange returns a collection, and its first Text is the range the
                        // style runs are read from.
                        nestedText = paragraph.Texts.ItemByRange(beginChar, endChar)[1];

                        styleRanges = nestedText.TextStyleRanges;
                        srCount = styleRanges.Count;

                        for (x = 1; x <= srCount; x++)
                        {
                            styleRange = styleRanges[x];

                            if (firstStyle)
                            {
                                AddParagraphStyle(xmlWriter, styleRange, ref space, ref lang);

                                firstStyle = false;
                            }

                            texto = styleRange.Contents;
                            // The written length stops at the first carriage return, so "Hello\r"
                            // gives 5 and the paragraph return is not counted; a run with no '\r'
                            // keeps its full length.
                            firstTr = texto.IndexOf('\r');

                            int lenTR = 0;

                            if (firstTr == -1)
                            {
                                lenTR = texto.Length;
                            }
                            else
                            {
                                lenTR = firstTr;
                            }

                            // The length is capped at the leftover text, so a run reaching outside
                            // the range never claims more characters than the range holds.
                            if (lenTR > nestedText.Contents.Length)
                            {
                                lenTR = nestedText.Contents.Length;
                            }

                            inTables = styleRange.Tables;

                            cStyle = styleRange.AppliedCharacterStyle;

                            font = GetFontAttributes(styleRange);

                            // With UseMelody only the character style and font are written;
                            // otherwise the full overload also gets the length and location data
                            // for each run.
                            if (this.Preferences.GlobalPreferences.UseMelody)
                            {
                                AddCharacters(xmlWriter, cStyle, font);
                            }
                            else
                            {
                                AddCharacters(xmlWriter, styleRange, inTables, cStyle, font, lenTR, spreadId, storyId, textFrameId, pageNumber, y, checkSpecialCharacter, table, exportTextPosition);
                            }
                        }
                    }
                }
                else
                {
                    // No nested styles, so every style range of the paragraph is written in order.
                    styleRanges = paragraph.TextStyleRanges;

                    srCount = styleRanges.Count;

                    for (x = 1; x <= srCount; x++)
                    {
                        styleRange = styleRanges[x];

                        if (firstStyle)
                        {
                            AddParagraphStyle(xmlWriter, styleRange, ref space, ref lang);
                            firstStyle = false;
                        }

                        texto = styleRange.Contents;
                        // This uses the same carriage-return rule as above but without the cap,
                        // since these runs belong to the paragraph itself.
                        firstTr = texto.IndexOf('\r');
                        
                        int lenTR = 0;

                        if (firstTr == -1)
                        {
                            lenTR = texto.Length;
                        }
                        else
                        {
                            lenTR = firstTr;
                        }
                        
                        inTables = styleRange.Tables;

                        cStyle = styleRange.AppliedCharacterStyle;
                        
                        font = GetFontAttributes(styleRange);

                        if (this.Preferences.GlobalPreferences.UseMelody)
                        {
                            AddCharacters(xmlWriter, cStyle, font);
                        }
                        else
                        {
                            AddCharacters(xmlWriter, styleRange, inTables, cStyle, font, lenTR, spreadId, storyId, textFrameId, pageNumber, y, checkSpecialCharacter, table, exportTextPosition);
                        }
                    }
                }

                // This closes the element opened above; it is reached only for paragraphs whose
                // location was resolved.
                xmlWriter.WriteEndElement();
            }
        }
    }
}
