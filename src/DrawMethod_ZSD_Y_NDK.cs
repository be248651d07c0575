/*
 * Builds one sloped solid by lofting between two closed four-point outlines, one at y = +DKL/2 and
 * one at y = -DKL/2, in local coordinates around the origin. The delegate then removes the
 * outlines, rotates the solid about Z, moves it to (x, y, z), stores every input parameter as
 * extended data and applies a color. Steps run in that order, so the rotation happens before the
 * move.
 */
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Tools = Mrx.Plugin.Tools;
using Point = Mrx.Plugin.Point;

namespace DrawMethod_ZSD_Y_NDK
{
    public class DrawMethod_ZSD_Y_NDK : MainFormWithIterface.IDrawMethod
    {
        /// <summary>
        /// Returns the method names this drawer answers to, paired with the drawing delegate that
        /// takes string parameters, numeric parameters and an id list.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {

            return (new string[] { "ZSD_Y_NDK" }, (s, d, tempIds) =>
             {
                 // P and a arrive in degrees and are converted to radians; Length is fixed at 10.
                 // Each key must exist, or the dictionary indexer throws.
                 double DKH = d["DKH"], DKL = d["DKL"], DKW1 = d["DKW1"], DKW2 = d["DKW2"], DKW3 = d["DKW3"],
                     P = d["P"] * Math.PI / 180, W = d["W"], Length = 10, A = d["a"] * Math.PI / 180;
               
                // Dividing the widths by sin(A) gives lengths along the skewed direction; for
                // example, DKW1 = 2 with a = 30° gives FirstHeight = 4.
                double FirstHeight = DKW1 / Math.Sin(A), SecondHeight = DKW2 / Math.Sin(A), ThirdHeight = DKW3 / Math.Sin(A),
                        SecondThirdHeight = SecondHeight + ThirdHeight;
                // Half of DKL times cot(A) shifts one outline forward and the other back, which
                // skews the ends; for example, DKL = 4 with a = 45° gives ±2.
                double StillState_A_LF = (Length + FirstHeight + DKL * Math.Tan(Math.PI/2 -A)*0.5);
                double StillState_A_R = (Length + FirstHeight - DKL * Math.Tan(Math.PI/2 - A) * 0.5);
                double Rasduse_W_R = Length / Math.Sin(A);
                double rate_doublefold_LF = (Length - W) / Math.Sin(A);
                double Final_LF = Rasduse_W_R + DKL * Math.Tan(Math.PI / 2 - A) * 0.5;
                double Final_R = Rasduse_W_R - DKL * Math.Tan(Math.PI / 2 - A) * 0.5;

                //方位角
                double AngleFromNorth =   d["北偏角"]+A- Math.PI/2  ;
                //底2板  
                var leftFirst = new Point(-Length + StillState_A_LF + FirstHeight, 0.5 * DKL, DKH / Math.Cos(P) - (StillState_A_LF - Length + FirstHeight - Final_LF + rate_doublefold_LF) * Math.Tan(P));//中标
                // Each z is the x offset from a base times tan(P), so points fall along the slope.
                // The upper points also add DKH / cos(P).
                var leftSecond = new Point(-Length + StillState_A_LF + SecondThirdHeight, 0.5 * DKL,  - (StillState_A_LF - Length + SecondThirdHeight - Final_LF + rate_doublefold_LF) * Math.Tan(P));//中标
                var leftThird = new Point(-Length + StillState_A_LF , 0.5 * DKL, -(StillState_A_LF - Length  - Final_LF + rate_doublefold_LF) * Math.Tan(P));//起始
                var leftFourth = new Point(-Length + StillState_A_LF , 0.5 * DKL,  DKH / Math.Cos(P) - (StillState_A_LF - Length  - Final_LF + rate_doublefold_LF) * Math.Tan(P));//中标
                var leftPoints = new Point[] { leftFirst, leftSecond, leftThird, leftFourth };
                // Passing the first element by ref hands the whole contiguous point array to the
                // closed polyline call.
                var pLeft = CCreateObject.CreatePline(ref leftPoints[0], leftPoints.Length, true);
                //底3板
                var rightFirst = new Point(-Length + StillState_A_R + FirstHeight, -0.5 * DKL,  DKH / Math.Cos(P) - (StillState_A_R - Length  + FirstHeight - Final_R + rate_doublefold_LF) * Math.Tan(P));//中标
                var rightSecond = new Point(-Length + StillState_A_R  + SecondThirdHeight, -0.5 * DKL , -(StillState_A_R - Length  + SecondThirdHeight - Final_R + rate_doublefold_LF) * Math.Tan(P));//中标
                var rightThird = new Point(-Length + StillState_A_R , -0.5 * DKL , -(StillState_A_R - Length  - Final_R + rate_doublefold_LF) * Math.Tan(P));//起始
                var rightFourth = new Point(-Length + StillState_A_R, -0.5 * DKL ,  DKH / Math.Cos(P) - (StillState_A_R - Length - Final_R + rate_doublefold_LF) * Math.Tan(P));//中标
                var rightPoints = new Point[] { rightFirst, rightSecond, rightThird, rightFourth };
                var pRight = CCreateObject.CreatePline(ref rightPoints[0], rightPoints.Length, true);
                ulong[] ids ={ pLeft , pRight };
                        
                        // The loft follows the profile order in ids; the profiles are then deleted
                        // so that only the solid remains.
                        ulong id=CCreateObject.LoftSolid(ref ids[0], ids.Length);
                    CCreateObject.ObjectDelete(pLeft);
                    CCreateObject.ObjectDelete(pRight);
                    //将位置转到高程位置
                    CCreateObject.ObjectTransform_Z(id, AngleFromNorth);
                    CCreateObject.ObjectMove(id, new Point(0,0,0),new Point(d["x"], d["y"], d["z"]));

                    //添加扩展数据，绘图方法名和所有传来的参数
                    foreach (var kv in s)
                            Tools.AddXData(id, kv.Key, kv.Value);
                        foreach (var kv in d)
                            Tools.AddXData(id, kv.Key, kv.Value.ToString());
                    //设置颜色
                    var color = (System.Drawing.Color)new WebColorConverter().ConvertFromString(s["color"]);
                        Tools.SetObjectColor(id, color.R, color.G, color.B);
           
            });
        }
    }
}
