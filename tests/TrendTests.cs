/*
 * Exercises the trend plots. It tests the sample ring buffers of Trend4 and TrendXY, zooming and
 * restoring the plot limits, and mapping window points back to plot values. It also tests how the
 * first channel is drawn and how a TrendWindow samples its channels at cycle ends. Private buffers
 * are read through Field, which fetches a non-public instance field by name and casts it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CPSim.Forms;
using CPSim.Trends;
using Xunit;

namespace CPSim.Tests
{
    public class TrendTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void RingBuffersKeepNewestSamples()
        {
            Trend4 t4 = new Trend4(4, 1000, 5);
            TrendXY xy = new TrendXY(1, 5);
            Assert.Equal(5, t4.bufSize);
            // Eight samples go into five slots, so the first three are overwritten; values are
            // sorted before comparing because the ring's start position is not checked.
            for (int i = 1; i <= 8; i++)
            {
                t4.val[0, 0] = 10 * i;
                t4.AddData(i);
                xy.val[0, 0] = i;
                xy.val[0, 1] = 2 * i;
                xy.AddData();
            }
            Assert.Equal(5, t4.dataCount);
            Assert.Equal(5, xy.dataCount);
            Assert.Equal(new float[] { 4, 5, 6, 7, 8 }, Field<float[]>(t4, "dataX").OrderBy(v => v));
            // Cast walks a 2-D array row by row, so Take(5) gives the first row, which holds
            // channel 0's samples 10 * i for i from 4 to 8.
            Assert.Equal(new float[] { 40, 50, 60, 70, 80 }, Field<float[,]>(t4, "dataY").Cast<float>().Take(5).OrderBy(v => v));
            // The XY buffer keeps the y values 2 * i of the last five samples.
            Assert.Equal(new float[] { 8, 10, 12, 14, 16 }, Field<float[,]>(xy, "dataY").Cast<float>().OrderBy(v => v));
        }

        [Fact]
        public void ZoomInOutGivesStartBackAndRestoreGivesFullLimits()
        {
            TrendBase trend = Trend4.CreateTrend();
            // Zooming in halves both spans around their centres: x 0..200 becomes 50..150, and y
            // -50..200 becomes 12.5..137.5.
            trend.Zoom(1);
            Assert.Equal(new[] { 50f, 150f, 12.5f, 137.5f }, new[] { trend.currentXmin, trend.currentXmax, trend.currentYmin, trend.currentYmax });
            // Two zooms in followed by two zooms out must bring back the limits from before the
            // first zoom.
            trend.Zoom(1);
            trend.Zoom(-1);
            trend.Zoom(-1);
            Assert.Equal(new[] { 0f, 200f, -50f, 200f }, new[] { trend.currentXmin, trend.currentXmax, trend.currentYmin, trend.currentYmax });

            // After a rectangle zoom and a shift of the limits, Zoom(0) must restore the full
            // limits, not an earlier zoom step.
            trend.ZoomToRectangle(new Rectangle(100, 50, 200, 100));
            TrendLimits limits;
            trend.getMinMax(out limits);
            limits.Move(30, -7);
            trend.setMinMax(limits, false);
            trend.Zoom(0);
            Assert.Equal(new[] { 0f, 200f, -50f, 200f }, new[] { trend.currentXmin, trend.currentXmax, trend.currentYmin, trend.currentYmax });
        }

        [Fact]
        public void PointToTrendValueInvertsFrameMappingAfterZoomAndResize()
        {
            // TrendXY draws x from the left edge, Trend4 counts its x axis from the right edge.
            foreach (TrendBase trend in new[] { TrendXY.CreateTrend(), Trend4.CreateTrend() })
            {
                trend.Zoom(1);
                trend.CenterPlotAtPoint(300, 100);
                // The frame is resized after the zoom, so the mapping must follow the new frame.
                trend.setFrame(0, 0, 600, 500);
                bool recorder = trend is Trend4;
                // Screen y grows downward, so the bottom edge yw2 maps to the y minimum; for
                // Trend4 the x minimum lies at the right edge xw2.
                float[] low = trend.PointToTrendValue(recorder ? trend.xw2 : trend.xw1, trend.yw2);
                float[] high = trend.PointToTrendValue(recorder ? trend.xw1 : trend.xw2, trend.yw1);
                // The low corner must match exactly; the high corner is compared to three decimal
                // places because of float rounding.
                Assert.Equal(new[] { trend.currentXmin, trend.currentYmin }, low);
                Assert.Equal(trend.currentXmax, high[0], 3);
                Assert.Equal(trend.currentYmax, high[1], 3);
            }
        }

        [Fact]
        public void Trend4DrawsFirstChannelBehindTimeChannel()
        {
            TrendWindow window = new TrendWindow(Trend4.CreateTrend());
            TrendBase trend = window.trend;
            for (int i = 0; i < 4; i++)
            {
                // Four samples of 100 on channel 0.
                trend.val[0, 0] = 100;
                trend.AddData(i);
            }
            using (Bitmap bmp = new Bitmap(800, 300))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // DrawData is called directly as a paint handler, with no sender, onto an 800 by
                // 300 bitmap.
                trend.DrawData(null, new PaintEventArgs(g, new Rectangle(0, 0, 800, 300)));
                // In the column 2 pixels left of the frame's right edge, some pixel between the
                // frame's top and bottom must be red.
                Assert.Contains(Enumerable.Range(trend.yw1, trend.yw2 - trend.yw1), y => bmp.GetPixel(trend.xw2 - 2, y).ToArgb() == Color.Red.ToArgb());
            }
            window.Dispose();
        }

        [Fact]
        public void CycleEndSamplesEveryIntervalAndSkipsUnparsableValue()
        {
            TrendWindow window = new TrendWindow(Trend4.CreateTrend());
            TrendChannels channels = window.trend.Channels;
            // Every channel starts with a value that parses.
            foreach (ChannelData chan in channels)
                chan.Value = "1.5";
            // With a sample interval of 3, five cycle ends must yield one sample.
            window.trend.sampleInterval = 3;
            for (int i = 0; i < 5; i++)
                window.CycleEnd();
            Assert.Equal(1, window.trend.dataCount);

            // While Ch3 holds text that does not parse, a cycle end adds no sample.
            channels.GetChannel("Ch3").Value = "abc";
            window.CycleEnd();
            Assert.Equal(1, window.trend.dataCount);

            Variable v = new Variable("v", "REAL", 0);
            v.Value = "2.5";
            // Once given a Variable, the channel takes its value from it, so the next sample
            // stores 2.5 in Ch3's slot, val[0, 2].
            channels.GetChannel("Ch3").Variable = v;
            for (int i = 0; i < 3; i++)
                window.CycleEnd();
            Assert.Equal(2, window.trend.dataCount);
            Assert.Equal(2.5f, window.trend.val[0, 2]);
            window.Dispose();
        }
    }
}
