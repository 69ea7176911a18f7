using System.Drawing;

using CPDev.Public;
using Public.Common;


namespace CPSim.Trends
{
    public enum TrendTypes { Trend4, TrendXY };
    public enum ChannelLineStyle { None, Solid, Point, Dashed, Dot };
}
