using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CPSim.Trends
{
    /// <summary>
    /// Values of TrendBase.trendType. Both lie below 1, which TrendWindow takes as "plot the channel
    /// values".
    /// </summary>
    public static class TrendType
    {
        // Trend4: the newest sample sits at the right edge, the x axis counts its age leftward.
        public const int Recorder = 0;
        // TrendXY: fixed axes in absolute coordinates.
        public const int FIXED = -1;
    }

    /// <summary>
    /// A view rectangle in trend units.
    /// </summary>
    public class TrendLimits
    {
        public float xMin, xMax, yMin, yMax;

        public TrendLimits(float xMin, float xMax, float yMin, float yMax)
        {
            this.xMin = xMin;
            this.xMax = xMax;
            this.yMin = yMin;
            this.yMax = yMax;
        }

        public void Move(float dx, float dy)
        {
            xMin += dx;
            xMax += dx;
            yMin += dy;
            yMax += dy;
        }
    }

    /// <summary>
    /// Common part of the trends: the frame in pixels, the full and the current (zoomed or moved)
    /// limits, the mapping between them and the channels.
    /// </summary>
    public abstract class TrendBase
    {
        #region Data Members

        public int chCount;
        [XmlIgnore()]
        public int bufSize;
        [XmlIgnore()]
        public int dataCount;
        // The values of the next sample, laid out by each trend.
        [XmlIgnore()]
        public float[,] val;
        public string title = "";

        // The outer frame (xz1, yz1 and its size) and the inner plot area (xw1..xw2, yw1..yw2).
        public int xz1, yz1, extFrameWidth, extFrameHeight;
        public int xw1, xw2, yw1, yw2;
        // Pixels per trend unit of the current view.
        public float factorX, factorY;
        // Full limits, and the limits of the current view.
        public float xmin, xmax, ymin, ymax;
        public float currentXmin, currentXmax, currentYmin, currentYmax;
        public int nAxisX, nAxisY;

        [XmlIgnore()]
        public Brush extFrameBrush = new SolidBrush(Color.WhiteSmoke);
        [XmlIgnore()]
        public Pen extFramePen = new Pen(Color.Gray);
        [XmlIgnore()]
        public Brush intFrameBrush = new SolidBrush(Color.White);
        [XmlIgnore()]
        public Pen intFramePen = new Pen(Color.Black);

        public int trendType;
        [XmlIgnore()]
        public TrendChannels Channels = new TrendChannels();
        // A sample is taken every sampleInterval cycles.
        public int sampleInterval = 1;
        // Centre the view at the newest value after each sample.
        public bool autoCenter;
        public string AxisXformat = "0.0";
        public string AxisYformat = "0.0";

        #endregion
        #region Accessors

        public abstract string TypeName { get; }

        /// <summary>
        /// The size of the outer frame, which the trend window takes as its client size.
        /// </summary>
        [XmlIgnore()]
        public Size Size
        {
            get { return new Size(extFrameWidth, extFrameHeight); }
        }

        // Trend4 measures its x axis from the right edge of the plot area.
        bool RightToLeft
        {
            get { return this is Trend4; }
        }

        #endregion
        #region Overridables

        public virtual void AddData(float x)
        {
        }

        public virtual void AddData()
        {
        }

        public abstract void setFrame(int x1, int y1, int w, int h);
        public abstract void setAxis(int nX, int nY);
        public abstract void setPenColors(Color pen1, Color pen2, Color pen3, Color pen4);
        public abstract void DrawData(object sender, PaintEventArgs e);
        public abstract void ClearTrendData();

        #endregion
        #region Limits and zoom

        /// <summary>
        /// Sets the current view; with all set, also the full limits that Zoom(0) restores.
        /// </summary>
        public void setMinMax(TrendLimits limits, bool all)
        {
            if (all)
            {
                xmin = limits.xMin;
                xmax = limits.xMax;
                ymin = limits.yMin;
                ymax = limits.yMax;
            }
            currentXmin = limits.xMin;
            currentXmax = limits.xMax;
            currentYmin = limits.yMin;
            currentYmax = limits.yMax;
            factorX = (xw2 - xw1) / (currentXmax - currentXmin);
            factorY = (yw2 - yw1) / (currentYmax - currentYmin);
        }

        public void getMinMax(out TrendLimits limits)
        {
            limits = new TrendLimits(currentXmin, currentXmax, currentYmin, currentYmax);
        }

        /// <summary>
        /// Pixel position to trend units of the current view: [x, y].
        /// </summary>
        public float[] PointToTrendValue(float x, float y)
        {
            float vx = RightToLeft ? (xw2 - x) / factorX : (x - xw1) / factorX;
            return new float[] { currentXmin + vx, currentYmin + (yw2 - y) / factorY };
        }

        /// <summary>
        /// Shows the part of the plot under a pixel rectangle. A rectangle of a few pixels is a
        /// click and changes nothing.
        /// </summary>
        public void ZoomToRectangle(Rectangle rect)
        {
            if (rect.Width < 4 || rect.Height < 4)
                return;
            float[] a = PointToTrendValue(rect.Left, rect.Top);
            float[] b = PointToTrendValue(rect.Right, rect.Bottom);
            setMinMax(new TrendLimits(Math.Min(a[0], b[0]), Math.Max(a[0], b[0]),
                Math.Min(a[1], b[1]), Math.Max(a[1], b[1])), false);
        }

        /// <summary>
        /// 1 halves the view around its centre, -1 doubles it, 0 restores the full limits.
        /// </summary>
        public void Zoom(int direction)
        {
            if (direction == 0)
            {
                setMinMax(new TrendLimits(xmin, xmax, ymin, ymax), false);
                return;
            }
            float scale = (direction > 0) ? 0.5f : 2.0f;
            CenterAt((currentXmin + currentXmax) / 2, (currentYmin + currentYmax) / 2, scale);
        }

        public void CenterPlotAtPoint(int x, int y)
        {
            float[] v = PointToTrendValue(x, y);
            CenterAt(v[0], v[1], 1);
        }

        /// <summary>
        /// Centres the view at the newest sample: the track point of TrendXY (drawn at the origin
        /// when the axes follow it), or the first channel's value of Trend4 with the newest time at
        /// the right edge.
        /// </summary>
        public void CenterPlotAtLastValue()
        {
            if (dataCount == 0)
                return;
            if (this is TrendXY)
            {
                bool fixedAxes = (trendType == TrendType.FIXED);
                CenterAt(fixedAxes ? val[0, 0] : 0, fixedAxes ? val[0, 1] : 0, 1);
            }
            else
            {
                CenterAt((currentXmax - currentXmin) / 2, val[0, 0], 1);
            }
        }

        void CenterAt(float x, float y, float scale)
        {
            float hx = (currentXmax - currentXmin) * scale / 2;
            float hy = (currentYmax - currentYmin) * scale / 2;
            setMinMax(new TrendLimits(x - hx, x + hx, y - hy, y + hy), false);
        }

        #endregion
        #region Drawing

        /// <summary>
        /// Draws one segment of a channel, clipped to the plot area. Point marks both ends only.
        /// </summary>
        public void DrawTrendLine(Graphics g, Pen pen, ChannelLineStyle style, int thickness, float x1, float y1, float x2, float y2)
        {
            if (style == ChannelLineStyle.None)
                return;
            GraphicsState state = g.Save();
            g.IntersectClip(new Rectangle(xw1, yw1, xw2 - xw1 + 1, yw2 - yw1 + 1));
            if (style == ChannelLineStyle.Point)
            {
                using (SolidBrush brush = new SolidBrush(pen.Color))
                {
                    float d = thickness + 2;
                    g.FillEllipse(brush, x1 - d / 2, y1 - d / 2, d, d);
                    g.FillEllipse(brush, x2 - d / 2, y2 - d / 2, d, d);
                }
            }
            else
            {
                pen.Width = thickness;
                pen.DashStyle = (style == ChannelLineStyle.Dashed) ? DashStyle.Dash
                    : (style == ChannelLineStyle.Dot) ? DashStyle.Dot : DashStyle.Solid;
                g.DrawLine(pen, x1, y1, x2, y2);
            }
            g.Restore(state);
        }

        #endregion
    }
}
