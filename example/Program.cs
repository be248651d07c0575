// Does the host program's part: registers the draw method, calls its action with the
// key=value parameters of the command line and prints what the stand-in drawing holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using Mrx.Plugin;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            MainFormWithIterface.IDrawMethod method = new DrawMethod_ZSD_Y_NDK.DrawMethod_ZSD_Y_NDK();
            var (names, draw) = method.DrawMethod();
            Console.WriteLine("registered: " + string.Join(", ", names));

            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (var arg in args)
            {
                // A limit of 2 keeps any later '=' inside the value; each argument must contain
                // '=' so that kv[1] exists.
                var kv = arg.Split(new[] { '=' }, 2);
                // Invariant culture, so "DKW3=1.5" parses the same on any locale; values that are
                // not numbers, such as "color=#FF8000", go to s instead.
                if (double.TryParse(kv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                    d[kv[0]] = number;
                else
                    s[kv[0]] = kv[1];
            }
            // The third argument is an empty id list; the loop below prints whatever
            // CCreateObject.Drawing holds after the call.
            draw(s, d, new List<ulong>());

            foreach (var o in CCreateObject.Drawing)
            {
                Console.WriteLine("object " + o.Key);
                foreach (var p in o.Value.Points)
                    Console.WriteLine(FormattableString.Invariant($"  vertex {p.X:0.###}, {p.Y:0.###}, {p.Z:0.###}"));
                foreach (var x in o.Value.XData)
                    Console.WriteLine("  xdata " + x.Key + " = " + x.Value);
                Console.WriteLine("  colour " + string.Join(", ", o.Value.Color));
            }
        }
    }
}
