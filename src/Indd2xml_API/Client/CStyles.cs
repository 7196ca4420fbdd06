using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using IXVEZO_Library.Client;
using NLog;

namespace Indd2xml_API.Client
{
    /// <summary>
    /// This class loads an xml file containing all the styles, fonts, font size, that need to be interpretated
    /// </summary>
    public class CStyles 
    {
        
        #region Private variables

        private readonly Logger log;
        private XmlDocument xdoc;
        #endregion

        #region Constructor
        public CStyles(Logger log)
        {
            this.log = log;
        }

        #endregion

        #region Public functions

        /// <summary>
        /// This functions opens the style file for processinf the data of a particular xml file
        /// </summary>
        /// <param name="fileStylesName">the style file name</param>
        /// <returns>bool; true - successful loading of file; false - problems loading of file</returns>
        public bool OpenStyleDefs(string fileStylesName)
        {
            // A missing file is logged and returns false.
            if (File.Exists(fileStylesName))
            {
                try
                {
                    log.Info("Loading the Styles file");
                    xdoc = new XmlDocument();
                    xdoc.Load(fileStylesName);
                }
                catch (Exception ex)
                {
                    log.ErrorException(string.Format("Could not load the file: {0} - error: {1}", fileStylesName, ex.Message), ex);
                    return false;
                }
            }
            else
            {
                log.Error("The Xml style file: {0} does not exist", (object)fileStylesName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closing of the style def file
        /// </summary>
        public void CloseStyleDefs()
        {
            xdoc = null;
        }

        /// <summary>
        /// This function matches the style passed agianst those in the style file for the processed xml
        /// </summary>
        /// <param name="paraStyle">the paragraph style that currently is the first para style of the processed paragraph</param>
        /// <param name="charStyle">the character style that currently is the first character style of the processed paragraph</param>
        /// <param name="fontStyle">the font style that currently is the first font style of the proceesed paragraph</param>
        /// <param name="fontSize">the font size that currently is the first used font size of the processed paragraph</param>
        /// <param name="fontName">the font name that currently is the first used font size of the proceesed paragraph</param>
        /// <returns>CStyle; the element with all the propertys needed to populate an xml file for an identifyed paragraph</returns>
        public CStyle GetStyleDefs(string paraStyle, string charStyle, string fontStyle, string fontSize, string fontName)
        {
            XmlNodeList _items;
            string _sPS;
            string _sCS;
            string _sFS;
            string _sSS;
            string _sFN;
            bool _foundPs;
            bool _foundCs;
            bool _foundFs;
            bool _foundSs;
            bool _foundFn;
            bool _regex;
            string _function;
            CStyle _result;
            
            //Get the Items for Matching
            _items = xdoc.SelectNodes("//Item");

            //for each ItemNode loop
            foreach (XmlElement itemNode in _items)
            {
                //Get attributes of a items node
                _sPS = XML.GetAttribute("ParaStyle", itemNode);
                _sCS = XML.GetAttribute("CharStyle", itemNode);
                _sFS = XML.GetAttribute("FontStyle",itemNode);
                _sSS = XML.GetAttribute("FontSize", itemNode);
                _sFN = XML.GetAttribute("FontName", itemNode);
                _function = XML.GetAttribute("Function", itemNode);
                // The RegEx flag switches matching for paragraph, character, font style and font
                // name; font size always uses range matching.
                _regex = XML.GetAttributeToBool("UseRegEx", itemNode);
                
                //Find match and save result
                _foundPs = _regex?StyleMatchRegEx(_sPS, paraStyle): StyleMatchString(_sPS, paraStyle);
                _foundCs = _regex ? StyleMatchRegEx(_sCS, charStyle) : StyleMatchString(_sCS, charStyle);
                _foundFs = _regex ? StyleMatchRegEx(_sFS, fontStyle) : StyleMatchString(_sFS, fontStyle);
                _foundFn = _regex ? StyleMatchRegEx(_sFN, fontName) : StyleMatchString(_sFN, fontName);
                _foundSs = StyleMatchSize(_sSS, fontSize);

                //If match found, exit and return the match
                if ( _foundPs == true &&  _foundCs == true &&  _foundFs == true &&  _foundSs == true && _foundFn == true )
                {
                    _result = new CStyle();
                    _result.Ignore = XML.GetAttributeToBool("Ignore", itemNode);
                    _result.AttachToArticle = XML.GetAttributeToBool("AttachToArticle", itemNode);
                    _result.AttachToImage = XML.GetAttributeToBool("AttachToImage", itemNode);
                    _result.AttachToTable = XML.GetAttributeToBool("AttachToTable", itemNode);
                    _result.NewArticle = XML.GetAttributeToBool("NewArticle", itemNode);
                    _result.Tag = XML.GetAttribute("Tag", itemNode);
                    _result.SubArticle = XML.GetAttributeToBool("SubArticle", itemNode);
                    // An empty or whitespace Function leaves ScriptFunction at its default empty
                    // string.
                    if (!string.IsNullOrWhiteSpace(_function))
                        _result.ScriptFunction = _function;

                    return _result;
                }

            }
            // Null means no rule applies; callers must handle it.
            return null;
        }

        #endregion

        #region Private function

        private bool StyleMatchRegEx(string regExpr, string style)
        {
            RegexOptions _options;
            Regex _searchTerm;

            // Leading asterisks are stripped because a pattern starting with '*' is not a valid
            // regex; a pattern of only asterisks becomes empty and matches everything.
            regExpr = regExpr.TrimStart('*');
            if (string.IsNullOrEmpty(regExpr))
                return true;
            
            // IgnorePatternWhitespace makes spaces in the pattern insignificant, so a literal
            // space in a style name must be escaped or written as \s.
            _options = RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace;
            _searchTerm = new Regex(regExpr, _options);

            // IsMatch looks for a match anywhere in the name, so "Head" also matches "SubHead"
            // unless anchored with ^ and $.
            return _searchTerm.IsMatch(style);
        }

        private bool StyleMatchString(string expr, string style)
        {
            if (string.IsNullOrEmpty(expr) )
                return true;
            
            // A case-insensitive substring test from the library extension, not an equality test.
            return style.Contains(expr, true, true);
        }

        private bool StyleMatchSize(string expr, string style)
        {
            if (string.IsNullOrEmpty(expr))
                return true;

            try
            {
                double _dStyle;
                string[] _Sections;
                var _ruleFormat = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };

                // The style value is written and parsed with the current culture.
                _dStyle = Convert.ToDouble(style);
                // Dots are turned into commas, so "8.5" becomes "8,5" and is parsed with a comma
                // as the decimal separator whatever the culture.
                if (expr.Contains("."))
                    expr = expr.Replace(".", ",");

                // Keeps only digits, ',', '-', ';' and the characters inside the brackets of the
                // class; for example "8,5 - 10 pt" becomes "8,5-10".
                expr = Regex.Replace(expr, @"[^(\u002C-\u002D|\u0030-\u0039|\u003B)]", "");

                // Sections separated by ';' are alternatives; for example "8-10;12" matches 9 or
                // 12.
                _Sections = expr.Split(';');

                foreach (string item in _Sections)
                {
                    if (item == "")
                        continue;

                    string[] _tSection;
                    string _minSection;
                    string _maxSection;

                    _tSection = item.Split('-');
                    // A section with an empty part, such as "-10" or "8-", is skipped, so open
                    // ranges and negative bounds never match.
                    if (_tSection.Where(s => s == "").Count() <= 0)
                    {
                        _minSection = _tSection[0];
                        // A single value like "12" is used as both minimum and maximum; with more
                        // than one '-' the middle values are ignored.
                        _maxSection = _tSection[_tSection.Length - 1];

                        if (_dStyle >= Convert.ToDouble(_minSection, _ruleFormat) && _dStyle <= Convert.ToDouble(_maxSection, _ruleFormat))
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse failure on either side becomes one generic exception with the cause
                // kept as the inner exception.
                throw new Exception("The Size value is not valid.", ex);
            }
            return false;
        }


        #endregion

        /// <summary>
        /// The actions for a matched paragraph; all flags default to false and the strings default
        /// to empty, so attributes missing from the item leave them unset.
        /// </summary>
        public class CStyle
        {
            public bool Ignore { get; set; }
            public bool NewArticle { get; set; }
            public bool SubArticle { get; set; }

            public string Tag { get; set; }
            public bool AttachToArticle { get; set; }
            public bool AttachToImage { get; set; }
            public bool AttachToTable { get; set; }

            public string ScriptFunction { get; set; }

            public CStyle() {
                Ignore = false;
                NewArticle = false;
                SubArticle = false;

                Tag = string.Empty;
                AttachToArticle = false;
                AttachToImage = false;
                AttachToTable = false;

                ScriptFunction = string.Empty;
            }
        }
    }
}
