/*
 * Binds geocoding and reverse geocoding replies, each wrapped in a top-level response object.
 * GeocodingResponse exposes Status, Result and Refined as read-only shortcuts into that wrapper,
 * computed on each read and never set by deserialization. Coordinates come from the x and y keys
 * under the names Longitude and Latitude.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class GeocodingResponse
    {
        [JsonProperty("response")]
        public GeocodingServiceResponse Response { get; set; } = null!;

        public string Status => Response?.Status ?? "UNKNOWN";
        public GeocodingResultData? Result => Response?.Result;
        public GeocodingRefined? Refined => Response?.Refined;
    }

    public class GeocodingServiceResponse
    {
        [JsonProperty("status")]
        public string? Status { get; set; }

        [JsonProperty("result")]
        public GeocodingResultData? Result { get; set; }

        [JsonProperty("refined")]
        public GeocodingRefined? Refined { get; set; }
    }

    public class GeocodingResultData
    {
        [JsonProperty("point")]
        public GeocodingPoint? Point { get; set; }
    }

    public class GeocodingPoint
    {
        /// <summary>
        /// double, not double?: a point missing x or y reads as 0 rather than null.
        /// </summary>
        [JsonProperty("x")]
        public double Longitude { get; set; }

        [JsonProperty("y")]
        public double Latitude { get; set; }
    }

    public class GeocodingRefined
    {
        [JsonProperty("structure")]
        public GeocodingStructure? Structure { get; set; }
    }

    public class GeocodingStructure
    {
        [JsonProperty("level1")]
        public string? Level1 { get; set; }

        [JsonProperty("level2")]
        public string? Level2 { get; set; }

        [JsonProperty("level4LC")]
        public string? Level4LC { get; set; }

        [JsonProperty("level4AC")]
        public string? Level4AC { get; set; }

        [JsonProperty("level4L")]
        public string? Level4L { get; set; }

        [JsonProperty("level5")]
        public string? Level5 { get; set; }

        [JsonProperty("detail")]
        public string? Detail { get; set; }
    }

    // For reverse geocoding
    public class ReverseGeocodingResponse
    {
        /// <summary>
        /// Unlike GeocodingResponse, this wrapper has no shortcuts, so callers read Response.Status
        /// and Response.Results directly and must allow for Response being null.
        /// </summary>
        [JsonProperty("response")]
        public ReverseGeocodingServiceResponse Response { get; set; } = null!;
    }

    public class ReverseGeocodingServiceResponse
    {
        [JsonProperty("status")]
        public string? Status { get; set; }

        [JsonProperty("result")]
        public List<ReverseGeocodingResult>? Results { get; set; }
    }

    public class ReverseGeocodingResult
    {
        [JsonProperty("zipcode")]
        public string? Zipcode { get; set; }

        [JsonProperty("type")]
        public string? AddressType { get; set; }

        [JsonProperty("text")]
        public string? AddressText { get; set; }

        [JsonProperty("structure")]
        public GeocodingStructure? Structure { get; set; }
    }
}
