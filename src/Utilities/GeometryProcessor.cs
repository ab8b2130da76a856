/*
 * Turns geocoded points and multipolygon coordinate arrays into flat Rhino geometry for one
 * working area. The points' averaged center feeds GetBoundingBox, whose four-value comma string
 * has the form that FormatBbox and ParseBoundingBox read. CropMultiPolygonToBBox then clips each
 * ring against the parsed box. GetColorByLandCategory picks a display color for a land category
 * code.
 */
using Rhino.Collections;
using Rhino.Geometry;
using System.Globalization;

namespace Cynorex.Core.Utilities
{
    public static class GeometryProcessor
    {
        // calculate geometric center
        public static Point3d CalculateGeometricCenter(List<(Point3d, string)> points)
        {
            // An empty list makes Average throw InvalidOperationException.
            double avgX = points.Average(p => p.Item1.X);
            double avgY = points.Average(p => p.Item1.Y);
            return new Point3d(avgX, avgY, 0);
        }

        // calculate bounding box
        public static string GetBoundingBox(Point3d center, double range)
        {
            // Builds a square of half-width range: center (127, 37.5) with range 0.5 gives
            // "126.5,37,127.5,38". Invariant formatting keeps '.' as the decimal mark, so the
            // commas stay unambiguous.
            return FormattableString.Invariant($"{center.X - range},{center.Y - range},{center.X + range},{center.Y + range}");
        }

        // parse bounding box to generate 3d bounding box
        public static BoundingBox ParseBoundingBox(string bboxString)
        {
            // Reads invariant-culture numbers, as GetBoundingBox writes them; fewer than four
            // values throws.
            var coords = bboxString.Split(',')
                                   .Select(c => double.Parse(c, CultureInfo.InvariantCulture))
                                   .ToArray();
            // Values past the fourth are ignored, and the box is flat at Z 0.
            return new BoundingBox(new Point3d(coords[0], coords[1], 0),
                                   new Point3d(coords[2], coords[3], 0));
        }

        // crop multipolygon rings to the bounding box
        public static List<Curve> CropMultiPolygonToBBox(List<List<List<List<double>>>> multiPolygonCoordinates, BoundingBox bbox)
        {
            var curves = new List<Curve>();

            // A closed rectangle traced from Min around the four corners back to Min serves as the
            // clipping region.
            var bboxPolyline = new Polyline(new List<Point3d>
            {
                bbox.Min,
                new Point3d(bbox.Max.X, bbox.Min.Y, 0),
                bbox.Max,
                new Point3d(bbox.Min.X, bbox.Max.Y, 0),
                bbox.Min
            });

            var bboxCurve = bboxPolyline.ToNurbsCurve();

            foreach (var polygon in multiPolygonCoordinates)
            {
                foreach (var ring in polygon)
                {
                    var polyline = new Polyline();
                    // Coordinates with fewer than two values are skipped, and any third value is
                    // ignored.
                    foreach (var coord in ring)
                    {
                        if (coord.Count >= 2)
                            polyline.Add(new Point3d(coord[0], coord[1], 0));
                    }
                    // Repeats the first point when the ring is open. A ring with no usable
                    // coordinate throws here because index 0 does not exist.
                    if (!polyline.IsClosed) polyline.Add(polyline[0]);
                    var curve = polyline.ToNurbsCurve();
                    // A ring whose tight bounding box lies inside the box is kept whole without a
                    // boolean operation.
                    if (bbox.Contains(curve.GetBoundingBox(true)))
                    {
                        curves.Add(curve);
                    }
                    else
                    {
                        // Other rings are intersected with the rectangle at tolerance 0.1, and a
                        // ring fully outside yields no curves. Each ring, inner or outer, is
                        // handled on its own, so holes come back as separate curves rather than
                        // being cut from their outer ring.
                        var intersectedCurves = Curve.CreateBooleanIntersection(curve, bboxCurve, 0.1);
                        if (intersectedCurves != null)
                            curves.AddRange(intersectedCurves);
                    }
                }
            }

            return curves;
        }

        // color land category data for 3dm rendering
        public static readonly Dictionary<string, System.Drawing.Color> LandCategoryColors 
        = new Dictionary<string, System.Drawing.Color>
        {
            { "01", System.Drawing.Color.ForestGreen },    // 전 (Dry Field)
            { "02", System.Drawing.Color.DarkGreen },      // 답 (Rice Paddy)
            { "03", System.Drawing.Color.Gold },           // 과수원 (Orchard)
            { "04", System.Drawing.Color.SaddleBrown },    // 목장용지 (Pastureland)
            { "05", System.Drawing.Color.DarkOliveGreen }, // 임야 (Forest)
            { "06", System.Drawing.Color.SteelBlue },      // 광천지 (Mining Site)
            { "07", System.Drawing.Color.LightBlue },      // 염전 (Saltern)
            { "08", System.Drawing.Color.Orange },         // 대 (Residential)
            { "09", System.Drawing.Color.Gray },           // 공장용지 (Industrial Land) 
            { "10", System.Drawing.Color.Red },            // 학교 (School)
            { "11", System.Drawing.Color.Indigo },         // 주차장 (Parking Lot)
            { "12", System.Drawing.Color.DarkOrange },     // 주유소 (Gas Station)
            { "13", System.Drawing.Color.Chocolate },            // 창고용지 (Warehouse)
            { "14", System.Drawing.Color.DarkGray },              // 도로 (Road)
            { "15", System.Drawing.Color.SlateGray },            // 철도용지 (Railway)
            { "16", System.Drawing.Color.Peru },           // 제방 (Levee)
            { "17", System.Drawing.Color.DodgerBlue },            // 하천 (Stream)
            { "18", System.Drawing.Color.DeepSkyBlue },
            { "19", System.Drawing.Color.CornflowerBlue },         // 저수지 (Reservoir)
            { "20", System.Drawing.Color.MediumSeaGreen },         // 양어장 (Fish Farm)
            { "21", System.Drawing.Color.RoyalBlue },
            { "22", System.Drawing.Color.LimeGreen },
            { "23", System.Drawing.Color.MediumVioletRed },
            { "24", System.Drawing.Color.Turquoise },
            { "25", System.Drawing.Color.Purple },        
            { "26", System.Drawing.Color.Gold },
            { "27", System.Drawing.Color.Silver },
            { "28", System.Drawing.Color.LightSlateGray }
        };
        /// <summary>
        /// A blank code gives White and a code missing from LandCategoryColors gives Gray. Matching
        /// is exact, so "1" does not match "01". "09" also maps to Gray, so Gray alone does not
        /// mark an unknown code.
        /// </summary>
        public static System.Drawing.Color GetColorByLandCategory(string? landCategoryCode)
        {
            if (string.IsNullOrWhiteSpace(landCategoryCode))
                return System.Drawing.Color.White; // default to white for undefined values

            return LandCategoryColors.TryGetValue(landCategoryCode, out var color) ? color : System.Drawing.Color.Gray;
        }
    }
}
