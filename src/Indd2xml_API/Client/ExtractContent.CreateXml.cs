namespace Indd2xml_API.Client
{
  using System;
  using System.Collections;
  using System.Text;
  using System.Xml;
  using IXVEZO_Library.Client;
  using Indd2xml_API.Client.Elements;

  public partial class ExtractContent
  {
    #region Private attributes

    COMInterface comInterface;

    #endregion

    #region Public methods

    /// <summary>
    /// Writes the basic XML of the document: its name and page count, then every page item
    /// with the stories, tables and images it holds. Returns false, with the error logged,
    /// when the document cannot be read or the file cannot be written.
    /// </summary>
    public bool CreateXml(string fileName)
    {
        try
        {
            storyTreated = new ArrayList();
            string firstPageName = document.Pages[1].Name;
            if (!int.TryParse(firstPageName, out pageStart))
            {
                pageStart = 1;
            }
            pageWidth = Convert.ToDouble(document.DocumentPreferences.PageWidth);

            comInterface = new COMInterface();
            comInterface.LoadInterfaces();

            using (XmlWriter xmlWriter = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                xmlWriter.WriteStartElement("document");
                xmlWriter.WriteAttributeString("name", document.Name);
                xmlWriter.WriteAttributeString("pages", document.Pages.Count.ToString());
                EnumAllItems(xmlWriter);
                xmlWriter.WriteEndElement(); // document
            }
            return true;
        }
        catch (Exception exception)
        {
            log.ErrorException(string.Format("Could not write the file: {0} - error: {1}", fileName, exception.Message), exception);
            return false;
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Writes the items of the page, after the master page's items have been overridden onto
    /// it when the master information is exported.
    /// </summary>
    void EnumItems(XmlWriter xmlWriter, InDesign.Page page)
    {
        if (Preferences.UserPreferences.ExportMasterInformation)
        {
            OverRideFromMaster(page, page.Index, xmlWriter);
        }

        dynamic pageItems = ((dynamic)page).PageItems;
        int count = pageItems.Count;
        for (int i = 1; i <= count; i++)
        {
            AddPageItem(xmlWriter, page, pageItems[i]);
        }
    }

    /// <summary>
    /// One frame element per page item, with its kind, place and column; a text frame holds its
    /// story the first time the story is met, a group its items, any other item its images
    /// and the stories on its text paths.
    /// </summary>
    void AddPageItem(XmlWriter xmlWriter, InDesign.Page page, dynamic pageItem)
    {
        Type type = comInterface.GetTypeOfComObject(pageItem);
        object[] bounds = pageItem.GeometricBounds;

        xmlWriter.WriteStartElement("frame");
        xmlWriter.WriteAttributeString("type", type == null ? "PageItem" : type.Name);
        xmlWriter.WriteAttributeString("id", pageItem.Id.ToString());
        xmlWriter.WriteAttributeString("page", GetPageNumber(pageItem).ToString());
        xmlWriter.WriteAttributeString("pageIndex", GetPageIndex(pageItem).ToString());
        xmlWriter.WriteAttributeString("column", GetColumnIndex(page, Convert.ToDouble(bounds[1])).ToString());
        xmlWriter.WriteAttributeString("top", XmlConvert.ToString(Convert.ToDouble(bounds[0])));
        xmlWriter.WriteAttributeString("left", XmlConvert.ToString(Convert.ToDouble(bounds[1])));
        xmlWriter.WriteAttributeString("bottom", XmlConvert.ToString(Convert.ToDouble(bounds[2])));
        xmlWriter.WriteAttributeString("right", XmlConvert.ToString(Convert.ToDouble(bounds[3])));

        if (type == typeof(InDesign.TextFrame))
        {
            xmlWriter.WriteAttributeString("storyId", pageItem.ParentStory.Id.ToString());
            AddStoryFromTextFrame(xmlWriter, pageItem);
        }
        else if (type == typeof(InDesign.Group))
        {
            dynamic groupItems = pageItem.PageItems;
            int count = groupItems.Count;
            for (int i = 1; i <= count; i++)
            {
                AddPageItem(xmlWriter, page, groupItems[i]);
            }
        }
        else
        {
            dynamic graphics = pageItem.AllGraphics;
            int count = graphics.Count;
            for (int i = 1; i <= count; i++)
            {
                AddPicture(xmlWriter, graphics[i], pageItem, GetPageNumber(pageItem));
            }

            if (pageItem.TextPaths.Count > 0)
            {
                AddPathText(xmlWriter, pageItem);
            }
        }

        xmlWriter.WriteEndElement(); // frame
    }

    /// <summary>
    /// Writes the story of a text frame or text path once; a story already written is skipped.
    /// The paragraphs of a story on a text path name the item that holds the path.
    /// </summary>
    void AddStoryFromTextFrame(XmlWriter xmlWriter, dynamic textFrame)
    {
        InDesign.Story story = textFrame.ParentStory;
        if (storyTreated.Contains(story.Id))
        {
            return;
        }
        storyTreated.Add(story.Id);

        EmbededInformation embededInformation = null;
        if (textFrame is InDesign.TextPath)
        {
            embededInformation = new EmbededInformation { ObjectId = textFrame.Parent.Id, ObjectName = "TextPath" };
        }

        xmlWriter.WriteStartElement("story");
        xmlWriter.WriteAttributeString("id", story.Id.ToString());
        AddParagraphContents(xmlWriter, story, story.Id.ToString(), false, embededInformation);
        xmlWriter.WriteEndElement(); // story
    }

    /// <summary>
    /// The number of the page that holds the item, counted from the document's first page
    /// number.
    /// </summary>
    int GetPageNumber(dynamic item)
    {
        return pageStart + (int)item.ParentPage.DocumentOffset;
    }

    /// <summary>
    /// Writes the paragraph's style name and justification on the open paragraph element.
    /// </summary>
    void AddParagraphStyle(XmlWriter xmlWriter, dynamic styleRange, ref string space, ref string lang)
    {
        xmlWriter.WriteAttributeString("paraStyle", styleRange.AppliedParagraphStyle.Name);
        xmlWriter.WriteAttributeString("justification", styleRange.Justification.ToString());
    }

    CFont GetFontAttributes(dynamic styleRange)
    {
        InDesign.Font appliedFont = styleRange.AppliedFont;
        dynamic color = styleRange.FillColor;

        return new CFont
        {
            Name = appliedFont.FontFamily,
            Style = appliedFont.FontStyleName,
            Size = Convert.ToDouble(styleRange.PointSize),
            Color = color.Name,
            ColorValue = color.ColorValue,
            Capitalization = styleRange.Capitalization.ToString(),
            Position = styleRange.Position.ToString(),
            Underline = styleRange.Underline,
            Strike = styleRange.StrikeThru ? Convert.ToDouble(styleRange.StrikeThroughWeight) : 0
        };
    }

    /// <summary>
    /// Writes the run of the index-th nested style, from excludeX to where its delimiter has
    /// been met Repetition times (the delimiter included when Inclusive), with the nested
    /// character style; excludeX then points past the run.
    /// </summary>
    void CheckNestedStyle(XmlWriter xmlWriter, ref int excludeX, int characterCount, InDesign.NestedStyles nestStyle, int index, dynamic paragraph, ref bool firstStyle, ref string space, ref string lang, string spreadId, string storyId, string textFrameId, int pageNumber, int indexPara, bool checkSpecialCharacter, bool table, bool exportTextPosition)
    {
        var nestedStyle = (InDesign.NestedStyle)nestStyle[index];
        dynamic characters = paragraph.Characters;
        int end = characterCount;
        int found = 0;

        for (int position = excludeX; position <= characterCount; position++)
        {
            if (IsNestedStyleDelimiter(nestedStyle.Delimiter, characters[position].Contents) && ++found == nestedStyle.Repetition)
            {
                end = nestedStyle.Inclusive ? position : position - 1;
                break;
            }
        }

        if (end >= excludeX)
        {
            InDesign.Text nestedText = paragraph.Texts.ItemByRange(characters[excludeX], characters[end])[1];
            var cStyle = (InDesign.CharacterStyle)nestedStyle.AppliedCharacterStyle;
            InDesign.TextStyleRanges styleRanges = nestedText.TextStyleRanges;

            for (int x = 1; x <= styleRanges.Count; x++)
            {
                InDesign.TextStyleRange styleRange = styleRanges[x];
                if (firstStyle)
                {
                    AddParagraphStyle(xmlWriter, styleRange, ref space, ref lang);
                    firstStyle = false;
                }

                string texto = styleRange.Contents;
                int lenTR = texto.IndexOf('\r');
                if (lenTR == -1)
                {
                    lenTR = texto.Length;
                }
                CFont font = GetFontAttributes(styleRange);

                if (Preferences.GlobalPreferences.UseMelody)
                {
                    AddCharacters(xmlWriter, cStyle, font);
                }
                else
                {
                    AddCharacters(xmlWriter, styleRange, styleRange.Tables, cStyle, font, lenTR, spreadId, storyId, textFrameId, pageNumber, indexPara, checkSpecialCharacter, table, exportTextPosition);
                }
            }
        }

        excludeX = end + 1;
    }

    /// <summary>
    /// Whether a character ends a nested style: a delimiter given as text matches any of its
    /// characters; a special character matches the delimiter of the same name.
    /// </summary>
    static bool IsNestedStyleDelimiter(object delimiter, object contents)
    {
        if (delimiter is string)
        {
            return contents is string && ((string)delimiter).Contains((string)contents);
        }

        var kind = (InDesign.idNestedStyleDelimiters)delimiter;
        if (!(contents is string))
        {
            return kind == InDesign.idNestedStyleDelimiters.idAnyCharacter || Convert.ToInt32(contents) == (int)kind;
        }

        char character = ((string)contents)[0];
        switch (kind)
        {
            case InDesign.idNestedStyleDelimiters.idAnyCharacter:
                return true;
            case InDesign.idNestedStyleDelimiters.idAnyWord:
                return char.IsWhiteSpace(character);
            case InDesign.idNestedStyleDelimiters.idSentence:
                return ".!?".IndexOf(character) >= 0;
            case InDesign.idNestedStyleDelimiters.idLetters:
                return char.IsLetter(character);
            case InDesign.idNestedStyleDelimiters.idDigits:
                return char.IsDigit(character);
            case InDesign.idNestedStyleDelimiters.idTabs:
                return character == '\t';
            default:
                return false;
        }
    }

    /// <summary>
    /// Writes one characters element for the first length characters of the range, with its
    /// 1-based index in the story: the text, each special character as its own element when
    /// checkSpecialCharacter is set, and the tables and images anchored in it.
    /// </summary>
    void AddCharacters(XmlWriter xmlWriter, dynamic styleRange, InDesign.Tables inTables, InDesign.CharacterStyle cStyle, CFont font, int length, string spreadId, string storyId, string textFrameId, int pageNumber, int indexPara, bool checkSpecialCharacter, bool table, bool exportTextPosition)
    {
        xmlWriter.WriteStartElement("characters");
        xmlWriter.WriteAttributeString("charStyle", cStyle.Name);
        WriteFontAttributes(xmlWriter, font);
        xmlWriter.WriteAttributeString("index", (styleRange.Index + 1).ToString());
        xmlWriter.WriteAttributeString("length", length.ToString());
        if (exportTextPosition)
        {
            xmlWriter.WriteAttributeString("spreadId", spreadId);
            xmlWriter.WriteAttributeString("textFrameId", textFrameId);
            xmlWriter.WriteAttributeString("page", pageNumber.ToString());
        }

        string texto = styleRange.Contents;
        dynamic characters = styleRange.Characters;
        var concatenatedContent = new StringBuilder();

        for (int k = 1; k <= length; k++)
        {
            dynamic character = characters[k];
            if (inTables.Count > 0 && character.Tables.Count > 0)
            {
                FlushContent(xmlWriter, concatenatedContent);
                AddTable(xmlWriter, character.Tables[1], character, styleRange, storyId, indexPara, spreadId, textFrameId, pageNumber);
            }
            else if (character.AllGraphics.Count > 0)
            {
                FlushContent(xmlWriter, concatenatedContent);
                dynamic graphic = character.AllGraphics[1];
                AddPicture(xmlWriter, graphic, graphic.Parent, pageNumber, storyId, character.Index + 1);
            }
            else if (checkSpecialCharacter)
            {
                ShowChar(xmlWriter, character, concatenatedContent);
            }
            else
            {
                concatenatedContent.Append(texto[k - 1]);
            }
        }

        FlushContent(xmlWriter, concatenatedContent);
        xmlWriter.WriteEndElement(); // characters
    }

    void FlushContent(XmlWriter xmlWriter, StringBuilder concatenatedContent)
    {
        if (concatenatedContent.Length > 0)
        {
            WriteContent(xmlWriter, concatenatedContent.ToString());
            concatenatedContent.Clear();
        }
    }

    /// <summary>
    /// One visuel element for an image: its id, page, link name and exported file; an image
    /// anchored in a story also gets the story and its 1-based position there.
    /// </summary>
    void AddPicture(XmlWriter xmlWriter, dynamic graphic, dynamic pageItem, int page, string storyId = null, int index = 0)
    {
        xmlWriter.WriteStartElement("visuel");
        xmlWriter.WriteAttributeString("id", graphic.Id.ToString());
        xmlWriter.WriteAttributeString("page", page.ToString());
        xmlWriter.WriteAttributeString("link", graphic.ItemLink.Name);
        if (storyId != null)
        {
            xmlWriter.WriteAttributeString("storyId", storyId);
            xmlWriter.WriteAttributeString("index", index.ToString());
        }

        string file = ExportPicture(graphic, pageItem);
        if (file != null)
        {
            xmlWriter.WriteAttributeString("file", file + ".jpg");
        }
        xmlWriter.WriteEndElement(); // visuel
    }

    /// <summary>
    /// With CreatePictureOfTable, CreateThumbnail and an export folder set, exports the text
    /// frame that holds the table as "Table{id}.jpg"; returns the path without its extension,
    /// or null when nothing is exported.
    /// </summary>
    string ExportTable(InDesign.Table table, InDesign.Character character)
    {
        var settings = Preferences.UserPreferences;
        if (!settings.CreatePictureOfTable || !settings.CreateThumbnail || string.IsNullOrEmpty(settings.ExportFolder))
        {
            return null;
        }

        string filename = GetExportFileName(table.Id.ToString(), true);
        if ((settings.ExportFormat & 1) == 1)
        {
            var exportParameter = new Export { ExportColor = settings.Colour, ExportFormat = Export.ExportFormats.JPG, ExportQuality = settings.Quality, ExportRange = Export.ExportRanges.ExportAll, ExportResolution = settings.Resolution };
            InddManager.ExportItem(document, ((dynamic)character).ParentTextFrames[1], filename + ".jpg", InddManager.idExport.Graphics, exportParameter: exportParameter);
        }
        return filename;
    }

    /// <summary>
    /// One table element with its place in the story (index: the anchor, indexTr: the range
    /// that holds it), its picture, and its rows and cells, the cells' text as p elements.
    /// </summary>
    void ExportTableToXml(XmlWriter xmlWriter, InDesign.Table table, InDesign.TextStyleRange style, string storyId, int indexPara, string imagePath, string spreadId, string textFrameId, int page)
    {
        xmlWriter.WriteStartElement("table");
        xmlWriter.WriteAttributeString("id", table.Id.ToString());
        xmlWriter.WriteAttributeString("storyId", storyId);
        xmlWriter.WriteAttributeString("index", (table.StoryOffset.Index + 1).ToString());
        xmlWriter.WriteAttributeString("indexTr", (style.Index + 1).ToString());
        xmlWriter.WriteAttributeString("indexPara", indexPara.ToString());
        xmlWriter.WriteAttributeString("spreadId", spreadId);
        xmlWriter.WriteAttributeString("textFrameId", textFrameId);
        xmlWriter.WriteAttributeString("page", page.ToString());
        if (imagePath != null)
        {
            xmlWriter.WriteAttributeString("file", imagePath + ".jpg");
        }

        InDesign.Rows rows = table.Rows;
        for (int r = 1; r <= rows.Count; r++)
        {
            dynamic cells = ((dynamic)rows[r]).Cells;
            xmlWriter.WriteStartElement("row");
            for (int c = 1; c <= cells.Count; c++)
            {
                xmlWriter.WriteStartElement("cell");
                AddParagraphContents(xmlWriter, cells[c], storyId, true);
                xmlWriter.WriteEndElement(); // cell
            }
            xmlWriter.WriteEndElement(); // row
        }
        xmlWriter.WriteEndElement(); // table
    }

    #endregion
  }
}
