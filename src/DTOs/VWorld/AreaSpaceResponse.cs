using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    /// <summary>
    /// Parses the feature list returned by the AreaSpce endpoint.
    /// </summary>
    public class AreaSpaceResponse : SpatialDataResponse<AreaSpaceFeature>
    {
	}

	public class AreaSpaceFeature : SpatialFeature<AreaSpaceProperties>
	{
		/// <summary>
		/// Per-feature extent as a flat list of numbers, or null when the service omits it.
		/// </summary>
		[JsonProperty("bbox")]
		public List<double>? BoundingBox { get; set; }

		[JsonProperty("geometry_name")]
		public string GeometryName { get; set; } = string.Empty;
	}

	public class AreaSpaceProperties
	{
		[JsonProperty("src_objectid")]
		public int SourceObjectId { get; set; } // Object Unique Value

		[JsonProperty("manage_no")]
		public string? ManageNumber { get; set; } // Management Number

		/// <summary>
		/// Date fields are nullable so that missing values still parse; a value in a format
		/// Newtonsoft cannot read fails the whole response.
		/// </summary>
		[JsonProperty("last_updt_dt")]
		public DateTime? LastUpdateDate { get; set; } // Final Modification Date

		[JsonProperty("src_signgu_code")]
		public string? SourceSignguCode { get; set; } // Source Information Administrative District Code

		[JsonProperty("spfc_dstrc_code")]
		public string? SpecificDistrictCode { get; set; } // Special District Code (Classification Code)

		[JsonProperty("spfc_dstrc_code_nm")]
		public string? SpecificDistrictName { get; set; } // Defined Zone Name

		[JsonProperty("ntfc_de")]
		public DateTime? NotificationDate { get; set; } // Notification Date

		[JsonProperty("object_cn")]
		public string? ObjectContent { get; set; } // Subject Content

		[JsonProperty("job_refrn_cn")]
		public string? JobReferenceContent { get; set; } // Task Reference Content
	}
}
