// Stand-in for the ShareFile API client (not served): the model types 017 uses.
namespace ShareFile.Api.Models
{
    public enum UploadMethod
    {
        Standard
    }

    public class ShareAlias
    {
        public string Id { get; set; }

        public string Email { get; set; }
    }
}

namespace ShareFile.Api.Client.Exceptions
{
    public class ODataException : System.Exception
    {
    }
}
