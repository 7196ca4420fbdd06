namespace Indd2xml_API.Client
{
    /// <summary>
    /// The document's view settings as they were before SetPreferences changed them.
    /// </summary>
    public class PreferencesDocument
    {
        public InDesign.idMeasurementUnits DocHorizontalUnits { get; set; }
        public InDesign.idMeasurementUnits DocVerticalUnits { get; set; }
        public InDesign.idRulerOrigin DocRulerOrigine { get; set; }
        public object ZeroPoint { get; set; }
        public bool IsGuidesLocked { get; set; }
    }
}
