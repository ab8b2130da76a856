using Cynorex.Core.DTOs.VWorld;
using Newtonsoft.Json;

namespace Cynorex.Core.Services.VWorld
{
    public class GeocodingService
    {
        private readonly VWorldApiService _apiService;

        // dependency injection constructor
        public GeocodingService(VWorldApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// addressType: "ROAD" (도로명주소) or "PARCEL" (지번주소)
        /// coordinateSystem: e.g. "EPSG:4326" (WGS84)
        /// </summary>
        public async Task<(double Longitude, double Latitude, string PNU)> GetCoordinatesAsync(string address, string addressType = "PARCEL", string coordinateSystem = "EPSG:4326")
        {
            if (string.IsNullOrWhiteSpace(address))
                throw new ArgumentException("❌ Address cannot be empty.", nameof(address));

            var query = $"service=address&request=getCoord&version=2.0&type={addressType}&address={Uri.EscapeDataString(address)}&crs={coordinateSystem}";

            var response = await _apiService.CallApiAsync<GeocodingResponse>(GetBaseUrl(), "req/address", query);

            if (!IsResponseValid(response))
                throw new Exception($"❌ Geocoding API request failed for address: {address}");

            var longitude = response.Response.Result.Point.Longitude;
            var latitude = response.Response.Result.Point.Latitude;

            // Road addresses need a second reverse lookup to get a parcel structure; parcel
            // lookups already carry it in the refined result.
            var pnu = addressType == "ROAD"
                ? await GetPNUFromCoordinates(longitude, latitude, coordinateSystem)
                : GeneratePNU(response.Response.Refined?.Structure);

            return (longitude, latitude, pnu);
        }

        private string GeneratePNU(GeocodingStructure structure)
        {
            // Prefers Level4LC, then Level4AC, and returns "UNKNOWN" when both are null or the
            // structure is missing. The lot number in Level5 ("31", "1-68", "산 12-3") completes
            // the 19-digit PNU: the code, 2 for a mountain (산) lot or else 1, then the main and
            // sub numbers in four digits each; with no lot number the code alone is returned.
            var code = structure?.Level4LC ?? structure?.Level4AC;
            if (code == null || string.IsNullOrWhiteSpace(structure!.Level5))
                return code ?? "UNKNOWN";
            var lot = structure.Level5.Trim();
            var numbers = lot.TrimStart('산', ' ').Split('-');
            return $"{code}{(lot.StartsWith('산') ? 2 : 1)}{numbers[0].PadLeft(4, '0')}{(numbers.Length > 1 ? numbers[1] : "").PadLeft(4, '0')}";
        }

        private async Task<string> GetPNUFromCoordinates(double longitude, double latitude, string coordinateSystem)
        {
            var query = FormattableString.Invariant($"service=address&request=getAddress&version=2.0&crs={coordinateSystem}&point={longitude},{latitude}&type=PARCEL");

            var response = await _apiService.CallApiAsync<ReverseGeocodingResponse>(GetBaseUrl(), "req/address", query);

            // Uses only the first reverse-geocoding result; a failed or empty call yields
            // "UNKNOWN" instead of throwing.
            return GeneratePNU(response?.Response?.Results?.FirstOrDefault()?.Structure);
        }

        private static bool IsResponseValid(GeocodingResponse response)
        {
            return response?.Response?.Status == "OK" && response.Response.Result?.Point != null;
        }

        // VWORLD_BASE_URL, else the public server; SpatialDataService builds on it too.
        internal static string GetBaseUrl()
        {
            return Environment.GetEnvironmentVariable("VWORLD_BASE_URL") ?? "https://api.vworld.kr";
        }
    }
}
