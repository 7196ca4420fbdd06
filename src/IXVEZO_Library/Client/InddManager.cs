using System;

namespace IXVEZO_Library.Client
{
    /// <summary>
    /// Helpers on the application's objects.
    /// </summary>
    public static class InddManager
    {
        /// <summary>
        /// What an export writes.
        /// </summary>
        public enum idExport
        {
            Graphics
        }

        #region Public Methods

        /// <summary>
        /// Unlocks the item and the groups that hold it, so that its contents can be read and
        /// changed; an object without a lock ends the walk.
        /// </summary>
        public static void UnlockParentItem(dynamic item)
        {
            try
            {
                while (item != null)
                {
                    if (item.Locked)
                    {
                        item.Locked = false;
                    }
                    item = item.Parent;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// "#RRGGBB" from three RGB values (0 to 255) or four CMYK values (0 to 100); any other
        /// count gives an empty string.
        /// </summary>
        public static string GetHexaColorFromCMYKorRGB(object[] color)
        {
            double red, green, blue;

            if (color.Length == 3)
            {
                red = Convert.ToDouble(color[0]);
                green = Convert.ToDouble(color[1]);
                blue = Convert.ToDouble(color[2]);
            }
            else if (color.Length == 4)
            {
                double black = 1 - Convert.ToDouble(color[3]) / 100;
                red = 255 * (1 - Convert.ToDouble(color[0]) / 100) * black;
                green = 255 * (1 - Convert.ToDouble(color[1]) / 100) * black;
                blue = 255 * (1 - Convert.ToDouble(color[2]) / 100) * black;
            }
            else
            {
                return string.Empty;
            }

            return string.Format("#{0:X2}{1:X2}{2:X2}", (int)Math.Round(red), (int)Math.Round(green), (int)Math.Round(blue));
        }

        /// <summary>
        /// Exports the item to the file in the format the parameters name (JPG when none are
        /// given).
        /// </summary>
        public static void ExportItem(InDesign.Document document, dynamic item, string fileName, idExport exportType, Indd2xml_API.Client.Export exportParameter = null)
        {
            var format = exportParameter == null ? Indd2xml_API.Client.Export.ExportFormats.JPG : exportParameter.ExportFormat;
            item.ExportFile(format.ToString(), fileName);
        }

        #endregion
    }
}
