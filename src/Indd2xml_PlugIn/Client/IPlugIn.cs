using Indd2xml_API.Client;

namespace Indd2xml_PlugIn.Client
{
    /// <summary>
    /// What a plug-in found by PlugIn.LoadPlugIns implements.
    /// </summary>
    public interface IPlugIn
    {
        /// <summary>
        /// The PlugIn object that handed the plug-in out.
        /// </summary>
        PlugIn Host { get; set; }
    }
}
