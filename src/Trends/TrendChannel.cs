/*
 * Declares the trend chart kinds and channel line styles.
 */
using System.Drawing;

using CPDev.Public;


namespace CPSim.Trends
{
    public enum TrendTypes { Trend4, TrendXY };
    public enum ChannelLineStyle { None, Solid, Point, Dashed, Dot };
}
