// Stand-in for the VWorld open API server: answers the address, search and WFS GetFeature
// requests from the records and features in data/. It serves EPSG:4326 only and takes any key.
using System.Globalization;
using System.Security;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Cynorex.Core.VWorldStub
{
    public static class VWorldStubServer
    {
        private const string Crs = "EPSG:4326";
        private static readonly string[] Methods = { "GET", "POST" };
        private static readonly JsonSerializerOptions Output = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        // Builds the server on url ("http://127.0.0.1:0" takes a free port); start it with StartAsync.
        public static WebApplication Create(string url)
        {
            var addresses = ReadData("addresses.json").AsArray();
            var layers = ReadData("features.json").AsObject();

            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            var app = builder.Build();
            app.Urls.Add(url);

            app.MapMethods("/req/address", Methods, async (HttpRequest request) => Address(await ReadParameters(request), addresses));
            app.MapMethods("/req/search", Methods, async (HttpRequest request) => Search(await ReadParameters(request), addresses));
            app.MapMethods("/ned/wfs/{endpoint}", Methods, async (string endpoint, HttpRequest request) => Wfs(endpoint, await ReadParameters(request), layers));
            return app;
        }

        private static JsonNode ReadData(string name)
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name)))!;
        }

        // Query parameters, and for POST the top-level fields of a JSON body beside them.
        private static async Task<Dictionary<string, string>> ReadParameters(HttpRequest request)
        {
            var parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (key, value) in request.Query)
                parameters[key] = value.ToString();

            if (HttpMethods.IsPost(request.Method) && request.HasJsonContentType())
            {
                if (await JsonNode.ParseAsync(request.Body) is JsonObject body)
                {
                    foreach (var (key, value) in body)
                    {
                        if (value is JsonValue)
                            parameters[key] = value.ToString();
                    }
                }
            }

            return parameters;
        }

        private static bool Is(Dictionary<string, string> parameters, string key, string expected)
        {
            return string.Equals(parameters.GetValueOrDefault(key), expected, StringComparison.OrdinalIgnoreCase);
        }

        private static IResult Address(Dictionary<string, string> parameters, JsonArray records)
        {
            if (parameters.TryGetValue("crs", out var crs) && crs != Crs)
                return Error($"Unsupported crs: {crs}");
            if (Is(parameters, "request", "getCoord"))
                return GetCoord(parameters, records);
            if (Is(parameters, "request", "getAddress"))
                return GetAddress(parameters, records);
            return Error($"Unknown request: {parameters.GetValueOrDefault("request")}");
        }

        private static IResult GetCoord(Dictionary<string, string> parameters, JsonArray records)
        {
            var road = Is(parameters, "type", "ROAD");
            if (!road && !Is(parameters, "type", "PARCEL"))
                return Error("Parameter type must be ROAD or PARCEL");
            if (!parameters.TryGetValue("address", out var address))
                return Error("Missing parameter: address");

            var record = records.FirstOrDefault(r => (string?)r![road ? "road" : "parcel"] == address);
            if (record == null)
                return NotFound();

            return Ok(new JsonObject
            {
                ["status"] = "OK",
                ["refined"] = new JsonObject { ["text"] = address, ["structure"] = road ? RoadStructure(record) : record["structure"]!.DeepClone() },
                ["result"] = new JsonObject { ["crs"] = Crs, ["point"] = Point(record) }
            });
        }

        // A road address is refined into its road name and building number, which carry no dong code.
        private static JsonObject RoadStructure(JsonNode record)
        {
            var words = ((string)record["road"]!).Split(' ');
            var structure = record["structure"]!;
            return new JsonObject
            {
                ["level1"] = structure["level1"]!.DeepClone(),
                ["level2"] = structure["level2"]!.DeepClone(),
                ["level4L"] = words[^2],
                ["level5"] = words[^1]
            };
        }

        // The nearest record within about 50 m of the point.
        private static IResult GetAddress(Dictionary<string, string> parameters, JsonArray records)
        {
            var point = parameters.GetValueOrDefault("point")?.Split(',');
            if (point?.Length != 2 || !TryNumber(point[0], out var x) || !TryNumber(point[1], out var y))
                return Error("Parameter point must be x,y");

            var nearest = records
                .Select(r => (Record: r!, Metres: Metres(x, y, (double)r!["x"]!, (double)r["y"]!)))
                .Where(r => r.Metres <= 50)
                .OrderBy(r => r.Metres)
                .FirstOrDefault();
            if (nearest.Record == null)
                return NotFound();

            return Ok(new JsonObject
            {
                ["status"] = "OK",
                ["result"] = new JsonArray(new JsonObject
                {
                    ["zipcode"] = nearest.Record["zipcode"]!.DeepClone(),
                    ["type"] = "parcel",
                    ["text"] = nearest.Record["parcel"]!.DeepClone(),
                    ["structure"] = nearest.Record["structure"]!.DeepClone()
                })
            });
        }

        private static double Metres(double x1, double y1, double x2, double y2)
        {
            var dx = (x2 - x1) * 111320 * Math.Cos(y1 * Math.PI / 180);
            var dy = (y2 - y1) * 110540;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        // Records whose name or address contains the query.
        private static IResult Search(Dictionary<string, string> parameters, JsonArray records)
        {
            if (parameters.TryGetValue("crs", out var crs) && crs != Crs)
                return Error($"Unsupported crs: {crs}");
            if (string.IsNullOrWhiteSpace(parameters.GetValueOrDefault("query")))
                return Error("Missing parameter: query");

            var query = parameters["query"];
            var items = records
                .Where(r => new[] { "name", "road", "parcel" }.Any(key => ((string)r![key]!).Contains(query)))
                .Select(r => (JsonNode)new JsonObject
                {
                    ["id"] = r!["id"]!.DeepClone(),
                    ["name"] = r["name"]!.DeepClone(),
                    ["category"] = r["category"]!.DeepClone(),
                    ["address"] = r["road"]!.DeepClone(),
                    ["point"] = Point(r)
                })
                .ToArray();
            if (items.Length == 0)
                return NotFound();

            return Ok(new JsonObject { ["status"] = "OK", ["record"] = items.Length, ["items"] = new JsonArray(items) });
        }

        private static IResult Wfs(string endpoint, Dictionary<string, string> parameters, JsonObject layers)
        {
            if (!endpoint.EndsWith("WFS") || !Is(parameters, "service", "WFS") || !Is(parameters, "request", "GetFeature"))
                return ServiceException("OperationNotSupported", "Only the WFS GetFeature request is served");

            var typename = parameters.GetValueOrDefault("typename") ?? string.Empty;
            if (layers[typename] is not JsonArray features)
                return ServiceException("InvalidParameterValue", $"No data for typename: {typename}");
            if (parameters.TryGetValue("srsName", out var srsName) && srsName != Crs)
                return ServiceException("InvalidParameterValue", $"Unsupported srsName: {srsName}");

            var maxFeatures = int.TryParse(parameters.GetValueOrDefault("maxFeatures"), out var max) ? max : 1000;
            var matched = features.Select(f => (Feature: f!, Extent: Extent(f!)));
            if (parameters.TryGetValue("pnu", out var pnu))
            {
                matched = matched.Where(m => ((string?)m.Feature["properties"]!["pnu"])?.StartsWith(pnu) == true);
            }
            else if (parameters.TryGetValue("bbox", out var bbox))
            {
                var values = bbox.Split(',');
                var numbers = new double[values.Length];
                if (values.Length != 4 || !values.Select((v, i) => TryNumber(v, out numbers[i])).All(ok => ok))
                    return ServiceException("InvalidParameterValue", $"Invalid bbox: {bbox}");

                // WFS 1.1.0 gives EPSG:4326 latitude first: minLat,minLon,maxLat,maxLon.
                matched = matched.Where(m => m.Extent[0] <= numbers[3] && m.Extent[2] >= numbers[1] && m.Extent[1] <= numbers[2] && m.Extent[3] >= numbers[0]);
            }

            var all = matched.ToList();
            var returned = all.Take(maxFeatures).ToList();
            var collection = new JsonObject
            {
                ["type"] = "FeatureCollection",
                ["features"] = new JsonArray(returned.Select(r =>
                {
                    var feature = r.Feature.DeepClone().AsObject();
                    feature["bbox"] = new JsonArray(r.Extent.Select(v => (JsonNode)v).ToArray());
                    return (JsonNode)feature;
                }).ToArray()),
                ["totalFeatures"] = all.Count,
                ["numberMatched"] = all.Count,
                ["numberReturned"] = returned.Count
            };
            if (returned.Count > 0)
            {
                collection["bbox"] = new JsonArray(returned.Min(r => r.Extent[0]), returned.Min(r => r.Extent[1]), returned.Max(r => r.Extent[2]), returned.Max(r => r.Extent[3]));
            }
            return Json(collection);
        }

        // minX,minY,maxX,maxY of a MultiPolygon feature.
        private static double[] Extent(JsonNode feature)
        {
            var points = feature["geometry"]!["coordinates"]!.AsArray()
                .SelectMany(polygon => polygon!.AsArray())
                .SelectMany(ring => ring!.AsArray())
                .Select(p => (X: (double)p![0]!, Y: (double)p[1]!))
                .ToList();
            return new[] { points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y) };
        }

        private static JsonObject Point(JsonNode record)
        {
            return new JsonObject { ["x"] = record["x"]!.DeepClone(), ["y"] = record["y"]!.DeepClone() };
        }

        private static bool TryNumber(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static IResult Ok(JsonObject response)
        {
            return Json(new JsonObject { ["response"] = response });
        }

        private static IResult NotFound()
        {
            return Ok(new JsonObject { ["status"] = "NOT_FOUND" });
        }

        private static IResult Error(string message)
        {
            return Json(new JsonObject { ["status"] = "ERROR", ["message"] = message }, 400);
        }

        private static IResult Json(JsonNode body, int statusCode = 200)
        {
            return Results.Text(body.ToJsonString(Output), "application/json", statusCode: statusCode);
        }

        // The XML answer that exceptions=text/xml asks for.
        private static IResult ServiceException(string code, string message)
        {
            return Results.Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<ServiceExceptionReport version=\"1.2.0\">" +
                $"<ServiceException code=\"{code}\">{SecurityElement.Escape(message)}</ServiceException></ServiceExceptionReport>", "text/xml");
        }
    }
}
