// Stand-in for the CAD system's API (Mrx.Plugin): a drawing kept in memory as objects
// under ulong ids. Only the members the plug-in calls, and Drawing to read the result.
// LoftSolid computes no real loft: the solid keeps its outlines' vertices.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class CadObject
    {
        public List<Point> Points = new List<Point>();
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public byte[] Color;
    }

    public static class CCreateObject
    {
        public static readonly Dictionary<ulong, CadObject> Drawing = new Dictionary<ulong, CadObject>();
        static ulong lastId;

        static ulong Add(CadObject o)
        {
            Drawing[++lastId] = o;
            return lastId;
        }

        // first stands for the first of count points that follow it in one array.
        public static unsafe ulong CreatePline(ref Point first, int count, bool closed)
        {
            var o = new CadObject();
            fixed (Point* p = &first)
                for (int i = 0; i < count; i++)
                    o.Points.Add(p[i]);
            return Add(o);
        }

        public static unsafe ulong LoftSolid(ref ulong first, int count)
        {
            var o = new CadObject();
            fixed (ulong* p = &first)
                for (int i = 0; i < count; i++)
                    o.Points.AddRange(Drawing[p[i]].Points);
            return Add(o);
        }

        public static void ObjectDelete(ulong id)
        {
            Drawing.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            var o = Drawing[id];
            o.Points = o.Points.Select(p => new Point(p.X * Math.Cos(angle) - p.Y * Math.Sin(angle),
                p.X * Math.Sin(angle) + p.Y * Math.Cos(angle), p.Z)).ToList();
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            var o = Drawing[id];
            o.Points = o.Points.Select(p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z)).ToList();
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            CCreateObject.Drawing[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            CCreateObject.Drawing[id].Color = new[] { r, g, b };
        }
    }
}
