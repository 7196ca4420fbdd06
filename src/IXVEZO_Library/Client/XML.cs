using System.Xml;

namespace IXVEZO_Library.Client
{
    /// <summary>
    /// Reads attributes of XML elements.
    /// </summary>
    public static class XML
    {
        /// <summary>
        /// The attribute's value, empty when the element does not carry it.
        /// </summary>
        public static string GetAttribute(string name, XmlElement element)
        {
            return element.GetAttribute(name);
        }

        /// <summary>
        /// True only when the attribute reads as true; absent or not a boolean gives false.
        /// </summary>
        public static bool GetAttributeToBool(string name, XmlElement element)
        {
            bool value;
            return bool.TryParse(GetAttribute(name, element), out value) && value;
        }
    }
}
