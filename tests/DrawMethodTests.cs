/*
 * Runs the draw action against the in-memory drawing and checks what it leaves there: vertex
 * positions, XData tags and colour. Draw first clears the static CCreateObject.Drawing, because
 * every call and test shares that dictionary, and then requires exactly one object to remain. The
 * first test checks plain placement; the second undoes the expected move and turn to check shear,
 * slope and height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mrx.Plugin;
using Xunit;

namespace Tests
{
    public class DrawMethodTests
    {
        /// <summary>
        /// By the second test's formulas, a = 90, P = 0 and 北偏角 = 0 give no shear, no slope and no
        /// turn.
        /// </summary>
        static readonly Dictionary<string, double> Parameters = new Dictionary<string, double>
        {
            ["DKH"] = 3, ["DKL"] = 4, ["DKW1"] = 1, ["DKW2"] = 2, ["DKW3"] = 1.5, ["W"] = 2,
            ["P"] = 0, ["a"] = 90, ["x"] = 100, ["y"] = 200, ["z"] = 50, ["北偏角"] = 0,
        };

        // One object must remain: the two outlines are deleted once the solid is lofted.
        static CadObject Draw(Dictionary<string, string> s, Dictionary<string, double> d)
        {
            MainFormWithIterface.IDrawMethod method = new DrawMethod_ZSD_Y_NDK.DrawMethod_ZSD_Y_NDK();
            CCreateObject.Drawing.Clear();
            method.DrawMethod().Item2(s, d, new List<ulong>());
            return Assert.Single(CCreateObject.Drawing).Value;
        }

        static void Near(double expected, double actual)
        {
            // Precision 9 rounds both values to nine decimal places before comparing.
            Assert.Equal(expected, actual, 9);
        }

        [Fact]
        public void RegistersItsNameAndAction()
        {
            MainFormWithIterface.IDrawMethod method = new DrawMethod_ZSD_Y_NDK.DrawMethod_ZSD_Y_NDK();
            var (names, draw) = method.DrawMethod();
            Assert.Equal(new[] { "ZSD_Y_NDK" }, names);
            Assert.NotNull(draw);
        }

        [Fact]
        public void LeavesOneTaggedColouredSolidAtTheGivenPlace()
        {
            var s = new Dictionary<string, string> { ["color"] = "#FF8000" };
            var solid = Draw(s, Parameters);

            // Each outline: top edge DKW1 long from DKW1, bottom edge DKW2 + DKW3 long, DKH high,
            // at y = ±DKL/2; then moved by (x, y, z).
            var corners = new double[]
            {
                102, 202, 53, 104.5, 202, 50, 101, 202, 50, 101, 202, 53,
                102, 198, 53, 104.5, 198, 50, 101, 198, 50, 101, 198, 53,
            };
            // Values are rounded to nine places and compared in order, so vertex order matters:
            // the first vertex is x 100 + 2, y 200 + 4 / 2, z 50 + 3.
            Assert.Equal(corners, solid.Points.SelectMany(p => new[] { p.X, p.Y, p.Z }).Select(v => Math.Round(v, 9)));
            // Twelve numeric parameters plus color.
            Assert.Equal(13, solid.XData.Count);
            Assert.Equal("#FF8000", solid.XData["color"]);
            foreach (var kv in Parameters)
                Assert.Equal(kv.Value.ToString(), solid.XData[kv.Key]);
            // Hex FF, 80, 00 is 255, 128, 0.
            Assert.Equal(new byte[] { 255, 128, 0 }, solid.Color);
        }

        [Fact]
        public void ShearsSlopesAndTurnsBeforeTheMove()
        {
            // A copy, so the shared Parameters stay unchanged for the other test.
            var d = new Dictionary<string, double>(Parameters) { ["a"] = 60, ["P"] = 10, ["北偏角"] = 0.3 };
            var solid = Draw(new Dictionary<string, string> { ["color"] = "Red" }, d);

            double a = Math.PI / 3, slope = Math.Tan(Math.PI / 18), turn = 0.3 + a - Math.PI / 2;
            // Undo the move, then the turn about the origin.
            var q = solid.Points.Select(p => new Point(
                (p.X - 100) * Math.Cos(turn) + (p.Y - 200) * Math.Sin(turn),
                -(p.X - 100) * Math.Sin(turn) + (p.Y - 200) * Math.Cos(turn), p.Z - 50)).ToArray();
            // Vertex i and vertex i + 4 pair up across the two outlines, which lie 4 apart in Y
            // and are shifted 4 / tan 60° ≈ 2.309 in X.
            for (int i = 0; i < 4; i++)
            {
                Near(2, q[i].Y);
                Near(-2, q[i + 4].Y);
                Near(4 / Math.Tan(a), q[i].X - q[i + 4].X);
            }
            Near(1 / Math.Sin(a), q[0].X - q[3].X);
            Near(3.5 / Math.Sin(a), q[1].X - q[2].X);
            // Z falls tan 10° per unit along the sheared edge: -0.176 / 0.866 ≈ -0.204.
            Near(-slope / Math.Sin(a), q[0].Z - q[3].Z);
            Near(-slope * 3.5 / Math.Sin(a), q[1].Z - q[2].Z);
            // Height 3 grows to 3 / cos 10° ≈ 3.046.
            Near(3 / Math.Cos(Math.PI / 18), q[3].Z - q[2].Z);
        }
    }
}
