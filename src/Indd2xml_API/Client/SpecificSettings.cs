/*
 * Holds per-job preferences serialized under an XML root named PREFS: the plug-in name and script
 * hook names, the input folder and file pattern, the export folder with thumbnail, resolution,
 * quality and colour options, and layer and style filters. Three getters repair bad stored values
 * on read and write the repair back into the backing field, so their setters accept anything.
 */
using IXVEZO_Library.Client.Export;
using System.Xml.Serialization;
using System;

namespace Indd2xml_API.Client {
    [XmlRoot("PREFS")]
    public class SpecificSettings {

        public string PlugInName { get; set; }
        public string ScriptCode { get; set; }
        public string BeforeProcessFileFunc { get; set; }
        public string AfterProcessFileFunc { get; set; }
        public string AfterRebuiltFunc { get; set; }
        public string ImageProcessFunc { get; set; }
        public string StoryProcessFunc { get; set; }
        
        public string InputFolder { get; set; }
        public string FileRegExpr { get; set; }
        public bool SaveXmlTree { get; set; }

        public string ExportFolder { get; set; }
        public bool CreatePictureOfTable { get; set; }
        public bool CreateThumbnail { get; set; }
        public bool CroppedThumbnail { get; set; }
        public bool CreatePageThumbnail { get; set; }
        /// <summary>
        /// Plain int with no range check, unlike Resolution.
        /// </summary>
        public int ExportFormat { get; set; }

        private int resolution;
        public int Resolution { 
            get {
                // The check runs on read, not write: 300 stays 300, while 0 (the unset default) or
                // 3000 become 72.
                if (resolution < 72 || resolution > 2400) {
                    resolution = 72;
                }
                return resolution;
            }
            set {
                resolution = value;
            }
        }

        private ExportQualities _quality;
        public ExportQualities Quality {
            get {
                // A value that names no member, such as (ExportQualities)99, falls back to
                // STANDARD.
                if (!Enum.IsDefined(typeof(ExportQualities), _quality)) {
                    _quality = ExportQualities.STANDARD;
                }
                return _quality;
            }
            set {
                _quality = value;
            }
        }

        private ExportColors _colour;
        public ExportColors Colour {
            get {
                // Same repair as Quality, falling back to RGB.
                if (!Enum.IsDefined(typeof(ExportColors), _colour)) {
                    _colour = ExportColors.RGB;
                }
                return _colour;
            }
            set {
                _colour = value;
            }
        }

        public bool RemoveHidenLayer { get; set; }
        public bool ExportTextPosition { get; set; }
        public bool ExportMasterInformation { get; set; }

        public bool HideXmlTree { get; set; }
        
        public string FilterRegularExpression { get; set; }
        public string ExcludeLayer { get; set; }
        public string StyleFileName { get; set; }
        
        public int ColCount { get; set; }
        public bool CheckSpecialChar { get; set; }
        public bool UseColorFrame { get; set; }
        public string TagsFileName { get; set; }

    }
}
