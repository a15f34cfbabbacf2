/*
 * Builds a chart legend and a row of result labels for a view model. AddLegend clears a WrapPanel
 * and adds one row per series, made of a checkbox, a sample line and a caption. Y1 series come
 * before Y2 series, and the alarm rows of the first series on each axis follow that series. Every
 * checkbox is kept so ShowCheckBoxes can show or collapse them, and its Tag tells CheckBox_Click
 * whether to write a series or an alarm visibility flag before asking the view model to refresh.
 * InitialiseResultLabels builds the result TextBlocks that ShowResults later places, while
 * AddResults writes a time-range header and an event count.
 */
using Chart2DControl.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;


namespace Chart2DControl.Models
{
    /// <summary>
    /// Builds the chart legend and the result labels
    /// </summary>
    public class Legend
    {
        /// <summary>
        /// Set by the constructor and used only by CheckBox_Click, to call Refresh after a
        /// visibility flag changes.
        /// </summary>
        private Chart2DViewModel vm = null;
        /// <summary>
        /// IsLegend gates both AddLegend and AddResults, while IsResults set to true makes
        /// AddResults return early. Both start false, so nothing is built until a caller sets
        /// IsLegend.
        /// </summary>
        public bool IsLegend { get; set; }
        public bool IsResults { get; set; }

        /// <summary>
        /// Result labels in display order: time label, opening bracket, one label per series,
        /// closing bracket. InitialiseResultLabels rebuilds them.
        /// </summary>
        private List<TextBlock> m_labelResults = null;
        /// <summary>
        /// Recreated on each AddResults call to hold the time-range header.
        /// </summary>
        private TextBlock m_timeDisplay;
        /// <summary>
        /// Every checkbox AddLegend creates, series and alarm alike, so that ShowCheckBoxes can set
        /// their visibility together.
        /// </summary>
        private List<CheckBox> m_checkBoxes = null;
        /// <summary>
        /// Remembered so that AddLegend applies the current show or hide choice to newly created
        /// checkboxes.
        /// </summary>
        private bool m_showCheckBoxes = false;

        public bool IsShowCheckBoxes
        {
            get { return m_showCheckBoxes; }
            set { m_showCheckBoxes = value; }
        }

        public List<CheckBox> CheckBoxes
        {
            get { return m_checkBoxes; }
        }

        public List<TextBlock> LabelResults
        {
            get { return m_labelResults; }
        }

        /// <summary>
        /// Sample line geometry for each legend row: a horizontal stroke at y = 12, running from x
        /// = 0 to x = 30.
        /// </summary>
        private const double linePosition = 12;
        private const double lineLength = 30;

        /// <summary>
        /// The lists start empty rather than null, so the getters and ShowCheckBoxes work before
        /// any legend is built.
        /// </summary>
        public Legend(Chart2DViewModel vm)
        {
            this.vm = vm;
            IsLegend = false;
            IsResults = false;
            m_labelResults = new List<TextBlock>();
            m_checkBoxes = new List<CheckBox>();
        }

        public void AddLegend(WrapPanel panel, DataCollection dc)
        {
            // With no series, or with IsLegend false, it returns before clearing, so the panel
            // keeps whatever it already showed.
            if (dc.DataList.Count < 1 || !IsLegend)
                return;

            panel.Children.Clear();

            // n counts the Y1 series seen, and n++ == 0 is true only for the first, so only that
            // series adds Y1 alarm rows. Example: series A (Y1), B (Y2), C (Y1) give rows A, A's
            // alarms, C, then B and B's Y2 alarms.
            int n = 0;
            foreach (DataSeries2Y ds in dc.DataList)
            {
                if (ds.IsY2Data == false)
                {
                    AddPlotLegend(ds, panel);
                    if (n++ == 0)
                    {
                        AddY1Alarms(panel, ds);
                    }
                }
            }
            // Reset so the same test picks out the first Y2 series.
            n = 0;
            foreach (DataSeries2Y ds in dc.DataList)
            {
                if (ds.IsY2Data == true)
                {
                    AddPlotLegend(ds, panel);
                    if (n++ == 0)
                    {
                        AddY2Alarms(panel, ds);
                    }
                }
            }
            // Applies the stored show or hide setting to the checkboxes just created.
            ShowCheckBoxes(IsShowCheckBoxes);
        }

