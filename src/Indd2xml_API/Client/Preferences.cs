namespace Indd2xml_API.Client
{
    /// <summary>
    /// The settings the steps read: the user's settings file and the global ones.
    /// </summary>
    public class Preferences
    {
        public SpecificSettings UserPreferences { get; set; }
        public GlobalPreferences GlobalPreferences { get; set; }

        public Preferences()
        {
            UserPreferences = new SpecificSettings();
            GlobalPreferences = new GlobalPreferences();
        }
    }

    public class GlobalPreferences
    {
        /// <summary>
        /// With this set, the extraction writes only the style and font of each range, no text.
        /// </summary>
        public bool UseMelody { get; set; }
    }
}
