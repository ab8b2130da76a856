/*
 * Binds land characteristic features: each LandFeature adds a bbox list to the shared id and
 * geometry and carries LandProperties. Many properties come as a code paired with a _nm key. Each
 * pair is bound to two separate strings with nothing tying them together. The parcel area
 * (double?) and the first registration date (DateTime?) are the only non-string properties.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class LandCharacteristicsResponse : SpatialDataResponse<LandFeature>
    {
    }

    public class LandFeature : SpatialFeature<LandProperties>
    {
        [JsonProperty("bbox")]
        public List<double>? BoundingBox { get; set; }
    }

    public class LandProperties
    {
        [JsonProperty("pnu")]
        public string? Pnu { get; set; }

        /// <summary>
        /// Two different keys, ld_cpsg_code and lndcgr_code, land in LandCategoryCode and
        /// LandCategoryCode1. The names are close, but the values are read independently.
        /// </summary>
        [JsonProperty("ld_cpsg_code")]
        public string? LandCategoryCode { get; set; }

        [JsonProperty("ld_emd_li_code")]
        public string? LandEmdLiCode { get; set; }

        [JsonProperty("regstr_se_code")]
        public string? RegistrationTypeCode { get; set; }

        [JsonProperty("mnnm")]
        public string? MainNumber { get; set; }

        [JsonProperty("slno")]
        public string? SubNumber { get; set; }

        [JsonProperty("lnm_lndcgr_smbol")]
        public string? LandUseSymbol { get; set; }

        /// <summary>
        /// Year and month stay strings, so they are neither range-checked nor combined into a date.
        /// </summary>
        [JsonProperty("stdr_year")]
        public string? StandardYear { get; set; }

        [JsonProperty("stdr_mt")]
        public string? StandardMonth { get; set; }

        [JsonProperty("lndcgr_code")]
        public string? LandCategoryCode1 { get; set; }

        [JsonProperty("lndcgr_code_nm")]
        public string? LandCategoryName1 { get; set; }

        [JsonProperty("lndpcl_ar")]
        public double? LandParcelArea { get; set; }

        [JsonProperty("prpos_area_1")]
        public string? PurposeArea1 { get; set; }

        [JsonProperty("prpos_area_1_nm")]
        public string? PurposeArea1Name { get; set; }

        [JsonProperty("prpos_area_2")]
        public string? PurposeArea2 { get; set; }

        [JsonProperty("prpos_area_2_nm")]
        public string? PurposeArea2Name { get; set; }

        [JsonProperty("lad_use_sittn")]
        public string? LandUseSituation { get; set; }

        [JsonProperty("lad_use_sittn_nm")]
        public string? LandUseSituationName { get; set; }

        [JsonProperty("tpgrph_hg_code")]
        public string? TopographyHeightCode { get; set; }

        [JsonProperty("tpgrph_hg_code_nm")]
        public string? TopographyHeightCodeName { get; set; }

        [JsonProperty("tpgrph_frm_code")]
        public string? TopographyFormCode { get; set; }

        [JsonProperty("tpgrph_frm_code_nm")]
        public string? TopographyFormCodeName { get; set; }

        [JsonProperty("road_side_code")]
        public string? RoadSideCode { get; set; }

        [JsonProperty("road_side_code_nm")]
        public string? RoadSideCodeName { get; set; }

        /// <summary>
        /// Parsed into DateTime? by Newtonsoft.Json: a missing or null value gives null, while text
        /// that is not a readable date makes deserialization throw.
        /// </summary>
        [JsonProperty("frst_regist_dt")]
        public DateTime? FirstRegisteredDate { get; set; }
    }
}
