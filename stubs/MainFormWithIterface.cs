// Stand-in for the host program's plug-in interface: the host loads each class that
// implements IDrawMethod and calls DrawMethod(). Only the member the plug-in implements.
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod();
    }
}
