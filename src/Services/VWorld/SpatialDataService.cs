/*
 * Fetches spatial feature layers through VWorldApiService and returns them as a typed response.
 * The caller names a data type, and DataMappings supplies that type's allowed layers and endpoint
 * stem. BuildQueryString and FormatBbox turn the chosen layer, box and paging values into a WMS or
 * WFS query, and the request goes to the '/ned' path under the geocoding base URL. An unknown data
 * type, an exception while building or sending the request, or a response with no features each
 * give a new empty T rather than null, so callers cannot tell these cases from an area that holds
 * no features.
 */
using Cynorex.Core.DTOs.VWorld;

namespace Cynorex.Core.Services.VWorld
{
    public class SpatialDataService
    {
        private readonly VWorldApiService _apiService;
        /// <summary>
        /// Recomputed on each access, so it follows the VWORLD_BASE_URL value that
        /// GeocodingService.GetBaseUrl reads at call time.
        /// </summary>
        private static string BaseUrl => GeocodingService.GetBaseUrl() + "/ned"; // API base URL

        public SpatialDataService(VWorldApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// The new() constraint lets each fallback path return an empty T. maxFeatures and pnu only
        /// shape WFS queries, and width and height only shape WMS ones.
        /// </summary>
        public async Task<T> FetchSpatialDataAsync<T, TFeature>(string dataType, string bbox, string? layer = null, string srsName = "EPSG:4326", int maxFeatures = 1000, string serviceType = "WFS", int width = 256, int height = 256, string? pnu = null)
        where T : SpatialDataResponse<TFeature>, new()
        where TFeature : SpatialFeatureBase
        {
            // Keys are matched with the dictionary's default case-sensitive comparer, so
            // "areaspce" finds nothing and returns an empty T without any network call.
            if (!DataMappings.TryGetValue(dataType, out var config))
                return new T();

            var (layers, endpoint) = config;
            // A missing layer, or one not listed for this data type, falls back to the first
            // entry: "AreaSpce" with layer "dt_d999" queries "dt_d013".
            var validLayer = (!string.IsNullOrEmpty(layer) && layers.Contains(layer)) ? layer : layers.First();

            try
            {
                // Built inside the try so that the ArgumentException FormatBbox throws on a
                // malformed box also ends in an empty T.
                var query = BuildQueryString(serviceType, validLayer, bbox, srsName, maxFeatures, width, height, pnu);

                // The endpoint stem gets a "wfs/" prefix and a "WFS" suffix, so "getAreaSpce"
                // becomes "wfs/getAreaSpceWFS". CallApiAsync returns null instead of throwing when
                // the request or the JSON parsing fails, hence the null check below.
                var response = await _apiService.CallApiAsync<T>(BaseUrl, $"wfs/{endpoint}WFS", query);

                // A null response, a null feature list and an empty list all end in the same empty
                // result.
                if (response?.Features == null || response.Features.Count == 0)
                {
                    return new T();
                }
                else
                {
                    return response;
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed without logging.
                return new T(); // exception handling
            }
        }

        private static string BuildQueryString(string serviceType, string typename, string bbox, string srsName, int maxFeatures, int width, int height, string? pnu)
        {
            string query;
            // serviceType is compared upper-cased, so "wms" also selects WMS, and any other value
            // builds a WFS query.
            if (serviceType.ToUpper() == "WMS")
            {
                // WMS always carries the box and never the pnu, and maxFeatures is not sent.
                query = $"service=WMS&request=GetMap&version=1.3.0&layers={typename}&styles=" +
                        $"&crs={srsName}&bbox={FormatBbox(bbox, srsName)}&width={width}&height={height}&format=image/png&transparent=true&exceptions=text/xml&bgcolor=0xFFFFFF";
            }
            else // Default to WFS
            {
                query = $"service=WFS&request=GetFeature&version=1.1.0&typename={typename}&srsName={srsName}&maxFeatures={maxFeatures}&output=application/json&exceptions=text/xml";
                
                // With a pnu the bbox is left out and never passed to FormatBbox, so a malformed
                // bbox only throws when no pnu is given.
                if (!string.IsNullOrEmpty(pnu))
                {
                    query += $"&pnu={pnu}"; // pnu functions like filter
                }
                else
                {
                    query += $"&bbox={FormatBbox(bbox, srsName)}";
                }
            }

            return query;
        }

        /// <summary>
        /// Only the comma count is checked and the parts are not parsed as numbers. The srsName
        /// comparison is exact, so "epsg:4326" is passed through unswapped.
        /// </summary>
        private static string FormatBbox(string bbox, string srsName)
        {
            var bboxValues = bbox.Split(',');
            if (bboxValues.Length != 4)
                throw new ArgumentException($"Invalid BBOX format: {bbox}");

            // If using EPSG:4326, swap X, Y (lat, lon)
            if (srsName == "EPSG:4326")
            {
                // Swaps each x,y pair: "126.9,37.5,127.0,37.6" becomes "37.5,126.9,37.6,127.0".
                return $"{bboxValues[1]},{bboxValues[0]},{bboxValues[3]},{bboxValues[2]}";
            }

            return bbox;
        }

        /// <summary>
        /// Maps each data type key to its allowed layer names and endpoint stem. The first layer in
        /// each list is the default FetchSpatialDataAsync falls back to, so every list must stay
        /// non-empty.
        /// </summary>
        private static readonly Dictionary<string, (List<string> Layers, string Endpoint)> DataMappings = new()
        {
            { "AdresSpce", (new List<string> { "dt_d001_sig", "dt_d001_emd", "dt_d001_lio" }, "getAdresSpce") },
            { "Cadastral", (new List<string> { "dt_d002" }, "getCtnlgsSpce") },
            { "BldgisSpce", (new List<string> { "dt_d010" }, "getBldgisSpce") },
            { "TritGeneralSpce", (new List<string> { "dt_d011", "dt_d012" }, "getTritGnrlzSpce") },
            { "AreaSpce", (new List<string> { "dt_d013", "dt_d014", "dt_d015", "dt_d017", "dt_d018", "dt_d019", "dt_d020" }, "getAreaSpce") },
            { "CitySpce", (new List<string> { "dt_d022", "dt_d023", "dt_d024", "dt_d025", "dt_d026", "dt_d027", "dt_d028", "dt_d029", "dt_d030", "dt_d031", "dt_d032", "dt_d033", "dt_d034" }, "getCtySpce") },
            { "FarmingSpce", (new List<string> { "dt_d035", "dt_d036", "dt_d037", "dt_d038", "dt_d039", "dt_d040", "dt_d041", "dt_d042" }, "getFarmngSpce") },
            { "ForestSpce", (new List<string> { "dt_d043", "dt_d047", "dt_d048", "dt_d049", "dt_d050", "dt_d051", "dt_d052", "dt_d053", "dt_d054", "dt_d055" }, "getMtstSpce") },
            { "FisherySpce", (new List<string> { "dt_d056", "dt_d057", "dt_d058" }, "getMarnSpce") },
            { "IndustrySpce", (new List<string> { "dt_d059", "dt_d060", "dt_d062", "dt_d063", "dt_d064", "dt_d065" }, "getIndstrySpce") },
            { "TransportSpce", (new List<string> { "dt_d066", "dt_d067", "dt_d068", "dt_d069", "dt_d071", "dt_d072", "dt_d075", "dt_d076" }, "getTrnsportSpce") },
            { "MarnResourceSpce", (new List<string> { "dt_d077", "dt_d079", "dt_d080", "dt_d081", "dt_d082", "dt_d083" }, "getMarnResrceSpce") },
            { "EnvrnEnergySpce", (new List<string> { "dt_d086", "dt_d088", "dt_d089", "dt_d090", "dt_d091", "dt_d093", "dt_d094", "dt_d095", "dt_d096", "dt_d097", "dt_d098", "dt_d099", "dt_d100", "dt_d101", "dt_d102", "dt_d103", "dt_d104", "dt_d105", "dt_d106", "dt_d107", "dt_d108" }, "getEnvrnEnergySpce") },
            { "EduCultureSpce", (new List<string> { "dt_d112", "dt_d113", "dt_d114", "dt_d115", "dt_d116", "dt_d117", "dt_d118" }, "getEdcClturSpce") },
            { "DisasterSpce", (new List<string> { "dt_d119", "dt_d120", "dt_d121" }, "getMsfrtnSpce") },
            { "TritPlanSpce", (new List<string> { "dt_d124", "dt_d125", "dt_d126", "dt_d127", "dt_d128", "dt_d129", "dt_d130", "dt_d131", "dt_d132", "dt_d133", "dt_d134", "dt_d135", "dt_d136", "dt_d137", "dt_d138", "dt_d139", "dt_d140", "dt_d141", "dt_d142", "dt_d143", "dt_d144", "dt_d145", "dt_d146", "dt_d147", "dt_d148", "dt_d149" }, "getTritPlnSpce") },
            { "IndvdLandPrice", (new List<string> { "dt_d150" }, "getIndvdLandPrice") },
            { "ReferLandPrice", (new List<string> { "dt_d152" }, "getReferLandPrice") },
            { "LandUse", (new List<string> { "dt_d154" }, "getLandUse") },
            { "Possession", (new List<string> { "dt_d160" }, "getPossession") },
            { "GisGeneralBuilding", (new List<string> { "dt_d162" }, "getGisGnrlBuilding") },
            { "GisAggrBuilding", (new List<string> { "dt_d164" }, "getGisAggrBuilding") },
            { "ApartHousingPrice", (new List<string> { "dt_d166" }, "getApartHousingPrice") },
            { "IndvdHousingPrice", (new List<string> { "dt_d168" }, "getIndvdHousingPrice") },
            { "LandCharacteristics", (new List<string> { "dt_d194" }, "getLandCharacteristics") },
            { "BuildingAge", (new List<string> { "dt_d196" }, "getBuildingAge") },
            { "BuildingUse", (new List<string> { "dt_d198" }, "getBuildingUse") }
        };
    }
}
