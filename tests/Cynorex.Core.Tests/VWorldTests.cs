using Cynorex.Core.DTOs.Common;
using Cynorex.Core.DTOs.VWorld;
using Cynorex.Core.Services.VWorld;
using Cynorex.Core.Utilities;

namespace Cynorex.Core.Tests
{
    // The services over HTTP against the stand-in VWorld server.
    public class VWorldTests : IClassFixture<VWorldFixture>, IDisposable
    {
        /// <summary>
        /// The box is given longitude first, as minX,minY,maxX,maxY, and is a 0.002-degree square.
        /// </summary>
        private const string WorkArea = "126.97645,37.565,126.97845,37.567";
        private readonly VWorldFixture _fixture;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh service, which
        /// Dispose releases.
        /// </summary>
        private readonly VWorldApiService _api = new VWorldApiService("test-key");

        public VWorldTests(VWorldFixture fixture)
        {
            _fixture = fixture;
        }

        public void Dispose()
        {
            _api.Dispose();
        }

        /// <summary>
        /// Wraps SpatialDataService with the usual defaults: the shared work area, WFS, and no
        /// layer or PNU filter.
        /// </summary>
        private Task<T> Fetch<T, TFeature>(string dataType, string bbox = WorkArea, string? layer = null, string serviceType = "WFS", string? pnu = null)
            where T : SpatialDataResponse<TFeature>, new()
            where TFeature : SpatialFeatureBase
        {
            return new SpatialDataService(_api).FetchSpatialDataAsync<T, TFeature>(dataType, bbox, layer, serviceType: serviceType, pnu: pnu);
        }

        [Fact]
        public async Task RoadAddressesKeepTheirOrderAndTakeThePnuFromTheReverseLookup()
        {
            // The middle address is not in the server's data, so it is dropped, and the two that
            // are found keep their input order.
            var addresses = new List<string> { "서울특별시 종로구 세종대로 209", "서울특별시 중구 없는길 1", "서울특별시 중구 세종대로 110" };

            var points = await GeocodingHelper.RetrieveGeocodedAddresses(new GeocodingService(_api), addresses, "EPSG:4326", "도로명주소");

            Assert.Equal(2, points.Count);
            // The server's road refinement leaves out the dong code, so these PNUs can only come
            // from the reverse lookup of the point.
            Assert.Equal((126.9769, 37.5759, "1111011900100010068"), (points[0].Item1.X, points[0].Item1.Y, points[0].Item2));
            Assert.Equal((126.9779, 37.5665, "1114010300100310000"), (points[1].Item1.X, points[1].Item1.Y, points[1].Item2));
        }

        [Fact]
        public async Task ParcelAddressesTakeThePnuFromTheRefinedStructureAndBlankOnesAreDropped()
        {
            var service = new GeocodingService(_api);

            // The blank entry is skipped without an error, even though GetCoordinatesAsync itself
            // throws on an empty address, as the last line checks.
            var points = await GeocodingHelper.RetrieveGeocodedAddresses(service, new List<string> { " ", "서울특별시 중구 서소문동 37" }, "EPSG:4326", "지번주소");

            var (point, pnu) = Assert.Single(points);
            Assert.Equal((126.9770, 37.5655, "1114011800100370000"), (point.X, point.Y, pnu));
            await Assert.ThrowsAsync<ArgumentException>(() => service.GetCoordinatesAsync(""));
        }

        [Fact]
        public async Task BboxGivenLongitudeFirstFindsTheParcelsThatMeetIt()
        {
            // The server reads the box latitude first and compares minimum longitude against the
            // fourth number. These parcels are found only if the service swaps the axes of this
            // longitude-first box before sending it.
            var response = await Fetch<CadastralDataResponse, CadastralFeature>("Cadastral", "126.9779,37.566,126.9786,37.567");

            Assert.Equal(new[] { "1114010300100310000", "1114010300100320000" }, response.Features.Select(f => f.Properties.Pnu));
            // The coordinates nest polygon, ring, point and [x, y]; this checks the first point of
            // the first ring of the first polygon.
            Assert.Equal(new List<double> { 126.9776, 37.5662 }, response.Features[0].Geometry.Coordinates[0][0][0]);
        }

