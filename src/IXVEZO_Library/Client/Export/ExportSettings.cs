namespace IXVEZO_Library.Client.Export
{
    /// <summary>
    /// Quality of an exported picture.
    /// </summary>
    public enum ExportQualities
    {
        STANDARD
    }

    /// <summary>
    /// Colour space of an exported picture.
    /// </summary>
    public enum ExportColors
    {
        RGB
    }
}
