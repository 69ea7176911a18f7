/*
 * Plots several sampled channels as line traces inside a method shaped as a Windows Forms Paint
 * handler, keeping recent samples in a ring buffer. The constructor sizes the buffers from the
 * time span and sample interval, then sets limits, frame geometry and pens. Each AddData call
 * stores one time stamp and the current val row, overwriting the oldest slot once the buffer is
 * full. DrawData draws the frame, grid and labels, then walks the buffer from newest to oldest
 * sample. Each sample's age relative to the newest time becomes an x position measured leftward
 * from the right edge, and segments are clipped to the Y limits and to the oldest visible age.
 * Restart and ClearTrendData reset only the counters.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace CPSim.Trends
{
    public class Trend4 : TrendBase
    {
        #region Data Members

        // The time axis - yaxis to be allocated dynamically

        [XmlIgnore()]
        float[] dataX;

        /// <summary>
        /// Samples indexed [channel, slot]; slot k matches dataX[k], so column k holds every
        /// channel's value recorded at that time.
        /// </summary>
        [XmlIgnore()]
        float[,] dataY;

        /// <summary>
        /// Slot of the newest sample. AddData advances it before writing, so the first sample after
        /// a reset lands in slot 1 and slot 0 is filled only after the index wraps.
        /// </summary>
        [XmlIgnore()]
        int wIndx;

        /// <summary>
        /// Read cursor used only inside DrawData, starting at wIndx and stepping backward.
        /// </summary>
        [XmlIgnore()]
        int rIndx;

        /// <summary>
        /// Sample spacing, used here only to size the buffer; of the fields declared here it is the
        /// only one without XmlIgnore.
        /// </summary>
        public int interval;

        [XmlIgnore()]
        public Pen[] dataPen = new Pen[8];

        [XmlIgnore()]
        public Pen hLineGridPen = new Pen(Color.Black);

        [XmlIgnore()]
        public Pen vLineGridPen = new Pen(Color.Black);

        [XmlIgnore()]
        public SolidBrush textBrush = new SolidBrush(Color.Black);

        [XmlIgnore()]
        public Font font = new Font(new FontFamily("Microsoft Sans Serif"), 10, FontStyle.Regular, GraphicsUnit.Pixel);

        [XmlIgnore()]
        private StringFormat titleFormat = new StringFormat();

        [XmlIgnore()]
        private StringFormat xTextFormat = new StringFormat();

        /// <summary>
        /// xTextFormat centers X labels under their grid lines; Far alignment right-aligns Y labels
        /// so they end just left of the plot area.
        /// </summary>
        [XmlIgnore()]
        private StringFormat yTextFormat = new StringFormat();

        #endregion
        #region Accessors

        public override string TypeName
        {
            get { return "4-channel trend"; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Four channels, interval 1000 and span 200, which gives 200 buffer slots when xmin is 0.
        /// </summary>
        public Trend4() : this(4, 1000, 200)
        {
        }

        /// <summary>
        ///  Subsidiary constructor to allocate trend arrays given xmax
        /// </summary>
        public Trend4(int chCnt, int interval, float xmax)
        {
            this.chCount = chCnt;

            // setFrame below divides by the current X and Y ranges, so the limits are set before
            // it.
            this.setMinMax(new TrendLimits(0, xmax, -5.0f, 55.0f), true);
            this.interval = interval;
            // One slot per interval across the span, scaled by 1000 and rounded up: span 200 with
            // interval 1000 gives 200 slots, and with interval 10 gives 20000.
            this.bufSize = (int)Math.Ceiling(1000 * (xmax - this.xmin) / this.interval);

            this.dataX = new float[this.bufSize];
            this.dataY = new float[this.chCount, this.bufSize];

            // One row of current channel values; AddData copies this row into the buffer on each
            // call.
            this.val = new float[1, chCnt];


            this.setFrame(0, 0, 800, 300);
            this.setAxis(10, 12);

            this.title = "(c) 4 MS - (B)";
            // The array is replaced with one pen per channel; channels past the fourth draw in
            // black.
            dataPen = new Pen[chCount];
            dataPen[0] = new Pen(Color.Red, 1);
            dataPen[1] = new Pen(Color.Green, 1);
            dataPen[2] = new Pen(Color.Blue, 1);
            dataPen[3] = new Pen(Color.Black, 1);

            for (int i = 4; i < chCount; i++)
            {
                dataPen[i] = new Pen(Color.Black, 1);
            }

            hLineGridPen.DashStyle = DashStyle.Dot;
            vLineGridPen.DashStyle = DashStyle.Dot;

            titleFormat.Alignment = StringAlignment.Center;
            xTextFormat.Alignment = StringAlignment.Center;
            yTextFormat.Alignment = StringAlignment.Far;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Forgets all samples by zeroing the count and write index; old values stay in the arrays,
        /// but DrawData walks only as many as dataCount allows.
        /// </summary>
        public void Restart()
        {
            this.dataCount = 0;
            this.wIndx = 0;
        }

        /// <summary>
        /// Once dataCount reaches bufSize it stays there, and each new sample overwrites the oldest
        /// because the write index wraps from bufSize-1 back to 0.
        /// </summary>
        public override void AddData(float currTime)
        {
            dataCount = (dataCount < bufSize) ? ++dataCount : bufSize;
            wIndx = (wIndx < bufSize - 1) ? ++wIndx : 0;

            dataX[wIndx] = currTime;

            for (int i = 0; i < chCount; i++)
            {
                dataY[i, wIndx] = val[0, i];
            }
        }

        /// <summary>
        /// The plot area is inset 40 pixels on the left, 15 on the right and 20 at top and bottom;
        /// the constructor's 800 by 300 frame gives a plot from x 40 to 785 and y 20 to 280.
        /// </summary>
        public override void setFrame(int x1, int y1, int w, int h)
        {
            xz1 = x1;
            yz1 = y1;
            extFrameWidth = w;
            extFrameHeight = h;
            xw1 = xz1 + 40;
            xw2 = xz1 + extFrameWidth - 15;
            yw1 = yz1 + 20;
            yw2 = yz1 + extFrameHeight - 20;
            // Pixels per data unit, computed from the limits in force at this call.
            this.factorX = (xw2 - xw1) / (currentXmax - currentXmin);
            this.factorY = (yw2 - yw1) / (currentYmax - currentYmin);
        }

        /// <summary>
        /// In recorder mode DrawData draws nX-1 inner vertical grid lines and nX+1 labels; on the Y
        /// axis it draws nY-1 lines and nY+1 labels.
        /// </summary>
        public override void setAxis(int nX, int nY)
        {
            this.nAxisX = nX;
            this.nAxisY = nY;
        }

        /// <summary>
        /// Replaces only the first four channel pens; any later channels keep their pens.
        /// </summary>
        public override void setPenColors(Color pen1, Color pen2, Color pen3, Color pen4)
        {
            dataPen[0] = new Pen(pen1, 1);
            dataPen[1] = new Pen(pen2, 1);
            dataPen[2] = new Pen(pen3, 1);
            dataPen[3] = new Pen(pen4, 1);
        }

        /// <summary>
        /// Repaints the whole chart on each call, in order: frame, Y grid and labels, X grid and
        /// labels chosen by trendType, the plot border, then the traces on top.
        /// </summary>
        public override void DrawData(object sender, PaintEventArgs e)
        {
            // 1. Draw the frame
            e.Graphics.FillRectangle(extFrameBrush, xz1, yz1, extFrameWidth, extFrameHeight);
            e.Graphics.DrawRectangle(extFramePen, xz1, yz1, extFrameWidth, extFrameHeight);
            e.Graphics.FillRectangle(intFrameBrush, xw1, yw1, xw2 - xw1, yw2 - yw1);

            // Y-axis grid lines and labels

            for (int i = 1; i < nAxisY; i++)
            {
                // Lines step upward from the bottom edge yw2; the top and bottom edges are left to
                // the frame.
                e.Graphics.DrawLine(hLineGridPen, xw1, (yw2 - (i * (yw2 - yw1) / nAxisY)),
                    xw2, (yw2 - (i * (yw2 - yw1) / nAxisY)));
            }

            for (int i = 0; i <= nAxisY; i++)
            {
                // With limits -5 to 55 and 12 divisions the labels read -5.0, 0.0 up to 55.0, each
                // shifted up 7 pixels to sit about on its line.
                e.Graphics.DrawString((this.currentYmin + i * (this.currentYmax - this.currentYmin) / nAxisY).ToString("0.0"), font,
                    textBrush, (xw1 - 3), (yw2 - (i * (yw2 - yw1) / nAxisY) - 7), yTextFormat);
            }
            // X-axis
            float xRef = dataX[wIndx];


            // xRef, the newest sample time, is the reference for every x below. Recorder mode uses
            // fixed labels, with currentXmin at the right edge rising leftward, so the axis reads
            // as the age of the data.
            if (trendType == TrendType.Recorder)      // Normal recorder chart
            {
                // X-axis grid lines - the following is the X-axis tagging for normal recorder charts

                for (int i = 1; i < nAxisX; i++)
                {
                    e.Graphics.DrawLine(vLineGridPen, (xw2 - (i * (xw2 - xw1) / nAxisX)), yw1,
                        (xw2 - (i * (xw2 - xw1) / nAxisX)), yw2);
                }

                for (int i = 0; i <= nAxisX; i++)
                {
                    // With limits 0 to 200 and 10 divisions the labels read 0.0 at xw2, then 20.0,
                    // and so on up to 200.0 at xw1.
                    e.Graphics.DrawString((this.currentXmin + i * (this.currentXmax - this.currentXmin) / nAxisX).ToString("0.0"), font,
                    textBrush, (xw2 - (i * (xw2 - xw1) / nAxisX)), (yw2 + 3), xTextFormat);
                }
            }
            else   // Scope chart from right to left
            {
                // Scope mode keeps grid lines at whole multiples of timeUnit in absolute time, so
                // they scroll left as new data arrives.
                float timeUnit = this.currentXmax / nAxisX;

                // With currentXmax 200 and 10 divisions, timeUnit is 20; an xRef of 127 gives
                // pLast 7, so the first line sits 7 units left of the right edge and is labelled
                // 120.0.
                float pLast = (float)(xRef % timeUnit);

                // Tagging the X-axis and drawing the vertical grid lines
                for (int i = 0; i < nAxisX; i++)
                {
                    // Continuing the example, the times step back as 120, 100, and so on down to
                    // 0, -20, -40 and -60.
                    float dataTime = xRef - pLast - i * (this.currentXmax - this.currentXmin) / nAxisX;

                    // Lines before time 0 are not drawn, so early in a run fewer than nAxisX lines
                    // appear.
                    if (dataTime >= 0)
                    {
                        e.Graphics.DrawLine(vLineGridPen, (xw2 - pLast * factorX - (i * (xw2 - xw1) / nAxisX)),
                        yw1, (xw2 - pLast * factorX - (i * (xw2 - xw1) / nAxisX)), yw2);

                        e.Graphics.DrawString((dataTime).ToString("0.0"), font,
                        textBrush, (xw2 - pLast * factorX - (i * (xw2 - xw1) / nAxisX)), (yw2 + 3), xTextFormat);
                    }
                }

            }

            //  Draw the graph frame
            e.Graphics.DrawRectangle(intFramePen, xw1, yw1, xw2 - xw1, yw2 - yw1);

            // Draw each data line from the right (from new to old)

            rIndx = wIndx;

            // Channels[0] is the window's "Time" channel, so series j takes Channels[j + 1]. Ages
            // are drawn leftward from currentXmin at xw2, like the labels.
            // n samples give n-1 segments. The walk goes from newest to oldest, wrapping from slot
            // 0 to bufSize-1.
            for (int i = 0; i < (dataCount - 1); i++)
            {
                // Index of the next older sample, wrapping from slot 0 to bufSize-1.
                int rPrev = (rIndx > 0) ? rIndx - 1 : bufSize - 1;

                // Calibrating the xRef, all x-values are relative to xRef - from right(0) to left
                float x1 = xRef - dataX[rIndx];
                // x1 is the age of the newer end and x2 the age of the older end.
                float x2 = xRef - dataX[rPrev];

                // When time stamps rise with each sample, ages only grow along the walk, so every
                // later segment is also out of the window.
                if (x1 >= this.currentXmax)  break;   // Info falls out of plot area - exit

                // The segment crosses the oldest visible age, so its older end is replaced by the
                // point on the segment at currentXmax.
                if (x2 > this.currentXmax)    // Edge case
                {
                    for (int j = 0; j < chCount; j++)
                    {
                        if (Channels[j + 1].Active)
                        {
                            float y1 = dataY[j, rIndx];
                            // For x1 180 and x2 220 with values 10 and 30 and currentXmax 200, the
                            // fraction is 20/40, so y2 becomes 20.
                            float y2 = (dataY[j, rPrev] - dataY[j, rIndx]) * (this.currentXmax - x1) / (x2 - x1) + dataY[j, rIndx]; // y2 on currentXmax

                            // A segment lying wholly above or wholly below the Y range is skipped
                            // for this channel only.
                            if ((y1 > this.currentYmax && y2 > this.currentYmax) || (y1 < this.currentYmin && y2 < this.currentYmin)) continue;  // out-of-frame

                            float xx1, xx2;

                            // An end outside the range is moved along the segment, which now ends
                            // at currentXmax, to where it meets the limit, and drawn on that limit.
                            // The divisor y2 - y1 cannot be zero here, because the other end is not
                            // beyond the same limit.
                            if (y1 > this.currentYmax) xx1 = x1 + (this.currentXmax - x1) * (this.currentYmax - y1) / (y2 - y1);
                            else if (y1 < this.currentYmin) xx1 = x1 + (this.currentXmax - x1) * (this.currentYmin - y1) / (y2 - y1);
                            else xx1 = x1;

                            if (y2 > this.currentYmax) xx2 = x1 + (this.currentXmax - x1) * (this.currentYmax - y1) / (y2 - y1);
                            else if (y2 < this.currentYmin) xx2 = x1 + (this.currentXmax - x1) * (this.currentYmin - y1) / (y2 - y1);
                            else xx2 = this.currentXmax;
                            // After the ends have moved in x, the y values are clamped so each
                            // drawn end lies on the limit it crossed.
                            y1 = Math.Min(Math.Max(y1, this.currentYmin), this.currentYmax);
                            y2 = Math.Min(Math.Max(y2, this.currentYmin), this.currentYmax);

                            // Ages map to pixels leftward from xw2, and values map upward from
                            // yw2.
                            DrawTrendLine(e.Graphics, dataPen[j], Channels[j + 1].LineStyle, Channels[j + 1].LineThickness,
                                            xw2 - (xx1 - this.currentXmin) * factorX, yw2 - (y1 - this.currentYmin) * factorY, xw2 - (xx2 - this.currentXmin) * factorX, yw2 - (y2 - this.currentYmin) * factorY);
                        }
                    }
                }
                else
                {
                    // Middle case - the line can lie entirely in and out of the graph limits
                    for (int j = 0; j < chCount; j++)
                    {
                        if (Channels[j + 1].Active)
                        {
                            float y1 = dataY[j, rIndx];
                            float y2 = dataY[j, rPrev];

                            if ((y1 > this.currentYmax && y2 > this.currentYmax) || (y1 < this.currentYmin && y2 < this.currentYmin)) continue;  // out-of-frame

                            float xx1, xx2, yy1, yy2;

                            // yy1 and yy2 are pixel heights above yw2; a clipped end gets the full
                            // plot height at the top limit or 0 at the bottom. For y1 60 and y2 40
                            // with a maximum of 55, the crossing lies a quarter of the way from x1
                            // to x2.
                            if (y1 > this.currentYmax) { xx1 = x1 + (x2 - x1) * (this.currentYmax - y1) / (y2 - y1); yy1 = yw2 - yw1; }
                            else if (y1 < this.currentYmin) { xx1 = x1 + (x2 - x1) * (this.currentYmin - y1) / (y2 - y1); yy1 = 0; }
                            else { xx1 = x1; yy1 = (y1 - this.currentYmin) * factorY; }

                            if (y2 > this.currentYmax) { xx2 = x1 + (x2 - x1) * (this.currentYmax - y1) / (y2 - y1); yy2 = yw2 - yw1; }
                            else if (y2 < this.currentYmin) { xx2 = x1 + (x2 - x1) * (this.currentYmin - y1) / (y2 - y1); yy2 = 0; }
                            else { xx2 = x2; yy2 = (y2 - this.currentYmin) * factorY; }

                            DrawTrendLine(e.Graphics, dataPen[j], Channels[j + 1].LineStyle, Channels[j + 1].LineThickness,
                                            xw2 - (xx1 - this.currentXmin) * factorX, yw2 - yy1, xw2 - (xx2 - this.currentXmin) * factorX, yw2 - yy2);

                        }
                    }
                }

                // Steps the cursor one sample older for the next segment.
                rIndx = rPrev;
            }
        }

        /// <summary>
        /// Preset chart with four channels, interval 10 and span 200, which gives 20000 slots when
        /// xmin is 0; it then sets Y limits of -50 to 200, 10 by 5 divisions and recorder mode.
        /// </summary>
        public static TrendBase CreateTrend()
        {
            Trend4 trend = new Trend4(4, 10, 200);
            trend.setMinMax(new TrendLimits(0, 200, -50, 200), true);
            trend.setAxis(10, 5);
            trend.trendType = TrendType.Recorder;

            return trend;
        }

        /// <summary>
        /// Clear the trend
        /// </summary>
        public override void ClearTrendData()
        {
            // Same reset as Restart: only the counters go to zero.
            dataCount = 0;
            wIndx = 0;
        }
        #endregion
    }
}