        [Fact]
        public async Task PnuPrefixFindsThatDongsParcels()
        {
            // With an empty box and a PNU, the server keeps the features whose PNU starts with
            // this ten-digit prefix.
            var response = await Fetch<CadastralDataResponse, CadastralFeature>("Cadastral", "", pnu: "1114010300");

            Assert.Equal(new[] { "31", "32", "33" }, response.Features.Select(f => f.Properties.LnmLndcgrSmbol![..2]));
        }

        [Fact]
        public async Task EachLayerShapeReadsItsFeatures()
        {
            // Each call uses a different response and feature type pair and checks one property,
            // so each layer's shape is read from the same work area.
            var land = await Fetch<LandCharacteristicsResponse, LandFeature>("LandCharacteristics");
            Assert.Equal(new[] { "08", "14", "10" }, land.Features.Select(f => f.Properties.LandCategoryCode1));
            var landUse = await Fetch<LandUseResponse, LandUseFeature>("LandUse");
            Assert.Equal("1114010300100310000", landUse.Features[0].Properties.ParcelNumber);
            var buildings = await Fetch<BuildingDataResponse, BuildingFeature>("GisGeneralBuilding");
            Assert.Equal("서울특별시청", buildings.Features[0].Properties.BuildingName);
            var area = await Fetch<AreaSpaceResponse, AreaSpaceFeature>("AreaSpce");
            Assert.Equal(new DateTime(2016, 12, 29), area.Features[0].Properties.NotificationDate);
            Assert.Equal("지구단위계획구역", (await Fetch<CitySpaceResponse, CitySpaceFeature>("CitySpce")).Features[0].Properties.SpecificDistrictName);
            Assert.Equal("보전산지", (await Fetch<MountainSpaceResponse, MountainSpaceFeature>("ForestSpce")).Features[0].Properties.SpecificDistrictName);
            Assert.Equal("일반상업지역", (await Fetch<TerritorialGeneralizedSpaceResponse, TerritorialGeneralizedSpaceFeature>("TritGeneralSpce")).Features[0].Properties.SpecificDistrictName);
            Assert.Equal("도로", (await Fetch<TerritorialPlanSpaceResponse, TerritorialPlanSpaceFeature>("TritPlanSpce")).Features[0].Properties.SpecificDistrictName);
        }

        [Fact]
        public async Task UnservedRequestsAreEmptyAndUnlistedLayersFallBackToTheFirst()
        {
            // An unknown data type, a WMS request and the layer dt_d012 each give an empty feature
            // list rather than an exception.
            Assert.Empty((await Fetch<CadastralDataResponse, CadastralFeature>("Unknown")).Features);
            Assert.Empty((await Fetch<CadastralDataResponse, CadastralFeature>("Cadastral", serviceType: "WMS")).Features);
            Assert.Empty((await Fetch<TerritorialGeneralizedSpaceResponse, TerritorialGeneralizedSpaceFeature>("TritGeneralSpce", layer: "dt_d012")).Features);
            Assert.NotEmpty((await Fetch<TerritorialGeneralizedSpaceResponse, TerritorialGeneralizedSpaceFeature>("TritGeneralSpce", layer: "dt_d999")).Features);
            // A box of only two numbers is rejected by the server with an XML service exception,
            // which the service turns into an empty list.
            Assert.Empty((await Fetch<CadastralDataResponse, CadastralFeature>("Cadastral", "126.97,37.56")).Features);
        }

        [Fact]
        public async Task DirectCallsReadSearchResultsAndErrors()
        {
            // A whitespace key is rejected in the constructor.
            Assert.Throws<ArgumentException>(() => new VWorldApiService(" "));

            // The query travels in a JSON body. The server folds the body's top-level values into
            // its parameters, so the search sees it.
            var search = await _api.CallApiPostAsync<SearchResponse>(_fixture.BaseUrl, "req/search", "service=search&request=search", new { query = "미술관" });
            // An unknown request makes the server answer HTTP 400 with status ERROR and a message
            // naming the request.
            var error = await _api.CallApiAsync<ApiErrorResponse>(_fixture.BaseUrl, "req/address", "service=address&request=getNothing");

            var item = Assert.Single(search.Response.Items!);
            Assert.Equal(("서울시립미술관", 126.9770), (item.Name, item.Point!.Longitude));
            Assert.Equal("ERROR", error.Status);
            Assert.Contains("getNothing", error.Message);
        }
    }
}
