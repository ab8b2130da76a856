/*
 * Binds a search reply: a response wrapper with a status, a record count and a list of items, each
 * with an id, name, category, address and an x/y point.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class SearchResponse
    {
        /// <summary>
        /// Declared non-null but null when the JSON lacks a response key, and SearchResponse offers
        /// no null-safe shortcut the way GeocodingResponse does.
        /// </summary>
        [JsonProperty("response")]
        public SearchResult Response { get; set; } = null!;
    }

    public class SearchResult
    {
        /// <summary>
        /// UNKNOWN when the key is absent.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; } = "UNKNOWN";

        [JsonProperty("record")]
        public int RecordCount { get; set; }

        [JsonProperty("items")]
        public List<SearchItem>? Items { get; set; }
    }

    public class SearchItem
    {
        [JsonProperty("id")]
        public string? Id { get; set; }

        [JsonProperty("name")]
        public string? Name { get; set; }

        [JsonProperty("category")]
        public string? Category { get; set; }

        [JsonProperty("address")]
        public string? Address { get; set; }

        [JsonProperty("point")]
        public SearchPoint? Point { get; set; }
    }

    public class SearchPoint
    {
        [JsonProperty("x")]
        public double Longitude { get; set; }

        [JsonProperty("y")]
        public double Latitude { get; set; }
    }
}
