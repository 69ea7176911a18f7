/*
 * Shows a live trend in a picture box that fills the form. The constructor gives the passed trend
 * a fresh channel set, chosen by whether the trend is a Trend4 or a TrendXY. On Shown, CycleEnd is
 * attached to the current VM target's cycle event, and FormClosing detaches it. On every
 * sampleInterval-th cycle, CycleEnd parses the channel values into trend.val row 0, calls AddData
 * and repaints. A mouse press starts a zoom rectangle, and holding still for the timer interval
 * switches to panning instead. The wheel and the context menu zoom or recenter through the trend's
 * own methods.
 */
namespace CPSim.Forms {
    using System;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Linq;
    using System.Windows.Forms;
    using CPSim.Trends;
    using CPDev.Public;

    public partial class TrendWindow : Form {
        /// <summary>
        /// The properties dialog receives this same object. Its Channels collection is replaced in
        /// the constructor.
        /// </summary>
        public TrendBase trend;
        /// <summary>
        /// Set only in the constructor. It selects which branch of CycleEnd samples the channels.
        /// </summary>
        public TrendTypes TrendType;
        /// <summary>
        /// Counts the cycles since the last sample. It is reset to 0 when a sample is taken or when
        /// the dialog changes the interval.
        /// </summary>
        int currentCycle;
        /// <summary>
        /// Only copied to and from the properties dialog's aspect-ratio checkbox here.
        /// </summary>
        bool keepAspectRatio;
        // Step of the test curve of an XY trend whose type is not real data; it advances by one
        // every sample.
        float stepAnglevel = 0;
        /// <summary>
        /// startZoomPos is the press point, and while panning it becomes the last mouse point, so
        /// each move applies only the new offset. currentZoomPos is the latest press or move point,
        /// which the "Mouse pointer" menu item centers on.
        /// </summary>
        Point startZoomPos, currentZoomPos;
        /// <summary>
        /// True from a press until release, or until the hold timer switches to panning.
        /// </summary>
        bool drawingZoomRectangle;
        /// <summary>
        /// Set only by the hold timer and cleared on mouse up.
        /// </summary>
        bool movingTrend;
        Rectangle zoomRectangle;

        public TrendWindow(TrendBase ntrend) {
            InitializeComponent();

            // The wheel is not among the designer's event hookups, so it is attached here.
            this.MouseWheel += new MouseEventHandler(TrendWindow_MouseWheel);

            trend = ntrend;

            // Setting ClientSize raises SizeChanged, which calls setFrame. That only works because
            // trend was assigned above; otherwise the handler returns early.
            ClientSize = ntrend.Size;
            // Any channels the trend already had are discarded. The channel names added below must
            // match the lookups in TrendPrepare and CycleEnd.
            trend.Channels = new TrendChannels();
            if (ntrend is Trend4) {
                TrendType = TrendTypes.Trend4;
                // "Time" is transparent with no line style. CycleEnd passes its value to AddData
                // rather than into val.
                trend.Channels.Add(new ChannelData("Time", null, Color.Transparent, false, ChannelLineStyle.None));
                trend.Channels.Add(new ChannelData("Ch1", null, Color.Red, true, ChannelLineStyle.Solid));
                trend.Channels.Add(new ChannelData("Ch2", null, Color.Green, true, ChannelLineStyle.Solid));
                trend.Channels.Add(new ChannelData("Ch3", null, Color.Blue, true, ChannelLineStyle.Solid));
                trend.Channels.Add(new ChannelData("Ch4", null, Color.Black, true, ChannelLineStyle.Solid));
            } else if (ntrend is TrendXY) {
                TrendType = TrendTypes.TrendXY;
                // Only X and Length are given visible colors. Y and Angle are transparent with no
                // line style and serve as inputs only.
                trend.Channels.Add(new ChannelData("X", null, Color.Blue, true, ChannelLineStyle.Solid));
                trend.Channels.Add(new ChannelData("Y", null, Color.Transparent, false, ChannelLineStyle.None));                
                trend.Channels.Add(new ChannelData("Angle", null, Color.Transparent, false, ChannelLineStyle.None));
                trend.Channels.Add(new ChannelData("Length", null, Color.Red, true, ChannelLineStyle.Point));
            }
        }

