using System.Collections.Generic;
using System.Drawing;

namespace CPSim.Trends
{
    /// <summary>
    /// One input of a trend: a bound variable, or a fixed Value text when none is bound.
    /// </summary>
    public class ChannelData
    {
        public string Name { get; set; }
        public Variable Variable { get; set; }
        public string Value { get; set; }
        public Color Color { get; set; }
        public bool Active { get; set; }
        public ChannelLineStyle LineStyle { get; set; }
        public int LineThickness { get; set; }

        public ChannelData(string name, Variable variable, Color color, bool active, ChannelLineStyle lineStyle)
        {
            Name = name;
            Variable = variable;
            Color = color;
            Active = active;
            LineStyle = lineStyle;
            LineThickness = 1;
        }
    }

    /// <summary>
    /// The channels of a trend in the order they were added.
    /// </summary>
    public class TrendChannels : List<ChannelData>
    {
        public ChannelData GetChannel(string name)
        {
            return Find(c => c.Name == name);
        }

        /// <summary>
        /// The bound variable's value, else the channel's Value text.
        /// </summary>
        public string GetChannelValue(string name)
        {
            ChannelData channel = GetChannel(name);
            return (channel.Variable != null) ? channel.Variable.Value : channel.Value;
        }
    }
}