        private void AddPlotLegend(DataSeries2Y ds, WrapPanel panel)
        {
            StackPanel sp1 = new StackPanel();
            sp1.Orientation = Orientation.Horizontal;

            CheckBox chkBox = new CheckBox();
            // IsChecked is set before the handlers are attached, so building the row does not fire
            // CheckBox_Click.
            chkBox.IsChecked = ds.Visible;
            chkBox.Margin = new Thickness(0, 5, 5, 0);
            // Tagging with the series itself is how CheckBox_Click tells a series toggle from an
            // alarm toggle.
            chkBox.Tag = ds;
            // Checked and Unchecked share one handler, which reads IsChecked to get the new state.
            chkBox.Checked += CheckBox_Click;
            chkBox.Unchecked += CheckBox_Click;

            sp1.Children.Add(chkBox);
            m_checkBoxes.Add(chkBox);

            Line line = new Line();
            AddLinePattern(line, ds.LineColor, ds.LineThickness, ds.LinePattern);
            line.X1 = 0;
            line.Y1 = linePosition;
            line.X2 = lineLength;
            line.Y2 = linePosition;
            sp1.Children.Add(line);

            TextBlock tb = new TextBlock();
            // String.Replace is case-sensitive here, so only the exact lowercase forms change. For
            // example, "dew point °c" becomes "Dew Point °C".
            tb.Text = ds.SeriesName.Replace("dew point", "Dew Point");
            tb.Text = tb.Text.Replace("°c", "°C");
            tb.Margin = new Thickness(5, 5, 20, 0);
            sp1.Children.Add(tb);

            panel.Children.Add(sp1);
        }

        /// <summary>
        /// Adds up to four alarm rows for a Y1 series, in the order low, high, second low, second
        /// high, each only when its alarm flag is true. Each row has the same layout as a series
        /// row but is tagged with an AlarmTag built from the series and the matching
        /// AlarmVisibleEvent.
        /// </summary>
        private void AddY1Alarms(WrapPanel panel, DataSeries2Y ds)
        {
            if (ds.IsLowAlarm == true)  // Low alarm line
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = Orientation.Horizontal;

                CheckBox chkBox = new CheckBox();
                chkBox.IsChecked = ds.IsLowAlarmVisible;
                chkBox.Margin = new Thickness(0, 5, 5, 0);
                // The AlarmVisibleEvent in this tag decides which visibility flag CheckBox_Click
                // writes for this row.
                chkBox.Tag = new AlarmTag(ds, AlarmVisibleEvent.YLow);
                chkBox.Checked += CheckBox_Click;
                chkBox.Unchecked += CheckBox_Click;

                sp1.Children.Add(chkBox);
                m_checkBoxes.Add(chkBox);

                Line line = new Line();
                AddLinePattern(line, ds.LowAlarmColor, ds.LowAlarmThickness, ds.LowAlarmPattern);
                line.X1 = 0;
                line.Y1 = linePosition;
                line.X2 = lineLength;
                line.Y2 = linePosition;
                line.Stroke = ds.LowAlarmColor;
                line.StrokeThickness = ds.LowAlarmThickness;
                sp1.Children.Add(line);

                TextBlock tb = new TextBlock();
                tb.Text = ds.LowAlarmName;
                tb.Margin = new Thickness(5, 5, 20, 0);
                sp1.Children.Add(tb);

                panel.Children.Add(sp1);
            }
            if (ds.IsHighAlarm == true)
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = Orientation.Horizontal;

                CheckBox chkBox = new CheckBox();
                chkBox.IsChecked = ds.IsHighAlarmVisible;
                chkBox.Margin = new Thickness(0, 5, 5, 0);
                chkBox.Tag = new AlarmTag(ds, AlarmVisibleEvent.YHigh);
                chkBox.Checked += CheckBox_Click;
                chkBox.Unchecked += CheckBox_Click;

                sp1.Children.Add(chkBox);
                m_checkBoxes.Add(chkBox);

                Line line = new Line();
                AddLinePattern(line, ds.HighAlarmColor, ds.HighAlarm, ds.HighAlarmPattern);
                line.X1 = 0;
                line.Y1 = linePosition;
                line.X2 = lineLength;
                line.Y2 = linePosition;
                line.Stroke = ds.HighAlarmColor;
                line.StrokeThickness = ds.HighAlarmThickness;
                sp1.Children.Add(line);

                TextBlock tb = new TextBlock();
                tb.Text = ds.HighAlarmName;
                tb.Margin = new Thickness(5, 5, 20, 0);
                sp1.Children.Add(tb);

