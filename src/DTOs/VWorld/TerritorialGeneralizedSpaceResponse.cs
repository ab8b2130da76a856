/*
 * Binds a feature collection of territorial generalized space records. Each feature adds bbox and
 * geometry_name to the shared id and geometry, and carries properties keyed by src_objectid,
 * manage_no and district code and name fields. Its keys match the city, mountain and plan space
 * DTOs.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class TerritorialGeneralizedSpaceResponse : SpatialDataResponse<TerritorialGeneralizedSpaceFeature>
    {
    }

    public class TerritorialGeneralizedSpaceFeature : SpatialFeature<TerritorialGeneralizedSpaceProperties>
    {
        [JsonProperty("bbox")]
        public List<double>? BoundingBox { get; set; }

        /// <summary>
        /// Starts as an empty string, so an absent key gives empty text, not null.
        /// </summary>
        [JsonProperty("geometry_name")]
        public string GeometryName { get; set; } = string.Empty;
    }

    public class TerritorialGeneralizedSpaceProperties
    {
        /// <summary>
        /// int with no ?, so an absent id reads as 0 and a JSON null throws.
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
