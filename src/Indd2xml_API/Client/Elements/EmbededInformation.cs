namespace Indd2xml_API.Client.Elements
{
    /// <summary>
    /// The object that holds a text, written on each of its paragraphs.
    /// </summary>
    public class EmbededInformation
    {
        public int ObjectId { get; set; }
        public string ObjectName { get; set; }
        public string AttachToImage { get; set; }
        public string AttachToTable { get; set; }
    }
}
