using System;
using System.Globalization;
using System.IO;
using Indd2xml_API.Client;
using Xunit;
using static Indd2xml_API.Tests.Helpers;

namespace Indd2xml_API.Tests
{
    public class StyleRulesTests
    {
        private static CStyles Rules(string items)
        {
            var styles = new CStyles(Log);
            Assert.True(styles.OpenStyleDefs(Write(NewFolder(), "rules.xml", "<Items>" + items + "</Items>")));
            return styles;
        }

        [Fact]
        public void GetStyleDefs_FirstMatchingItemWinsWithItsFlagsTagAndFunction()
        {
            CStyles styles = Rules("<Item ParaStyle='head' FontName='arial' NewArticle='true' Tag='Head' Function='OnHead'/><Item ParaStyle='Head' Tag='Second'/>");

            CStyles.CStyle style = styles.GetStyleDefs("SubHeadline", "[None]", "Bold", "24", "Arial Black");

            Assert.Equal("Head", style.Tag);
            Assert.Equal("OnHead", style.ScriptFunction);
            Assert.True(style.NewArticle);
            Assert.False(style.Ignore || style.SubArticle || style.AttachToArticle || style.AttachToImage || style.AttachToTable);
            Assert.Equal("Second", styles.GetStyleDefs("Headline", "", "", "10", "Minion").Tag);
            Assert.Null(styles.GetStyleDefs("Body", "", "", "10", "Minion"));
            Assert.Equal("Caption", Rules("<Item ParaStyle='legende' Tag='Caption'/>").GetStyleDefs("Légende photo", "", "", "8", "").Tag);
        }

        [Fact]
        public void GetStyleDefs_RegExAndFontSizeRangesSelect()
        {
            CStyles styles = Rules("<Item ParaStyle='^Body$' CharStyle='*' UseRegEx='true' FontSize='8-10;12' Tag='Body'/>");

            Assert.Equal("Body", styles.GetStyleDefs("body", "Lead", "", "9", "").Tag);
            Assert.Equal("Body", styles.GetStyleDefs("Body", "", "", "12", "").Tag);
            Assert.Null(styles.GetStyleDefs("Body", "", "", "11", ""));
            Assert.Null(styles.GetStyleDefs("BodyText", "", "", "9", ""));

            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                Assert.Equal("Small", Rules("<Item FontSize='8.5-9' Tag='Small'/>").GetStyleDefs("", "", "", "8.7", "").Tag);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OpenStyleDefs_FileThatDoesNotExistReturnsFalse()
        {
            Assert.False(new CStyles(Log).OpenStyleDefs(Path.Combine(NewFolder(), "missing.xml")));
        }

        [Fact]
        public void GetStyleDefs_FontSizeThatIsNotANumberThrows()
        {
            CStyles styles = Rules("<Item FontSize='8-10'/>");

            Exception exception = Assert.Throws<Exception>(() => styles.GetStyleDefs("Body", "", "", "large", ""));
            Assert.Equal("The Size value is not valid.", exception.Message);
        }
    }
}
