/*
 * Holds the settings for a picture export. JPG and ExportAll are the only format and range choices
 * declared here, while ExportColors and ExportQualities are not declared in this class.
 */
using IXVEZO_Library.Client.Export;

namespace Indd2xml_API.Client
{
    /// <summary>
    /// The parameters of a picture export.
    /// </summary>
    public class Export
    {
        public enum ExportFormats
        {
            JPG
        }

        public enum ExportRanges
        {
            ExportAll
        }

        public ExportColors ExportColor { get; set; }
        public ExportFormats ExportFormat { get; set; }
        public ExportQualities ExportQuality { get; set; }
        public ExportRanges ExportRange { get; set; }
        public int ExportResolution { get; set; }
        public bool ExportSpread { get; set; }
    }
}