                panel.Children.Add(sp1);
            }
            if (ds.IsLowAlarm2 == true)  // Low alarm line
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = Orientation.Horizontal;

                CheckBox chkBox = new CheckBox();
                chkBox.IsChecked = ds.IsLowAlarmVisible2;
                chkBox.Margin = new Thickness(0, 5, 5, 0);
                chkBox.Tag = new AlarmTag(ds, AlarmVisibleEvent.YLow2);
                chkBox.Checked += CheckBox_Click;
                chkBox.Unchecked += CheckBox_Click;

                sp1.Children.Add(chkBox);
                m_checkBoxes.Add(chkBox);

                Line line = new Line();
                AddLinePattern(line, ds.LowAlarmColor2, ds.LowAlarmThickness2, ds.LowAlarmPattern2);
                line.X1 = 0;
                line.Y1 = linePosition;
                line.X2 = lineLength;
                line.Y2 = linePosition;
                line.Stroke = Brushes.Green;
                line.StrokeThickness = ds.LowAlarmThickness2;
                sp1.Children.Add(line);

                TextBlock tb = new TextBlock();
                tb.Text = ds.LowAlarmName2;
                tb.Margin = new Thickness(5, 5, 20, 0);
                sp1.Children.Add(tb);

                panel.Children.Add(sp1);
            }
            if (ds.IsHighAlarm2 == true)
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = Orientation.Horizontal;

                CheckBox chkBox = new CheckBox();
                chkBox.IsChecked = ds.IsHighAlarmVisible2;
                chkBox.Margin = new Thickness(0, 5, 5, 0);
                chkBox.Tag = new AlarmTag(ds, AlarmVisibleEvent.YHigh2);
                chkBox.Checked += CheckBox_Click;
                chkBox.Unchecked += CheckBox_Click;

                sp1.Children.Add(chkBox);
                m_checkBoxes.Add(chkBox);

                Line line = new Line();
                AddLinePattern(line, ds.HighAlarmColor2, ds.HighAlarm2, ds.HighAlarmPattern2);
                line.X1 = 0;
                line.Y1 = linePosition;
                line.X2 = lineLength;
                line.Y2 = linePosition;
                line.Stroke = Brushes.Green;
                line.StrokeThickness = ds.HighAlarmThickness2;
                sp1.Children.Add(line);

                TextBlock tb = new TextBlock();
                tb.Text = ds.HighAlarmName2;
                tb.Margin = new Thickness(5, 5, 20, 0);
                sp1.Children.Add(tb);

                panel.Children.Add(sp1);
            }
        }

        /// <summary>
        /// Same layout as AddY1Alarms, but it reads the Y2 alarm flags, colours, names and
        /// visibility of the first Y2 series and tags the rows with the Y2 events.
        /// </summary>
        private void AddY2Alarms(WrapPanel panel, DataSeries2Y ds)
        {
            if (ds.IsY2LowAlarm == true)  // Low alarm line
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = Orientation.Horizontal;

                CheckBox chkBox = new CheckBox();
                chkBox.IsChecked = ds.IsY2LowAlarmVisible;
                chkBox.Margin = new Thickness(0, 5, 5, 0);
                chkBox.Tag = new AlarmTag(ds, AlarmVisibleEvent.Y2Low);
                chkBox.Checked += CheckBox_Click;
                chkBox.Unchecked += CheckBox_Click;

                sp1.Children.Add(chkBox);
                m_checkBoxes.Add(chkBox);

                Line line = new Line();
                AddLinePattern(line, ds.Y2LowAlarmColor, ds.Y2LowAlarmThickness, ds.Y2LowAlarmPattern);
                line.X1 = 0;
                line.Y1 = linePosition;
                line.X2 = lineLength;
                line.Y2 = linePosition;
                line.Stroke = ds.Y2LowAlarmColor;
                line.StrokeThickness = ds.Y2LowAlarmThickness;
                sp1.Children.Add(line);

                TextBlock tb = new TextBlock();
                tb.Text = ds.Y2LowAlarmName;
                tb.Margin = new Thickness(5, 5, 20, 0);
                sp1.Children.Add(tb);

                panel.Children.Add(sp1);
            }
            if (ds.IsY2HighAlarm == true)
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = Orientation.Horizontal;

                CheckBox chkBox = new CheckBox();
                chkBox.IsChecked = ds.IsY2HighAlarmVisible;
                chkBox.Margin = new Thickness(0, 5, 5, 0);
                chkBox.Tag = new AlarmTag(ds, AlarmVisibleEvent.Y2HIgh);
                chkBox.Checked += CheckBox_Click;
                chkBox.Unchecked += CheckBox_Click;

                sp1.Children.Add(chkBox);
                m_checkBoxes.Add(chkBox);

                Line line = new Line();
                AddLinePattern(line, ds.Y2HighAlarmColor, ds.Y2HighAlarm, ds.Y2HighAlarmPattern);
                line.X1 = 0;
                line.Y1 = linePosition;
                line.X2 = lineLength;
                line.Y2 = linePosition;
                line.Stroke = ds.Y2HighAlarmColor;
                line.StrokeThickness = ds.Y2HighAlarmThickness;
                sp1.Children.Add(line);

                TextBlock tb = new TextBlock();
                tb.Text = ds.Y2HighAlarmName;
                tb.Margin = new Thickness(5, 5, 20, 0);
                sp1.Children.Add(tb);

                panel.Children.Add(sp1);
            }
            if (ds.IsY2LowAlarm2 == true)  // Low alarm line
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = Orientation.Horizontal;

                CheckBox chkBox = new CheckBox();
                chkBox.IsChecked = ds.IsY2LowAlarmVisible2;
                chkBox.Margin = new Thickness(0, 5, 5, 0);
                chkBox.Tag = new AlarmTag(ds, AlarmVisibleEvent.Y2Low2);
                chkBox.Checked += CheckBox_Click;
                chkBox.Unchecked += CheckBox_Click;

                sp1.Children.Add(chkBox);
                m_checkBoxes.Add(chkBox);

                Line line = new Line();
                AddLinePattern(line, ds.Y2LowAlarmColor2, ds.Y2LowAlarmThickness2, ds.Y2LowAlarmPattern2);
                line.X1 = 0;
                line.Y1 = linePosition;
                line.X2 = lineLength;
                line.Y2 = linePosition;
                line.Stroke = ds.Y2LowAlarmColor2;
                line.StrokeThickness = ds.Y2LowAlarmThickness2;
                sp1.Children.Add(line);

                TextBlock tb = new TextBlock();
                tb.Text = ds.Y2LowAlarmName2;
                tb.Margin = new Thickness(5, 5, 20, 0);
                sp1.Children.Add(tb);

                panel.Children.Add(sp1);
            }
            if (ds.IsY2HighAlarm2 == true)
            {
                StackPanel sp1 = new StackPanel();
                sp1.Orientation = Orientation.Horizontal;

                CheckBox chkBox = new CheckBox();
                chkBox.IsChecked = ds.IsY2HighAlarmVisible2;
                chkBox.Margin = new Thickness(0, 5, 5, 0);
                chkBox.Tag = new AlarmTag(ds, AlarmVisibleEvent.Y2High2);
                chkBox.Checked += CheckBox_Click;
                chkBox.Unchecked += CheckBox_Click;

                sp1.Children.Add(chkBox);
                m_checkBoxes.Add(chkBox);

                Line line = new Line();
                AddLinePattern(line, ds.Y2HighAlarmColor2, ds.Y2HighAlarm2, ds.Y2HighAlarmPattern2);
                line.X1 = 0;
                line.Y1 = linePosition;
                line.X2 = lineLength;
                line.Y2 = linePosition;
                line.Stroke = ds.Y2HighAlarmColor2;
                line.StrokeThickness = ds.Y2HighAlarmThickness2;
                sp1.Children.Add(line);

                TextBlock tb = new TextBlock();
                tb.Text = ds.Y2HighAlarmName2;
                tb.Margin = new Thickness(5, 5, 20, 0);
                sp1.Children.Add(tb);

                panel.Children.Add(sp1);
            }
        }

        /// <summary>
        /// Handles both Checked and Unchecked. A DataSeries2Y tag sets that series' Visible and
        /// passes false to Refresh. Any other tag passes true, and an AlarmTag also writes the
        /// state to the flag that matches its AlarmVisibleEvent. A value outside the eight cases
        /// changes no flag but still refreshes.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Any exception, such as a sender that is not a CheckBox, is swallowed. No flag
            // changes after the failure, and Refresh is not called.
            try
            {
                bool b = false;
                CheckBox chk = sender as CheckBox;
                DataSeries2Y ds = chk.Tag as DataSeries2Y;
                if (ds != null)
                {
                    // IsChecked.Value throws if the box is in the indeterminate (null) state, and
                    // the catch below then skips the refresh.
                    ds.Visible = chk.IsChecked.Value;
                }
                else
                {
                    b = true;
                    AlarmTag at = chk.Tag as AlarmTag;
                    if (at != null)
                    {
                        switch (at.ae)
                        {
                            case AlarmVisibleEvent.YLow:
                                at.ds.IsLowAlarmVisible = chk.IsChecked.Value;
                                break;
                            case AlarmVisibleEvent.YHigh:
                                at.ds.IsHighAlarmVisible = chk.IsChecked.Value;
                                break;
                            case AlarmVisibleEvent.Y2Low:
                                at.ds.IsY2LowAlarmVisible = chk.IsChecked.Value;
                                break;
                            case AlarmVisibleEvent.Y2HIgh:
                                at.ds.IsY2HighAlarmVisible = chk.IsChecked.Value;
                                break;
                            case AlarmVisibleEvent.YLow2:
                                at.ds.IsLowAlarmVisible2 = chk.IsChecked.Value;
                                break;
                            case AlarmVisibleEvent.YHigh2:
                                at.ds.IsHighAlarmVisible2 = chk.IsChecked.Value;
                                break;
                            case AlarmVisibleEvent.Y2Low2:
                                at.ds.IsY2LowAlarmVisible2 = chk.IsChecked.Value;
                                break;
                            case AlarmVisibleEvent.Y2High2:
                                at.ds.IsY2HighAlarmVisible2 = chk.IsChecked.Value;
                                break;
                        }
                    }
                }
                // Marks the routed event handled so that it stops bubbling to ancestor elements.
                e.Handled = true;
                vm.Refresh(b);
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Create the result labels
        /// </summary>
        /// <param name="resultsPanel"></param>
        /// <param name="dc"></param>
        public void InitialiseResultLabels(Panel resultsPanel, DataCollection2Y dc)
        {
            // The panel is only null-checked here. The labels are collected in m_labelResults for
            // ShowResults to place.
            if (resultsPanel == null)
                return;

            // Clearing first means a repeat call after the series change leaves no stale labels.
            m_labelResults.Clear();

            // Index 0 is the time label, which starts as "0:0".
            TextBlock txtBlock = new TextBlock();
            txtBlock.Margin = new Thickness(0, 0, 5, 0);
            txtBlock.Text = "0:0";
            m_labelResults.Add(txtBlock);

            txtBlock = new TextBlock();
            txtBlock.Text = "[";
            txtBlock.FontSize = 14;
            txtBlock.Foreground = Brushes.Black;
            txtBlock.Margin = new Thickness(6, 0, 0, 0);
            m_labelResults.Add(txtBlock);

            // One label per series, coloured like its line, so the series at DataList position i
            // has label i + 2. Three series give six labels: time, "[", three values, "]".
            foreach (DataSeries2Y ds in dc.DataList)
            {
                txtBlock = new TextBlock();
                txtBlock.Text = "0.0";
                txtBlock.FontSize = 14;
                txtBlock.Foreground = ds.LineColor;
                txtBlock.Margin = new Thickness(6, 0, 0, 0);
                m_labelResults.Add(txtBlock);
            }

            txtBlock = new TextBlock();
            txtBlock.Text = "]";
            txtBlock.FontSize = 14;
            txtBlock.Foreground = Brushes.Black;
            txtBlock.Margin = new Thickness(6, 0, 0, 0);
            m_labelResults.Add(txtBlock);
        }

        /// <summary>
        /// Add the results to this panel
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="dc"></param>
        /// <param name="xMin"></param>
        /// <param name="xMax"></param>
        public void AddResults(StackPanel panel, DataCollection dc, double xMin, double xMax)
        {
            // Builds only when there is at least one series and IsLegend is true, and skips
            // entirely whenever IsResults is true.
            if(!(dc.DataList.Count >= 1 && IsLegend) || IsResults)
                return;

            panel.Children.Clear();
            panel.Margin = new Thickness(0, 20, 0, 10);

            m_timeDisplay = new TextBlock();
            m_timeDisplay.Margin = new Thickness(5, 0, 0, 0);
            // xMin and xMax are offsets in seconds from the collection's start. For example, a
            // start of 10:00:00 with xMin = 90 gives 10:01:30.
            DateTime t1 = dc.StartTime.AddSeconds(xMin);
            DateTime t2 = dc.StartTime.AddSeconds(xMax);
            // The long date and time formats follow the current culture.
            m_timeDisplay.Text = "From: " + t1.ToLongDateString() + " " + t1.ToLongTimeString();
            m_timeDisplay.Text += "  -  To: " + t2.ToLongDateString() + " " + t2.ToLongTimeString();

            // Add to app properties
            try
            {
                // Properties.Add throws when a key already exists. The first call therefore adds
                // all three entries, and later calls fall to the catch, which overwrites them
                // through the indexer.
                Application.Current.Properties.Add("SchedulerLabel", m_timeDisplay.Text);
                Application.Current.Properties.Add("SchedulerStartTime", t1);
                Application.Current.Properties.Add("SchedulerEndTime", t2);
            }
            catch
            {
                Application.Current.Properties["SchedulerLabel"] = m_timeDisplay.Text;
                Application.Current.Properties["SchedulerStartTime"] = t1;
                Application.Current.Properties["SchedulerEndTime"] = t2;
            }

            // Convert.ToBoolean of a missing (null) entry is false, so the header is blanked
            // unless IsScheduler is set true. The saved SchedulerLabel keeps the full text because
            // it was stored before blanking, and the empty TextBlock is still added.
            if (!Convert.ToBoolean(Application.Current.Properties["IsScheduler"]))
            {
                m_timeDisplay.Text = "";
            }
                
            panel.Children.Add(m_timeDisplay);

            AddEvents(panel, dc);
        }

        /// <summary>
        /// Show the result labels in this panel
        /// </summary>
        /// <param name="panel"></param>
        public void ShowResults(StackPanel panel)
        {
            // Clears first, so the panel ends up with exactly the result labels, in list order.
            panel.Children.Clear();
            foreach (TextBlock tb in m_labelResults)
            {
                if (!panel.Children.Contains(tb))
                {
                    panel.Children.Add(tb);
                }
            }
        }

        /// <summary>
        /// Takes the result labels off the given canvas. The list itself is kept, so ShowResults
        /// can place the labels again.
        /// </summary>
        public void RemoveResults(Canvas chartCanvas)
        {
            foreach (TextBlock tb in m_labelResults)
            {
                chartCanvas.Children.Remove(tb);
            }
        }

        /// <summary>
        /// Collapsed, unlike Hidden, also frees the checkbox's layout space, shifting the sample
        /// line left. The flag is stored so the next AddLegend applies the same choice.
        /// </summary>
        public void ShowCheckBoxes(bool show)
        {
            m_showCheckBoxes = show;
            foreach (CheckBox chkBox in m_checkBoxes)
            {
                chkBox.Visibility = (m_showCheckBoxes) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Dash arrays are in multiples of the stroke thickness, so Dash {7, 3} at thickness 2
        /// draws 14-unit dashes with 6-unit gaps. Solid, None and any other value set no dash
        /// array, which leaves a new Line solid.
        /// </summary>
        private void AddLinePattern(Line line, Brush color, double thickness, LinePatternEnum pattern)
        {
            line.Stroke = color;
            line.StrokeThickness = thickness;
            switch (pattern)
            {
                case LinePatternEnum.Dash:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 7, 3 });
                    break;
                case LinePatternEnum.Dash2:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 5, 3 });
                    break;
                case LinePatternEnum.Dot:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 1, 2 });
                    break;
                case LinePatternEnum.DashDot:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 7, 4, 2, 4 });
                    break;
                case LinePatternEnum.DashDot2:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 5, 4, 3, 4 });
                    break;
            }
        }

        /// <summary>
        /// Add the event count (test launches, etc...) to the display layout
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="dc"></param>
        public void AddEvents(StackPanel panel, DataCollection dc)
        {
            // Adds nothing unless the collection reports itself as an event logger and is actually
            // an EventDataCollection.
            if (dc.IsEventLogger)
            {
                EventDataCollection edc = dc as EventDataCollection;
                if (edc != null)
                {
                    int n = edc.EventCount;
                    TextBlock tb = new TextBlock();
                    tb.Text = "No of events: " + n.ToString();
                    tb.Margin = new Thickness(15, 0, 0, 0);
                    panel.Children.Add(tb);
                }
            }
        }
    }
}