        /// <summary>
        /// Copies the four channel colors to the trend's pens in a fixed order. Any trend that is
        /// not a Trend4 uses the XY channel names. It runs after the properties dialog closes with
        /// OK, so color edits take effect.
        /// </summary>
        void TrendPrepare() {
            if (trend is Trend4) {
                trend.setPenColors(
                    trend.Channels.GetChannel("Ch1").Color,
                    trend.Channels.GetChannel("Ch2").Color,
                    trend.Channels.GetChannel("Ch3").Color,
                    trend.Channels.GetChannel("Ch4").Color
                );
            } else {
                trend.setPenColors(
                    trend.Channels.GetChannel("X").Color,
                    trend.Channels.GetChannel("Y").Color,
                    trend.Channels.GetChannel("Angle").Color,
                    trend.Channels.GetChannel("Length").Color
                );
            }
        }

        /// <summary>
        /// The trend draws first, then the labels of active channels are drawn left to right along
        /// its top edge, each spaced by its measured width plus 10 px.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e) {
            trend.DrawData(sender, e);

            // Draw channel labels
            float xp = trend.xw1 + 3;
            FontFamily family = new FontFamily(GenericFontFamilies.Monospace);
            Font font = new Font(family, 10, FontStyle.Regular, GraphicsUnit.Pixel);
            foreach (ChannelData chan in trend.Channels) {
                if (chan.Active) {
                    Color color = chan.Color;
                    // A transparent channel would have an invisible label, so gray is used
                    // instead.
                    if (color == Color.Transparent) {
                        color = Color.Gray;
                    }
                    SolidBrush brush = new SolidBrush(color);
                    // The label is the bound variable's short name, or the channel's Value when no
                    // variable is bound.
                    String txt = String.Format("{0}", chan.Variable==null?chan.Value:chan.Variable.ShortName);
                    e.Graphics.DrawString(txt, font, brush, xp, trend.yz1 + 3, StringFormat.GenericDefault);
                    xp += e.Graphics.MeasureString(txt, font).Width + 10;
                    brush.Dispose();
                }
            }

            // While dragging, the bottom-right corner shows its trend coordinates with up to four
            // decimals, for example "1.5:0.25".
            if (drawingZoomRectangle) {
                SolidBrush brush = new SolidBrush(Color.Gray);
                Rectangle rect = getSelectRectangle();
                float[] val = trend.PointToTrendValue(rect.Right, rect.Bottom);
                String txt = String.Format("{0:0.####}:{1:0.####}", val[0], val[1]);
                e.Graphics.DrawString(txt, font, brush, rect.Right, rect.Bottom, StringFormat.GenericDefault);
                e.Graphics.DrawRectangle(Pens.Gray, rect);
                brush.Dispose();
            }
            font.Dispose();
            family.Dispose();
        }
        
