/*
 * Holds the properties object of one building record as Newtonsoft.Json reads it. Each property is
 * bound to a fixed snake_case JSON key by its attribute. Every member is nullable, so a key that
 * is absent or null leaves that member null instead of failing. Counts are int?, areas, heights
 * and ratios are double?, and codes, identifiers and dates stay strings, so no date parsing or
 * code lookup happens here. Nothing in the class checks values or links one property to another.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class BuildingProperties
    {
        [JsonProperty("gis_idntfc_no")]
        public string? GisIdntfcNo { get; set; }

        [JsonProperty("buld_nm")]
        public string? BuildingName { get; set; }

        [JsonProperty("buld_dong_nm")]
        public string? BuildingDongName { get; set; }

        /// <summary>
        /// Nullable int: only an absent or null value gives null, and a value that cannot be
        /// converted to int makes deserialization throw.
        /// </summary>
        [JsonProperty("ground_floor_co")]
        public int? GroundFloorCount { get; set; }

        [JsonProperty("undgrnd_floor_co")]
        public int? UndergroundFloorCount { get; set; }

        [JsonProperty("pnu")]
        public string? Pnu { get; set; }

        /// <summary>
        /// The prefixed area, height and ratio keys sit beside the short keys ar, totar, plot_ar
        /// and hg further down. Each JSON key fills its own property, and the class never copies
        /// one into the other.
        /// </summary>
        [JsonProperty("buld_bildng_ar")]
        public double? BuildingArea { get; set; }

        [JsonProperty("buld_totar")]
        public double? TotalBuildingArea { get; set; }

        [JsonProperty("buld_plot_ar")]
        public double? BuildingPlotArea { get; set; }

        [JsonProperty("buld_hg")]
        public double? BuildingHeight { get; set; }

        [JsonProperty("strct_code")]
        public string? StructureCode { get; set; }

        [JsonProperty("main_prpos_code")]
        public string? MainPurposeCode { get; set; }

        [JsonProperty("btl_rt")]
        public double? BuildingToLandRatio { get; set; }

        [JsonProperty("measrmt_rt")]
        public double? MeasurementRatio { get; set; }

        [JsonProperty("buld_idntfc_no")]
        public string? BuildingId { get; set; }

        /// <summary>
        /// Dates arrive and stay as strings in whatever format the source sends. Unlike the
        /// cadastral DTO, nothing here parses them, so a malformed date cannot fail
        /// deserialization.
        /// </summary>
        [JsonProperty("use_confm_de")]
        public string? UseConfirmationDate { get; set; }

        [JsonProperty("agbldg_se_code")]
        public string? AggregateBuildingCode { get; set; }

        [JsonProperty("buld_knd_code")]
        public string? BuildingKindCode { get; set; }

        [JsonProperty("upper_buld_idntfc_no")]
        public string? UpperBuildingId { get; set; }

        [JsonProperty("rdnmadr_code")]
        public string? RoadNameAddressCode { get; set; }

        [JsonProperty("rdnmadr_emd_li_code")]
        public string? RoadNameEmdLiCode { get; set; }

        [JsonProperty("rdnmadr_undgrnd_code")]
        public string? RoadNameUndergroundCode { get; set; }

        /// <summary>
        /// These numbers are kept as strings: a JSON number is read into its text form, and text is
        /// kept unchanged.
        /// </summary>
        [JsonProperty("rdnmadr_mnnm")]
        public string? RoadNameMainNumber { get; set; }

        [JsonProperty("rdnmadr_slno")]
        public string? RoadNameSubNumber { get; set; }

        [JsonProperty("buld_mpat_se_code")]
        public string? BuildingMapAttributeCode { get; set; }

        [JsonProperty("frst_regist_dt")]
        public string? FirstRegistrationDate { get; set; }

        [JsonProperty("prmisn_de")]
        public string? PermissionDate { get; set; }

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

        [JsonProperty("tot_parkng_co")]
        public int? TotalParkingCount { get; set; }

        [JsonProperty("tot_prkplce_ar")]
        public double? TotalParkingArea { get; set; }

        [JsonProperty("src_signgu_code")]
        public string? SourceDistrictCode { get; set; }

        /// <summary>
        /// Unlike the object id in the space property DTOs, this one is int?, so a missing or null
        /// id gives null instead of 0 or an error.
        /// </summary>
        [JsonProperty("src_objectid")]
        public int? SourceObjectId { get; set; }

        [JsonProperty("buld_prpos_code")]
        public string? BuildingPurposeCode { get; set; }

        [JsonProperty("ar")]
        public double? Area { get; set; }

        [JsonProperty("totar")]
        public double? TotalArea { get; set; }

        [JsonProperty("plot_ar")]
        public double? PlotArea { get; set; }

        [JsonProperty("hg")]
        public double? Height { get; set; }

        [JsonProperty("violt_bild")]
        public string? ViolationBuilding { get; set; }

        [JsonProperty("refrn_systm_cntc_no")]
        public string? ReferenceSystemContactNumber { get; set; }

        [JsonProperty("last_updt_dt")]
        public string? LastUpdateDate { get; set; }

        [JsonProperty("dong_nm")]
        public string? DongName { get; set; }

        [JsonProperty("data_creat_change_de")]
        public string? DataCreationChangeDate { get; set; }
    }
}
