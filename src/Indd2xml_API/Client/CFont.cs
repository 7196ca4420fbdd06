/*
 * Holds the character formatting of a text run (position, strike, underline, font name and style,
 * capitalization, size, colour), starting from empty strings, false, zero and a size of 10.
 */
using System;
using System.Drawing;

namespace Indd2xml_API.Client
{
    public class CFont
    {
        private string styleName;

        public string Position { get; set; }
        public double Strike { get; set; }
        public bool Underline { get; set; }
        public string Name { get; set; }
        public string Style
        {
            get { return styleName; }
            // Spaces become underscores, so "Bold Italic" is stored as "Bold_Italic"; assigning
            // null throws here.
            set { styleName = value.Replace(" ", "_"); }
        }
        public string Capitalization { get; set; }
        public double Size { get; set; }
        public string Color { get; set; }

        public object[] ColorValue { get; set; }

        public CFont()
        {
            Position = string.Empty;
            Strike = 0;
            Underline = false;
            Name = string.Empty;
            Style = string.Empty;
            Capitalization = string.Empty;
            Size = 10F;
            Color = string.Empty;
            ColorValue = null;
        }
    }
}