        /// <summary>
        /// Called when the user double clicks on the trend area, shows the properties window.
        /// </summary>
        void pictureBox1_DoubleClick(object sender, EventArgs e) {
            // The dialog gets the same channel collection object, not a copy of the reference's
            // contents.
            var prop = new TrendProperties(trend);
            prop.TrendChannels = trend.Channels;
            prop.numericUpDownSampleInterval.Value = trend.sampleInterval;
            prop.textBoxTitle.Text = Text;
            prop.chkAspectRatio.Checked = keepAspectRatio;

            if (prop.ShowDialog() == DialogResult.OK) {
                TrendPrepare();
                // The counter is restarted only when the interval really changed, so the next
                // sample comes a full new interval later.
                if (trend.sampleInterval != (int)prop.numericUpDownSampleInterval.Value) {
                    trend.sampleInterval = (int)prop.numericUpDownSampleInterval.Value;
                    currentCycle = 0;
                }
                Text = prop.textBoxTitle.Text;
                keepAspectRatio = prop.chkAspectRatio.Checked;
                pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// Called when the form is shown.
        /// </summary>
        void TrendWindow_Shown(object sender, EventArgs e) {
            // With no VM target nothing is subscribed, and the window only shows the one sample
            // taken below.
            if (Form1.CPSimForm.VMCurrentTarget!=null)
                Form1.CPSimForm.VMCurrentTarget.OnCycleEnd += new CycleEndEvent(CycleEnd);
            // Samples once at once. This call counts as cycle 1, so with an interval of 1 data
            // appears immediately.
            CycleEnd();
        }

        /// <summary>
        /// Called every time a cycle has ended.
        /// </summary>
        public void CycleEnd() {
            // For example, with sampleInterval 5, cycles 1 to 4 return early, and cycle 5 samples
            // and resets the count to 0.
            if (++currentCycle % this.trend.sampleInterval != 0) 
                return;
            currentCycle = 0;

            switch (TrendType) {
                case TrendTypes.Trend4: {
                        // Parsing uses the invariant culture, so values must use "." as the
                        // decimal point. A null or non-numeric value is swallowed by the empty
                        // catch, dropping the sample, but any val cells written before the failure
                        // keep their new values.
                        try {                        
                            trend.val[0, 0] = float.Parse(this.trend.Channels.GetChannelValue("Ch1"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                            trend.val[0, 1] = float.Parse(this.trend.Channels.GetChannelValue("Ch2"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                            trend.val[0, 2] = float.Parse(this.trend.Channels.GetChannelValue("Ch3"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                            trend.val[0, 3] = float.Parse(this.trend.Channels.GetChannelValue("Ch4"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                            // The four channel values must be in val row 0 before AddData is
                            // called with the Time value.
                            trend.AddData(float.Parse(this.trend.Channels.GetChannelValue("Time"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                            pictureBox1.Refresh();
                        } catch {}
                    }
                    break;
                case TrendTypes.TrendXY: {
                    // Any parse or cast failure in this branch is swallowed by the empty catch,
                    // and the sample is skipped.
                    try {
                        string x, y, angle, length;
                        x = trend.Channels.GetChannelValue("X");
                        y = trend.Channels.GetChannelValue("Y");
                        angle = trend.Channels.GetChannelValue("Angle");
                        length = trend.Channels.GetChannelValue("Length");
                        // The indicator length depends on the Length channel. If the channel is
                        // inactive the length is 0. If its value is null the length is 0.035*500 =
                        // 17.5. A value ending in "%" is a share of the current x range: with xMin
                        // 0, xMax 200 and "10%", the length is 200*10/100 = 20. Any other value is
                        // used as is.
                        if (trend.Channels.GetChannel("Length").Active) {
                            if (length != null) {
                                if (length.Contains("%")) {
                                    length = length.Replace("%", "");
                                    TrendLimits limits;
                                    trend.getMinMax(out limits);
                                    ((TrendXY)trend).indicatorLength = (limits.xMax - limits.xMin) * float.Parse(length, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) / 100;
                                } else {
                                    ((TrendXY)trend).indicatorLength = float.Parse(length, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                }
                            } else {
                                ((TrendXY)trend).indicatorLength = 0.035f * 500;
                            }
                        } else {
                            ((TrendXY)trend).indicatorLength = 0f;
                        }
                        // Real data needs X, Y and Angle. If any is null the method returns
                        // without adding a sample, even though the counter was already reset.
                        if (trend.trendType < 1) {
                            if (x == null || y == null || angle == null)
                                return;

                            // Y goes into column 0 and X into column 1.
                            trend.val[0, 0] = float.Parse(y, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                            trend.val[0, 1] = float.Parse(x, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                            // The angle in degrees is mapped to 90 minus the angle, then converted
                            // to radians. For example, 0° becomes about 1.5708 and 90° becomes 0.
                            trend.val[0, 2] = (-float.Parse(angle, System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + 90) * 3.14159265f / 180.0f;
                        } else {
                            // The test curve is y = 10·sin(2π·step/180), which repeats every 90
                            // samples, with x = 0.05·step and a fixed angle of 60°, which gives
                            // (90-60)° ≈ 0.5236 rad. For example, at step 45: y = 10 and x = 2.25.
                            float ampDegree = 10f;
                            stepAnglevel = stepAnglevel + 1f;
                            float angleGrado = 60;
                            trend.val[0, 0] = ampDegree * (float)Math.Sin((2 * 3.14159265f * stepAnglevel) / 180);
                            trend.val[0, 1] = 0.05f * stepAnglevel;
                            trend.val[0, 2] = (-angleGrado + 90) * 3.14159265f / 180.0f;
                        }
                        trend.AddData();
                        pictureBox1.Refresh();                    
                    }catch {}
                    }
                    break;
            }
        }



        void TrendWindow_FormClosing(object sender, FormClosingEventArgs e) {
            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            if (Form1.CPSimForm.VMCurrentTarget != null)
                Form1.CPSimForm.VMCurrentTarget.OnCycleEnd -= new CycleEndEvent(CycleEnd);
        }

        /// <summary>
        /// Called when the form is resized.
        /// </summary>
        private void TrendWindow_SizeChanged(object sender, EventArgs e) {
            // The picture box fills the form, so the trend frame follows the client size to keep
            // pixel-to-value mapping correct. Autoscaling in InitializeComponent resizes before the
            // trend is set.
            if (trend == null) return;
            // Keeps the trend frame equal to the client area, so that pixel-to-value conversions
            // match what is on screen.
            trend.setFrame(0, 0, ClientSize.Width, ClientSize.Height);
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Normalizes the drag so width and height are never negative. For example, start (50,40)
        /// and current (20,60) give x 20, y 40, width 30, height 20.
        /// </summary>
        private Rectangle getSelectRectangle() {
            return new Rectangle(
                Math.Min(startZoomPos.X, currentZoomPos.X),
                Math.Min(startZoomPos.Y, currentZoomPos.Y),
                Math.Abs(startZoomPos.X - currentZoomPos.X),
                Math.Abs(startZoomPos.Y - currentZoomPos.Y)
            );
        }

        /// <summary>
        /// Every mouse button comes here, including a right click that opens the menu, so both
        /// positions are set to the press point. The timer is started so that holding still
        /// switches to panning.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e) {
            currentZoomPos = startZoomPos = e.Location;
            drawingZoomRectangle = true;
            Cursor = Cursors.Cross;
            pictureBox1.Invalidate();
            timerMouseDown.Enabled = true;
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e) {
            // Any move stops the timer, so panning starts only when the mouse stays still until
            // the first tick after the press.
            timerMouseDown.Enabled = false;
            if (drawingZoomRectangle || movingTrend) {
                currentZoomPos = e.Location;
                pictureBox1.Invalidate();
            } 
            // Converts both points to trend values and shifts the limits by start minus end, so
            // the plot follows the cursor. start is then advanced so the next move adds only its
            // own offset.
            if(movingTrend) {
                float[] startPosition = trend.PointToTrendValue(startZoomPos.X, startZoomPos.Y);
                float[] endPosition = trend.PointToTrendValue(currentZoomPos.X, currentZoomPos.Y);

                TrendLimits limits;
                trend.getMinMax(out limits);

                limits.Move(startPosition[0] - endPosition[0], startPosition[1] - endPosition[1]);
                trend.setMinMax(limits, false);

                pictureBox1.Invalidate();
                startZoomPos = currentZoomPos;
            }
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e) {
            timerMouseDown.Enabled = false;
            // The selected rectangle, in picture-box pixels, is handed to the trend to zoom into.
            if (drawingZoomRectangle) {
                drawingZoomRectangle = false;
                trend.ZoomToRectangle(getSelectRectangle());
                zoomRectangle = Rectangle.Empty;
                pictureBox1.Invalidate();
            }

            // Leaves pan mode, applying any offset between the last pan point and the current
            // position.
            if (movingTrend) {
                movingTrend = false;
                float[] startPosition = trend.PointToTrendValue(startZoomPos.X, startZoomPos.Y);
                float[] endPosition = trend.PointToTrendValue(currentZoomPos.X, currentZoomPos.Y);

                TrendLimits limits;
                trend.getMinMax(out limits);

                limits.Move(startPosition[0] - endPosition[0], startPosition[1] - endPosition[1]);
                trend.setMinMax(limits, false);

                pictureBox1.Invalidate();
            }
            Cursor = Cursors.Default;
        }

        private void centerPlotToolStripMenuItem_Click(object sender, EventArgs e) {
            trend.CenterPlotAtLastValue();
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Shared by both zoom items. Each item's Tag holds the step as text, "1" for zoom in and
        /// "-1" for zoom out, which is parsed and passed to Zoom.
        /// </summary>
        private void x2ToolStripMenuItem_Click(object sender, EventArgs e) {
            ToolStripItem item = sender as ToolStripItem;
            trend.Zoom(int.Parse((string)item.Tag));
            pictureBox1.Refresh();
        }

        private void TrendWindow_MouseWheel(object sender, MouseEventArgs e) {
            // A negative delta zooms like the "Zoom out" item. A zero or positive delta zooms like
            // "Zoom in".
            if (e.Delta < 0) {
                trend.Zoom(-1);
            } else {
                trend.Zoom(1);
            }
            pictureBox1.Refresh();
        }

        private void restoreZoomToolStripMenuItem_Click(object sender, EventArgs e) {
            // A step of 0 is what the "Restore" item passes.
            trend.Zoom(0);
            pictureBox1.Refresh();
        }

        private void centerMousePointerToolStripMenuItem_Click(object sender, EventArgs e) {
            // currentZoomPos holds the point where the right click that opened the menu was
            // pressed, since MouseDown records any button.
            trend.CenterPlotAtPoint(currentZoomPos.X, currentZoomPos.Y);
            pictureBox1.Refresh();
        }

        private void timerMouseDown_Tick(object sender, EventArgs e) {
            // Cancels the zoom rectangle and starts panning. The mouse handlers then move the plot
            // instead of zooming.
            Cursor = Cursors.SizeAll;
            drawingZoomRectangle = false;
            movingTrend = true;
        }
    }
}
