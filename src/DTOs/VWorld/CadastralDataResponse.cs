/*
 * Binds a cadastral feature collection response. The two empty subclasses only fix the generic
 * types, so Features holds CadastralFeature items whose Properties are CadastralProperties.
 * Property names copy the JSON keys as they stand.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class CadastralDataResponse : SpatialDataResponse<CadastralFeature>
    {
    }

    public class CadastralFeature : SpatialFeature<CadastralProperties>
    {
    }

    public class CadastralProperties
    {
        [JsonProperty("pnu")]
        public string? Pnu { get; set; }

        [JsonProperty("lnm_lndcgr_smbol")]
        public string? LnmLndcgrSmbol { get; set; }

        [JsonProperty("issu_confm_code")]
        public string? IssuConfmCode { get; set; }

        [JsonProperty("src_objectid")]
        public int? SrcObjectId { get; set; }

        [JsonProperty("src_ld_cpsg_code")]
        public string? SrcLdCpsgCode { get; set; }

        [JsonProperty("ld_cpsg_code")]
        public string? LdCpsgCode { get; set; }

        [JsonProperty("ld_emd_li_code")]
        public string? LdEmdLiCode { get; set; }

        [JsonProperty("regstr_se_code")]
        public string? RegstrSeCode { get; set; }

        [JsonProperty("mnnm")]
        public string? Mnnm { get; set; }

        [JsonProperty("slno")]
        public string? Slno { get; set; }

        /// <summary>
        /// Unlike most date fields in these DTOs, these two are DateTime?, so Newtonsoft.Json
        /// parses the JSON text into a date, and text it cannot parse makes deserialization throw.
        /// </summary>
        [JsonProperty("frst_regist_dt")]
        public DateTime? FrstRegistDt { get; set; }

        [JsonProperty("last_updt_dt")]
        public DateTime? LastUpdtDt { get; set; }

        [JsonProperty("src_signgu_code")]
        public string? SrcSignguCode { get; set; }
    }
}
