/*
 * Geocodes all addresses concurrently through GeocodingService and maps "도로명주소" to ROAD and any
 * other type to PARCEL. Each result becomes a point with longitude as X, latitude as Y and Z at
 * zero, paired with its PNU.
 */
using Cynorex.Core.Services.VWorld;
using Rhino;
using Rhino.Geometry;

namespace Cynorex.Core.Utilities
{
    public static class GeocodingHelper
    {
        public static async Task<List<(Point3d, string)>> RetrieveGeocodedAddresses(GeocodingService geocodingService, List<string> addresses, string srsName, string addressType)
        {
            var geocodingTasks = addresses.Select(async (address) =>
            {
                try
                {
                    var type = addressType == "도로명주소" ? "ROAD" : "PARCEL";
                    var (x, y, pnu) = await geocodingService.GetCoordinatesAsync(address, type, srsName);
                    return (new Point3d(x, y, 0), pnu);
                }
                catch (Exception ex)
                {
                    RhinoApp.WriteLine($"⚠️ Failed to geocode {address}: {ex.Message}");
                    return (new Point3d(), "UNKNOWN");
                }
            });
            var results = await Task.WhenAll(geocodingTasks);
            // Task.WhenAll keeps input order. Results whose PNU is "UNKNOWN" are dropped, whether
            // they came from a logged exception or from GeneratePNU finding no code.
            return results.Where(r => r.Item2 != "UNKNOWN").ToList();
        }
    }
}
