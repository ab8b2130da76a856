/*
 * Binds a feature collection whose features add their own bbox and geometry_name keys to the
 * shared id and geometry, with CitySpaceProperties as each feature's properties. Its properties
 * match the mountain and territorial space DTOs key for key.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class CitySpaceResponse : SpatialDataResponse<CitySpaceFeature>
    {
    }

    public class CitySpaceFeature : SpatialFeature<CitySpaceProperties>
    {
        [JsonProperty("bbox")]
        public List<double>? BoundingBox { get; set; }

        [JsonProperty("geometry_name")]
        public string GeometryName { get; set; } = string.Empty;
    }

    public class CitySpaceProperties
    {
        /// <summary>
        /// Plain int, not int?: a missing key leaves 0, and an explicit JSON null makes
        /// Newtonsoft.Json throw because null cannot convert to int.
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
