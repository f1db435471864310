/*
 * Describes a standard by title and subtitle within a standard group, with three bool flags and a
 * byte-array version.
 */
namespace Sydabex.Sync.Models.Responses.Standards
{
    public sealed class StandardResponse : BaseResponse
    {
        public string   StandardTitle { get; set; }

        public int      StandardGroupId { get; set; }

        public string   StandardSubtitle { get; set; }

        public bool     AssetRelated { get; set; }

        public bool     ApplyForce { get; set; }

        public bool     ApplyFit { get; set; }
        
        public byte[]   DataVersion { get; set; }
    }
}
