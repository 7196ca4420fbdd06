namespace Indd2xml_API.Client
{
  public partial class ExtractContent
  {
  }
}
