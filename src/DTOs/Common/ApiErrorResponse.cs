/*
 * Error body for JSON, whose Status and Message keep their default text when not set or absent
 * from the input.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.Common
{
    public class ApiErrorResponse
    {
        [JsonProperty("status")]
        public string Status { get; set; } = "UNKNOWN";

        [JsonProperty("message")]
        public string Message { get; set; } = "An error occurred.";
    }
}
