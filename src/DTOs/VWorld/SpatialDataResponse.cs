/*
 * Defines the shared feature-collection shape the spatial DTOs inherit: the response fixes the
 * feature type, SpatialFeatureBase carries id and geometry, and SpatialFeature adds typed
 * properties. Features, Geometry and Coordinates start empty, so an absent key leaves an empty
 * value rather than null.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class SpatialDataResponse<TFeature> where TFeature : SpatialFeatureBase
    {
        [JsonProperty("type")]
        public string Type { get; set; } = string.Empty;

        [JsonProperty("features")]
        public List<TFeature> Features { get; set; } = new List<TFeature>();

        [JsonProperty("totalFeatures")]
        public int TotalFeatures { get; set; }

        [JsonProperty("numberMatched")]
        public int NumberMatched { get; set; }

        [JsonProperty("numberReturned")]
        public int NumberReturned { get; set; }

        [JsonProperty("bbox")]
        public List<double>? BoundingBox { get; set; }
    }

    public abstract class SpatialFeatureBase
    {
        [JsonProperty("id")]
        public string Id { get; set; } = string.Empty;

        [JsonProperty("geometry")]
        public SpatialGeometry Geometry { get; set; } = new SpatialGeometry();
    }

    public class SpatialFeature<TProperties> : SpatialFeatureBase
    {
        /// <summary>
        /// required is enforced only by the compiler at object initializers, and deserialization
        /// does not check it, so feature JSON without properties can still leave this null.
        /// </summary>
        [JsonProperty("properties")]
        public required TProperties Properties { get; set; }
    }

    public class SpatialGeometry
    {
        [JsonProperty("type")]
        public string Type { get; set; } = "MultiPolygon";

        /// <summary>
        /// Four nesting levels fit MultiPolygon coordinates: polygons, their rings, ring positions,
        /// and each position's numbers.
        /// </summary>
        [JsonProperty("coordinates")]
        public List<List<List<List<double>>>> Coordinates { get; set; } = new List<List<List<List<double>>>>();
    }
}
