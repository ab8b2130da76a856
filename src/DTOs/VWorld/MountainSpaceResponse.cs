/*
 * Binds a mountain space feature collection: features add bbox and geometry_name to the shared id
 * and geometry, and carry MountainSpaceProperties. Its keys are the same as the city and
 * territorial space DTOs, but the types are separate, so a change to one is not picked up by the
 * others.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class MountainSpaceResponse : SpatialDataResponse<MountainSpaceFeature>
    {
    }

    public class MountainSpaceFeature : SpatialFeature<MountainSpaceProperties>
    {
        [JsonProperty("bbox")]
        public List<double>? BoundingBox { get; set; }

        [JsonProperty("geometry_name")]
        public string GeometryName { get; set; } = string.Empty;
    }

    public class MountainSpaceProperties
    {
        /// <summary>
        /// Defaults to 0 when absent, and a JSON null here cannot convert to int and makes
        /// deserialization throw.
        /// </summary>
        [JsonProperty("src_objectid")]
        public int SourceObjectId { get; set; }

        [JsonProperty("manage_no")]
        public string? ManageNumber { get; set; }

        [JsonProperty("last_updt_dt")]
        public string? LastUpdateDate { get; set; }

        [JsonProperty("src_signgu_code")]
        public string? SourceSignguCode { get; set; }

        [JsonProperty("spfc_dstrc_code")]
        public string? SpecificDistrictCode { get; set; }

        [JsonProperty("spfc_dstrc_code_nm")]
        public string? SpecificDistrictName { get; set; }

        [JsonProperty("ntfc_de")]
        public string? NotificationDate { get; set; }

        [JsonProperty("object_cn")]
        public string? ObjectContent { get; set; }

        [JsonProperty("job_refrn_cn")]
        public string? JobReferenceContent { get; set; }
    }
}
