/*
 * Binds land use features whose properties are flat strings; the features add bbox and
 * geometry_name to the shared id and geometry. Keys used in the other land DTOs appear here under
 * different property names, so matching fields across DTOs must go by the attribute key, not the
 * C# name.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class LandUseResponse : SpatialDataResponse<LandUseFeature>
    {
    }

    public class LandUseFeature : SpatialFeature<LandUseProperties>
    {
        [JsonProperty("bbox")]
        public List<double>? BoundingBox { get; set; }

        [JsonProperty("geometry_name")]
        public string GeometryName { get; set; } = string.Empty;
    }

    public class LandUseProperties
    {
        [JsonProperty("pnu")]
        public string? ParcelNumber { get; set; }

        [JsonProperty("ld_cpsg_code")]
        public string? LandCadastralCode { get; set; }

        [JsonProperty("ld_emd_li_code")]
        public string? AdministrativeCode { get; set; }

        [JsonProperty("regstr_se_code")]
        public string? RegistrationTypeCode { get; set; }

        [JsonProperty("mnnm")]
        public string? MainNumber { get; set; }

        [JsonProperty("slno")]
        public string? SubNumber { get; set; }

        [JsonProperty("lnm_lndcgr_smbol")]
        public string? LandCategorySymbol { get; set; }

        /// <summary>
        /// Each list key is read as one string, not a JSON array, and the class does not split it
        /// into entries.
        /// </summary>
        [JsonProperty("prpos_area_dstrc_code_list")]
        public string? PurposeAreaDistrictCodeList { get; set; }

        [JsonProperty("prpos_area_dstrc_nm_list")]
        public string? PurposeAreaDistrictNameList { get; set; }

        [JsonProperty("cnflc_at_list")]
        public string? ConflictStatusList { get; set; }

        [JsonProperty("cnflc_at_nm_list")]
        public string? ConflictStatusNameList { get; set; }

        /// <summary>
        /// A string here, unlike the DateTime? for the same key in the land characteristics and
        /// cadastral DTOs.
        /// </summary>
        [JsonProperty("frst_regist_dt")]
        public string? FirstRegistrationDate { get; set; }

        [JsonProperty("src_signgu_code")]
        public string? SourceSignguCode { get; set; }
    }
}
