/*
 * Keeps a ring buffer of X, Y and heading samples for each channel and draws them as a
 * two-dimensional path inside a framed, gridded plot. AddData copies the current row of val into
 * the next buffer slot for every channel. DrawData, run from a paint event, draws the frame, grid
 * and labels, then walks back from the newest slot. For each pair of consecutive samples it draws
 * a clipped trail segment, and at every tenth buffer slot it adds a short heading marker. setFrame
 * fixes the plot rectangle and the data-to-pixel scale from the limits current at that call. In
 * non-FIXED mode everything is shifted so that channel 0's newest point sits at the origin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace CPSim.Trends
{
    public class TrendXY:TrendBase
    {
        /// <summary>
        /// Gets the name of the type of the displayed object
        /// </summary>
        public override string TypeName
        {
            get { return "XY plot"; }
        }

        /// <summary>
        /// Marker length in data units, not pixels, because it is added to the sample coordinates
        /// before scaling. Unlike the fields below, it is not marked XmlIgnore.
        /// </summary>
        public float indicatorLength = 17.5f;
        [XmlIgnore]
        public Pen[] dataPenT = new Pen[8];
        [XmlIgnore]
        public Pen[] dataPenM = new Pen[8];
        [XmlIgnore]
        public Pen hLineGridPen = new Pen(Color.Black);
        [XmlIgnore]
        public Pen vLineGridPen = new Pen(Color.Black);
        [XmlIgnore]
        public SolidBrush textBrush = new SolidBrush(Color.Black);
        [XmlIgnore]
        public Font font = new Font(new FontFamily("Microsoft Sans Serif"), 10.0f,FontStyle.Regular,GraphicsUnit.Pixel);
        [XmlIgnore]
        StringFormat titleFormat = new StringFormat();
        [XmlIgnore]
        StringFormat xTextFormat = new StringFormat();
        /// <summary>
        /// Set to Far in the constructor, so each Y label is right-aligned to the point it is drawn
        /// at.
        /// </summary>
        [XmlIgnore]
        StringFormat yTextFormat = new StringFormat();
        [XmlIgnore]
        private float [,] dataX;
        [XmlIgnore]
        private float [,] dataY;
        [XmlIgnore]
        private float [,] dataH;
        /// <summary>
        /// Slot holding the newest sample. AddData advances it before writing, so after a restart
        /// the first sample lands in slot 1, not slot 0.
        /// </summary>
        [XmlIgnore]
        private int wIndx;
        /// <summary>
        /// Read cursor used only while drawing; it starts at wIndx and moves toward older slots.
        /// </summary>
        [XmlIgnore]
        private int rIndx;

        /// <summary>
        /// Defaults to one channel with 1000 samples per buffer.
        /// </summary>
        public TrendXY():this(1, 1000)
        {
        }
        public TrendXY(int chCnt, int BufSize):base()
        {
            chCount = chCnt;
            // Limits are set before setFrame, which derives the pixel scale from the current
            // limits.
            setMinMax(new TrendLimits(0.0f, 200.0f, -100.0f, 100.0f), true);
            
            bufSize =  BufSize;
            dataX = new float[chCount,bufSize];
            dataY = new float[chCount,bufSize];
            dataH = new float[chCount,bufSize];
            // Input row for AddData: column 0 is X, column 1 is Y and column 2 is the heading,
            // which drawing passes through Math.Cos and Math.Sin as radians.
            val = new float[chCount, 3];

            // Default 420 x 400 frame; setFrame turns this into a plot area from x 40 to 405 and y
            // 20 to 380.
            setFrame(0, 0, 420, 400);
            setAxis(10, 10);
            title = "";
            // At least four pens are allocated because slots 0 to 3 are always assigned here and
            // in setPenColors, even for a one-channel trend.
            dataPenT = new Pen[chCount < 4 ? 4 : chCount];
            dataPenT[0] = new Pen(Color.Blue,2.0f);
            dataPenT[1] = new Pen(Color.Red,2.0f);
            dataPenT[2] = new Pen(Color.Green,2.0f);
            dataPenT[3] = new Pen(Color.Black,2.0f);
            for (int i = 4; i < chCount; i++)
            {
                dataPenT[i] = new Pen(Color.Black, 2.0f);
            }
            dataPenM = new Pen[chCount < 4 ? 4 : chCount];
            dataPenM[0] = new Pen(Color.Red,1.0f);
            dataPenM[1] = new Pen(Color.Blue, 1.0f);
            dataPenM[2] = new Pen(Color.Green, 1.0f);
            dataPenM[3] = new Pen(Color.Black, 1.0f);
            for (int i = 4; i < chCount; i++)
            {
                dataPenM[i] = new Pen(Color.Black, 1.0f);
            }
            // Dotted grid lines keep the data lines visually dominant.
            hLineGridPen.DashStyle = DashStyle.Dot;
            vLineGridPen.DashStyle = DashStyle.Dot;

            titleFormat.Alignment = StringAlignment.Center;
            xTextFormat.Alignment = StringAlignment.Center;
            yTextFormat.Alignment = StringAlignment.Far;
        }
        
        /// <summary>
        /// Resetting the count and cursor empties the plot. Buffer contents stay in place but are
        /// never read, because drawing stops after dataCount samples.
        /// </summary>
        public void Restart()
        {
            dataCount = 0;
            wIndx = 0;
        }

        public override void AddData()
        {
            // The count grows by one per call up to bufSize, then stays there while the oldest
            // sample is overwritten; with bufSize 1000, call 1001 leaves it at 1000.
            dataCount = ((dataCount >= bufSize) ? bufSize : ++dataCount);
            // The cursor advances first and is written second, so it runs 1, 2, ... bufSize-1, 0,
            // 1, ... and always points at the newest sample.
            wIndx = ((wIndx >= (bufSize - 1)) ? 0 : ++wIndx);
            // Every channel is written at the same slot, which keeps the channels aligned in time.
            for (int i = 0; i < chCount; i++)
            {
                dataX[i, wIndx] = val[i, 0];
                dataY[i,wIndx] = val[i,1];
                dataH[i,wIndx] = val[i,2];
            }

            if (autoCenter)
            {
                CenterPlotAtLastValue();
            }
        }
        /// <summary>
        /// The margins leave 40 px on the left for Y labels, 15 px on the right and 20 px above and
        /// below. The factors are pixels per data unit: with the default 420-wide frame xw2 - xw1
        /// is 365 px, so a 200-unit X span gives 1.825 px per unit.
        /// </summary>
        public override void setFrame(Int32 x1, Int32 y1, Int32 w, Int32 h)
        {
            xz1 = x1;
            yz1 = y1;
            extFrameWidth = w;
            extFrameHeight = h;
            xw1 = xz1 + 40;
            xw2 = xz1 + extFrameWidth - 15;
            yw1 = yz1 + 20;
            yw2 = yz1 + extFrameHeight -20;
            factorX = (float)(xw2 - xw1) / (currentXmax - currentXmin);
            factorY = (float)(yw2 - yw1) / (currentYmax - currentYmin);
        }

        public override void setAxis(int nX, int nY)
        {
            nAxisX = nX;
            nAxisY = nY;
        }

        /// <summary>
        /// The trail pens take the four colours in order, and all four marker pens take pen4.
        /// Channels beyond the fourth keep their constructor pens.
        /// </summary>
        public override void setPenColors(System.Drawing.Color pen1, System.Drawing.Color pen2, System.Drawing.Color pen3, System.Drawing.Color pen4)
        {
            dataPenT[0] = new Pen(pen1, 2.0f);
            dataPenT[1] = new Pen(pen2, 2.0f);
            dataPenT[2] = new Pen(pen3, 2.0f);
            dataPenT[3] = new Pen(pen4, 2.0f);
            dataPenM[0] = new Pen(pen4, 1.0f);
            dataPenM[1] = new Pen(pen4, 1.0f);
            dataPenM[2] = new Pen(pen4, 1.0f);
            dataPenM[3] = new Pen(pen4, 1.0f);
        }
        
        /// <summary>
        /// The frame, background, grid and labels are drawn first and the data last, so the data
        /// lines sit on top of the grid.
        /// </summary>
        public override void DrawData(object sender, PaintEventArgs e)
        {
            e.Graphics.FillRectangle(extFrameBrush, xz1, yz1, extFrameWidth, extFrameHeight);
            e.Graphics.DrawRectangle(extFramePen, xz1, yz1, extFrameWidth, extFrameHeight);
            e.Graphics.FillRectangle(intFrameBrush, xw1, yw1, xw2 - xw1, yw2 - yw1);
            float x1,x2,y1,y2,px1,px2,py1,py2;
            // In FIXED mode the offsets stay zero, so data are plotted directly against the
            // limits.
            float dataX_offset = 0.0f;
            float dataY_offset = 0.0f;

            if (trendType == TrendType.FIXED)
            {
                // Horizontal grid lines are drawn only at the interior divisions 1..nAxisY-1,
                // because the plot border drawn afterwards supplies the top and bottom edges.
                for (int i = 1; i < nAxisY; i++)
                e.Graphics.DrawLine(hLineGridPen, xw1, yw2 - i * (yw2 - yw1) / nAxisY, xw2, yw2 - i * (yw2 - yw1) / nAxisY);
                // There are nAxisY+1 labels, one per division boundary, placed 3 px left of the
                // plot and raised 7 px to sit near their line.
                for (int i = 0; i <= nAxisY; i++)
                    e.Graphics.DrawString((currentYmin + i * (currentYmax - currentYmin) / nAxisY).ToString(AxisYformat), font, textBrush, xw1 - 3, yw2 - i * (yw2 - yw1) / nAxisY - 7, yTextFormat);
                // Vertical lines are counted from the right edge and labels from the left; with
                // even divisions both land on the same positions.
                for (int i = 1; i < nAxisX; i++)
                    e.Graphics.DrawLine(vLineGridPen, xw2 - i * (xw2 - xw1) / nAxisX, yw1, xw2 - i * (xw2 - xw1) / nAxisX, yw2);
                for (int i = 0; i <= nAxisX; i++)
                    e.Graphics.DrawString((currentXmin + i * (currentXmax - currentXmin) / nAxisX).ToString(AxisXformat), font, textBrush, xw1 + i * (xw2 - xw1) / nAxisX, yw2 + 3, xTextFormat);
            }
            else
            {
                // The newest point of channel 0 becomes the origin, so the view follows it. The
                // labels add the offset back to show actual coordinates: with X limits -100..100
                // and a newest X of 350, the X labels run from 250 to 450.
                dataX_offset = dataX[0, wIndx];
                dataY_offset =dataY[0, wIndx];

                for (int i = 1; i < nAxisY; i++)
                    e.Graphics.DrawLine(hLineGridPen, xw1, yw2 - i * (yw2 - yw1) / nAxisY, xw2, yw2 - i * (yw2 - yw1) / nAxisY);
                for (int i = 0; i <= nAxisY; i++)
                    e.Graphics.DrawString((dataY_offset + currentYmin + i * (currentYmax - currentYmin) / nAxisY).ToString(AxisYformat), font, textBrush, xw1 - 3, yw2 - i * (yw2 - yw1) / nAxisY - 7, yTextFormat);
                for (int i = 1; i < nAxisX; i++)
                    e.Graphics.DrawLine(vLineGridPen, xw2 - i * (xw2 - xw1) / nAxisX, yw1, xw2 - i * (xw2 - xw1) / nAxisX, yw2);
                for (int i = 0; i <= nAxisX; i++)
                    e.Graphics.DrawString((dataX_offset + currentXmin + i * (currentXmax - currentXmin) / nAxisX).ToString(AxisXformat), font, textBrush, xw1 + i * (xw2 - xw1) / nAxisX, yw2 + 3, xTextFormat);
            }
            // The border is drawn after the grid so that it covers the grid's end points.
            e.Graphics.DrawRectangle(intFramePen, xw1, yw1, xw2 - xw1, yw2 - yw1);

            // Drawing starts at the newest sample.
            rIndx = wIndx;
            // dataCount samples give dataCount-1 segments, so with zero or one sample nothing is
            // drawn.
            for (int j = 0; j < (dataCount-1); j++)
            {
                // rPrev is the slot written just before rIndx. It wraps from slot 0 back to
                // bufSize-1.
                int rPrev = rIndx > 0 ? rIndx - 1 : bufSize - 1;
                 {
                    // The slopes are declared outside the channel loop, and each use recomputes
                    // them before reading them.
                    float xDeltaLim =0.0f;
                    float yDeltaLim =0.0f;
                    for (int k = 0; k < chCount; k++)
                    {
                        //
                        // To plot vehicle icon.
                        //
                        if (rIndx % 10 == 0)
                        {
                            // At each slot whose index is a multiple of 10, a segment of
                            // indicatorLength centred on the sample is drawn along the heading.
                            // For example, heading 0 with length 17.5 gives a horizontal segment
                            // from x-8.75 to x+8.75.
                            float halfLen = indicatorLength / 2;
                            // Every channel's marker uses the heading of channel 0.
                            x1 = dataX[k, rIndx] - halfLen * (float)Math.Cos(dataH[0, rIndx]) - dataX_offset;
                            x2 = dataX[k, rIndx] + halfLen * (float)Math.Cos(dataH[0, rIndx]) - dataX_offset;
                            y1 = dataY[k, rIndx] - halfLen * (float)Math.Sin(dataH[0, rIndx]) - dataY_offset;
                            y2 = dataY[k, rIndx] + halfLen * (float)Math.Sin(dataH[0, rIndx]) - dataY_offset;
                            // A marker outside the limits is skipped; the trail segment below is
                            // still drawn.
                            if (((x1 < currentXmin) && (x2 < currentXmin)) || ((x1 > currentXmax) && (x2 > currentXmax)))
                                goto trail;
                            // Clipping is done as two passes, first to the X limits and then to
                            // the Y limits. Each pass slides an end point along the line by
                            // interpolation. A segment that is vertical (x2 == x1) or horizontal (y2
                            // == y1) skips the interpolation for that axis.
                            if (x2 != x1)
                            {
                                // Slope dy/dx moves an end point onto the X limit. With
                                // (x1,y1)=(-10,0), (x2,y2)=(10,20) and an X minimum of 0, the
                                // slope is 1, so the first point becomes (0,10).
                                xDeltaLim = (y2 - y1) / (x2 - x1);
                                if (x1 < currentXmin)
                                {
                                    y1 = xDeltaLim * (currentXmin - x1) + y1;
                                    x1 = currentXmin;
                                }
                                if (x2 < currentXmin)
                                {
                                    y2 = xDeltaLim * (currentXmin - x2) + y2;
                                    x2 = currentXmin;
                                }
                                if (x1 > currentXmax)
                                {
                                    y1 = xDeltaLim * (currentXmax - x1) + y1;
                                    x1 = currentXmax;
                                }
                                if (x2 > currentXmax)
                                {
                                    y2 = xDeltaLim * (currentXmax - x2) + y2;
                                    x2 = currentXmax;
                                }
                            }
                            // After the X pass the segment can lie wholly above or below the
                            // limits, so the Y rejection test runs on the clipped points.
                            if (((y1 < currentYmin) && (y2 < currentYmin)) || ((y1 > currentYmax) && (y2 > currentYmax)))
                                goto trail;
                            if (y2 != y1)
                            {
                                // The inverse slope dx/dy mirrors the X pass for the Y limits.
                                yDeltaLim = (x2 - x1) / (y2 - y1);
                                if (y1 < currentYmin)
                                {
                                    x1 = yDeltaLim * (currentYmin - y1) + x1;
                                    y1 = currentYmin;
                                }
                                if (y2 < currentYmin)
                                {
                                    x2 = yDeltaLim * (currentYmin - y2) + x2;
                                    y2 = currentYmin;
                                }
                                if (y1 > currentYmax)
                                {
                                    x1 = yDeltaLim * (currentYmax - y1) + x1;
                                    y1 = currentYmax;
                                }
                                if (y2 > currentYmax)
                                {
                                    x2 = yDeltaLim * (currentYmax - y2) + x2;
                                    y2 = currentYmax;
                                }
                            }
                            // Coordinates become pixels measured from the plot's bottom-left
                            // corner; the screen Y is yw2 minus py because screen Y grows
                            // downward.
                            px1 = (x1 - currentXmin) * factorX;
                            py1 = (y1 - currentYmin) * factorY;
                            px2 = (x2 - currentXmin) * factorX;
                            py2 = (y2 - currentYmin) * factorY;
                            // Marker style and thickness come from the channel named "Length", not
                            // from channel k.
                            DrawTrendLine(e.Graphics, dataPenM[k],Channels.GetChannel("Length").LineStyle, Channels.GetChannel("Length").LineThickness, xw1 + px1, yw2 - py1, xw1 + px2, yw2 - py2);
                        }
                        //
                        // To plot the trail of the vehicle.
                        //
                    trail:
                        x1 = dataX[k, rIndx] - dataX_offset;
                        // Each trail segment joins this sample to the one before it, using the
                        // same offset as the axes.
                        x2 = dataX[k, rPrev] - dataX_offset;
                        y1 = dataY[k, rIndx] - dataY_offset;
                        y2 = dataY[k, rPrev] - dataY_offset;

                        // This applies the same two-pass clipping as the marker, as nested tests
                        // instead of jumps, so a segment wholly beyond any one limit is not drawn.
                        if (!((x1 < currentXmin) && (x2 < currentXmin)))
                        {
                            if (!((x1 > currentXmax) && (x2 > currentXmax)))
                            {
                                if (x2 != x1)
                                {
                                    xDeltaLim = (y2 - y1) / (x2 - x1);
                                    if (x1 < currentXmin)
                                    {
                                        y1 = xDeltaLim * (currentXmin - x1) + y1;
                                        x1 = currentXmin;
                                    }
                                    if (x2 < currentXmin)
                                    {
                                        y2 = xDeltaLim * (currentXmin - x2) + y2;
                                        x2 = currentXmin;
                                    }
                                    if (x1 > currentXmax)
                                    {
                                        y1 = xDeltaLim * (currentXmax - x1) + y1;
                                        x1 = currentXmax;
                                    }
                                    if (x2 > currentXmax)
                                    {
                                        y2 = xDeltaLim * (currentXmax - x2) + y2;
                                        x2 = currentXmax;
                                    }
                                }
                                if (!((y1 < currentYmin) && (y2 < currentYmin)))
                                {
                                    if (!((y1 > currentYmax) && (y2 > currentYmax)))
                                    {
                                        if (y2 != y1)
                                        {
                                            yDeltaLim = (x2 - x1) / (y2 - y1);
                                            if (y1 < currentYmin)
                                            {
                                                x1 = yDeltaLim * (currentYmin - y1) + x1;
                                                y1 = currentYmin;
                                            }
                                            if (y2 < currentYmin)
                                            {
                                                x2 = yDeltaLim * (currentYmin - y2) + x2;
                                                y2 = currentYmin;
                                            }
                                            if (y1 > currentYmax)
                                            {
                                                x1 = yDeltaLim * (currentYmax - y1) + x1;
                                                y1 = currentYmax;
                                            }
                                            if (y2 > currentYmax)
                                            {
                                                x2 = yDeltaLim * (currentYmax - y2) + x2;
                                                y2 = currentYmax;
                                            }
                                        }
                                        px1 = (x1 - currentXmin) * factorX;
                                        py1 = (y1 - currentYmin) * factorY;
                                        px2 = (x2 - currentXmin) * factorX;
                                        py2 = (y2 - currentYmin) * factorY;
                                        // Trail style and thickness come from channel k itself.
                                        DrawTrendLine(e.Graphics, dataPenT[k], Channels[k].LineStyle, Channels[k].LineThickness, xw1 + px1, yw2 - py1, xw1 + px2, yw2 - py2);
                                    }
                                }
                            }
                        }
                    }
                }
                // The read cursor steps to the older slot, and the wrap in rPrev keeps the walk
                // inside the ring.
                rIndx = rPrev;
            }
        }

        /// <summary>
        /// Factory returning a one-channel XY plot with 1000 samples per buffer, fixed axes and ten
        /// divisions on each axis.
        /// </summary>
        public static TrendBase CreateTrend()
        {
            TrendXY trdXY;
            trdXY = new TrendXY(1, 1000);
            trdXY.trendType = TrendType.FIXED;
            if (trdXY.trendType == TrendType.FIXED)
            {
                trdXY.setMinMax(new TrendLimits(-100.0f, 100.0f, -100.0f, 100.0f), true);
            }
            else
            {
                trdXY.setMinMax(new TrendLimits(-100.0f, 100.0f, -150.0f, 50.0f), true);
            }
            trdXY.setAxis(10, 10);
            return trdXY;
        }

        /// <summary>
        /// Same effect as Restart: stored samples remain but stay hidden until they are
        /// overwritten.
        /// </summary>
        public override void ClearTrendData()
        {
            dataCount = 0;
            wIndx = 0;
        }
    }
}
