// One short example that does a plug-in's part: geocodes the command line's addresses, then crops
// the land parcels of the work area around them onto layers coloured by land category.
// Usage: Cynorex.Example ADDRESS_TYPE ADDRESS [ADDRESS ...], with the key in VWORLD_API_KEY.
using Cynorex.Core.DTOs.VWorld;
using Cynorex.Core.Services.VWorld;
using Cynorex.Core.Utilities;
using Rhino;
using Rhino.Geometry;

const double Range = 0.001; // half the side of the work area, in degrees

if (args.Length < 2)
{
    Console.WriteLine("Usage: Cynorex.Example ADDRESS_TYPE ADDRESS [ADDRESS ...] (도로명주소 for road addresses, anything else for parcel addresses)");
    return 1;
}

VWorldApiService api;
try
{
    api = new VWorldApiService(Environment.GetEnvironmentVariable("VWORLD_API_KEY") ?? string.Empty);
}
catch (ArgumentException ex)
{
    Console.WriteLine(ex.Message);
    return 1;
}

using (api)
{
    var points = await GeocodingHelper.RetrieveGeocodedAddresses(new GeocodingService(api), args.Skip(1).ToList(), "EPSG:4326", args[0]);
    if (points.Count == 0)
    {
        Console.WriteLine("No address was geocoded.");
        return 1;
    }
    foreach (var (point, pnu) in points)
        Console.WriteLine($"Point {point.X}, {point.Y}  PNU {pnu}");

    var center = GeometryProcessor.CalculateGeometricCenter(points);
    var workArea = GeometryProcessor.GetBoundingBox(center, Range);
    var bbox = GeometryProcessor.ParseBoundingBox(workArea);
    Console.WriteLine($"Centre {center.X}, {center.Y}");
    Console.WriteLine($"Work area {Extent(bbox)}");

    // Land features of the work area, cropped and counted under the layer of their land category.
    var spatial = new SpatialDataService(api);
    var land = await spatial.FetchSpatialDataAsync<LandCharacteristicsResponse, LandFeature>("LandCharacteristics", workArea);
    var doc = RhinoDoc.CreateHeadless(null);
    var curvesPerLayer = new Dictionary<int, int>();
    foreach (var feature in land.Features)
    {
        var code = feature.Properties.LandCategoryCode1;
        var layerName = feature.Properties.LandCategoryName1 ?? code ?? "Unknown";
        var layerIndex = RhinoHelper.GetOrCreateLayer(doc, layerName, GeometryProcessor.GetColorByLandCategory(code));
        var curves = GeometryProcessor.CropMultiPolygonToBBox(feature.Geometry.Coordinates, bbox);
        curvesPerLayer[layerIndex] = curvesPerLayer.GetValueOrDefault(layerIndex) + curves.Count;
        Console.WriteLine($"Parcel {feature.Properties.Pnu}: {curves.Count} cropped curve(s) on layer {layerName}: {string.Join("; ", curves.Select(c => Extent(c.GetBoundingBox(true))))}");
    }

    var firstPnu = points[0].Item2;
    var parcels = await spatial.FetchSpatialDataAsync<CadastralDataResponse, CadastralFeature>("Cadastral", workArea, pnu: firstPnu);
    Console.WriteLine($"Parcels of PNU {firstPnu}: {string.Join(", ", parcels.Features.Select(f => f.Properties.LnmLndcgrSmbol))}");

    Console.WriteLine($"Summary: {land.Features.Count} feature(s) fetched, {doc.Layers.Count} layer(s)");
    foreach (var (layer, index) in doc.Layers.Select((layer, index) => (layer, index)))
        Console.WriteLine($"  {layer.Name}: {layer.Color.Name}, {curvesPerLayer.GetValueOrDefault(index)} curve(s)");
}
return 0;

static string Extent(BoundingBox box)
{
    return $"{box.Min.X},{box.Min.Y} to {box.Max.X},{box.Max.Y}";
}
