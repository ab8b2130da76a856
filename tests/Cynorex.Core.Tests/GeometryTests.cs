using Cynorex.Core.Utilities;
using Rhino;
using Rhino.Geometry;
using System.Drawing;
using System.Globalization;

namespace Cynorex.Core.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// Builds a closed five-point ring of [x, y] pairs that starts and ends at (minX, minY).
        /// For example, Square(8, 4, 4) spans x 8..12 and y 4..8.
        /// </summary>
        private static List<List<double>> Square(double minX, double minY, double size)
        {
            return new List<List<double>>
            {
                new() { minX, minY }, new() { minX + size, minY }, new() { minX + size, minY + size },
                new() { minX, minY + size }, new() { minX, minY }
            };
        }

        [Fact]
        public void WorkAreaIsCentredOnThePoints()
        {
            // The expected centre is the mean of these points: X (126 + 127 + 126.5) / 3 = 126.5
            // and Y (37 + 38 + 37.8) / 3 = 37.6. A half side of 0.25 then gives 126.25..126.75 by
            // 37.35..37.85.
            var points = new List<(Point3d, string)>
            {
                (new Point3d(126.0, 37.0, 0), "a"), (new Point3d(127.0, 38.0, 0), "b"), (new Point3d(126.5, 37.8, 0), "c")
            };

            var center = GeometryProcessor.CalculateGeometricCenter(points);
            var bbox = GeometryProcessor.ParseBoundingBox(GeometryProcessor.GetBoundingBox(center, 0.25));

            // Nine decimals of precision absorb the rounding left by dividing by three.
            Assert.Equal(126.5, center.X, 9);
            Assert.Equal(37.6, center.Y, 9);
            Assert.Equal(126.25, bbox.Min.X, 9);
            Assert.Equal(37.35, bbox.Min.Y, 9);
            Assert.Equal(126.75, bbox.Max.X, 9);
            Assert.Equal(37.85, bbox.Max.Y, 9);

            // A decimal comma must not split the numbers of the work area.
            var culture = CultureInfo.CurrentCulture;
            // This is the invariant culture with a comma as the decimal separator. If the numbers
            // were formatted with it, "126,25" would add commas to the comma-separated box text,
            // and parsing would read the wrong fields.
            CultureInfo.CurrentCulture = new CultureInfo("", false) { NumberFormat = { NumberDecimalSeparator = "," } };
            try
            {
                var workArea = GeometryProcessor.GetBoundingBox(new Point3d(126.5, 37.5, 0), 0.25);
                var parsed = GeometryProcessor.ParseBoundingBox(workArea);
                Assert.Equal("126.25,37.25,126.75,37.75", workArea);
                Assert.Equal((126.25, 37.25, 126.75, 37.75), (parsed.Min.X, parsed.Min.Y, parsed.Max.X, parsed.Max.Y));
            }
            finally
            {
                // Restoring the culture in finally keeps a failed assertion from leaving the comma
                // culture on the thread for other tests.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CropKeepsInsideRingsCutsCrossingOnesAndDropsOutsideOnes()
        {
            var bbox = new BoundingBox(new Point3d(0, 0, 0), new Point3d(10, 10, 0));
            // There are three single-ring polygons: one wholly inside the 0..10 box, one crossing
            // its right edge at x = 10, and one wholly outside it.
            var multiPolygon = new List<List<List<List<double>>>>
            {
                new() { Square(1, 1, 2) },
                new() { Square(8, 4, 4) },
                new() { Square(20, 20, 2) }
            };

            var curves = GeometryProcessor.CropMultiPolygonToBBox(multiPolygon, bbox);

            // The outside square yields no curve, and the two curves that remain keep the input
            // order. The crossing square is cut at x = 10, leaving 8..10 by 4..8.
            Assert.Equal(2, curves.Count);
            var inside = curves[0].GetBoundingBox(true);
            Assert.Equal((1.0, 1.0, 3.0, 3.0), (inside.Min.X, inside.Min.Y, inside.Max.X, inside.Max.Y));
            var cut = curves[1].GetBoundingBox(true);
            Assert.Equal((8.0, 4.0, 10.0, 8.0), (cut.Min.X, cut.Min.Y, cut.Max.X, cut.Max.Y));
        }

        [Fact]
        public void LandCategoryColours()
        {
            // A blank code, the code "08" and the unlisted code "99" each map to a distinct fixed
            // colour.
            Assert.Equal(Color.White, GeometryProcessor.GetColorByLandCategory(" "));
            Assert.Equal(Color.Orange, GeometryProcessor.GetColorByLandCategory("08"));
            Assert.Equal(Color.Gray, GeometryProcessor.GetColorByLandCategory("99"));
        }

        [Fact]
        public void LayerIsCreatedOnceAndFoundAfter()
        {
            var doc = RhinoDoc.CreateHeadless(null);

            var first = RhinoHelper.GetOrCreateLayer(doc, "대", Color.Orange);
            // The repeated name returns the existing index, and the Red colour passed here is not
            // applied, so the layer stays Orange.
            var again = RhinoHelper.GetOrCreateLayer(doc, "대", Color.Red);
            var other = RhinoHelper.GetOrCreateLayer(doc, "도로", Color.DarkGray);

            Assert.True(first >= 0);
            Assert.Equal(first, again);
            Assert.NotEqual(first, other);
            // Assert.Single also proves that no second layer named "대" was added.
            Assert.Equal(Color.Orange, Assert.Single(doc.Layers, l => l.Name == "대").Color);
        }
    }
}
