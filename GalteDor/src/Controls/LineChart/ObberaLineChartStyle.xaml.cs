/*
 * Draws a line chart from a style object, a data collection and a legend, which the control
 * creates and ties to the three nested canvases in its XAML. Each public property stores its
 * dependency property value and copies it into the style or legend object. A shared static
 * callback routes values set through XAML, bindings or styles back through those setters, so both
 * paths end in the same place. The chart is rebuilt when the chart grid changes size: the canvases
 * are cleared down to their nested child, the axes, title and labels are drawn, and lines and
 * legend follow if there is data.
 */
namespace GalteDor.Controls.LineChart
{
    using System.Windows.Controls;

    /// <summary>
    /// A user control that draws a line chart with grid lines and a legend.
    /// </summary>
    public partial class ObberaLineChart : UserControl
    {
        /// <summary>
        /// The instance of the chart style grid lines class
        /// </summary>
        private ChartStyleGridLines cs;

        /// <summary>
        /// The instance of the data collection class
        /// </summary>
        private DataCollection dc;

        /// <summary>The instance of the legend class.</summary>
        private Legend lg;

        /// <summary>
        /// Initializes a new instance of the ObberaLineChart class.
        /// </summary>
        public ObberaLineChart()
        {
            // InitializeComponent must run first because it creates the named canvases and text
            // blocks used below; wiring them earlier would hand null to the style and legend
            // objects.
            this.InitializeComponent();

            // Every control instance builds its own style, data collection and legend, so two
            // charts never share drawing targets or series.
            this.cs = new ChartStyleGridLines();
            this.dc = new DataCollection();
            this.DataSeries = new DataSeries();
            this.lg = new Legend();

            // The style draws text into the outer canvas and plot items into the chart canvas
            // inside it, and the legend draws into the innermost canvas; the resize handler clears
            // around exactly this nesting.
            this.cs.TextCanvas = this.textCanvas;
            this.cs.ChartCanvas = this.chartCanvas;
            this.lg.LegendCanvas = this.legendCanvas;
        }

        /// <summary>
        /// Gets or sets the instance of the chart style grid lines class
        /// </summary>
        public ChartStyleGridLines ChartStyle
        {
            get
            {
                return this.cs;
            }

            set
            {
                // The replacement is stored as given and the constructor's canvas wiring is not
                // repeated, so it draws into whatever TextCanvas and ChartCanvas it already holds.
                this.cs = value;
            }
        }

        /// <summary>
        /// Gets or sets the instance of the data collection class
        /// </summary>
        public DataCollection DataCollection
        {
            get
            {
                return this.dc;
            }

            set
            {
                // The next redraw uses the new collection; this setter does not call AddChart
                // itself.
                this.dc = value;
            }
        }

        /// <summary>
        /// Gets or sets the instance of the data series class
        /// </summary>
        public DataSeries DataSeries { get; set; }

        /// <summary>
        /// Gets or sets the instance of the legend class
        /// </summary>
        public Legend Legend
        {
            get
            {
                return this.lg;
            }

            set
            {
                // The replacement keeps its own LegendCanvas, because only the constructor's
                // instance is wired to legendCanvas.
                this.lg = value;
            }
        }

        /// <summary>
        /// Gets or sets the min value of the x-axis
        /// </summary>
        public double Xmin
        {
            get
            {
                return (double)GetValue(XminProperty);
            }

            set
            {
                // SetValue raises OnPropertyChanged only when the value changes, and that callback
                // calls this setter again with the same value; the second SetValue sees no change
                // and stops there, so the copy below runs twice but never loops.
                SetValue(XminProperty, value);
                // The style object keeps its own copy, and drawing reads that copy; this setter
                // does not redraw, so the change shows at the next AddChart.
                this.cs.Xmin = value;
            }
        }

        /// <summary>
        /// Gets or sets the max value of the x-axis
        /// </summary>
        public double Xmax
        {
            get
            {
                return (double)GetValue(XmaxProperty);
            }

            set
            {
                SetValue(XmaxProperty, value);
                this.cs.Xmax = value;
            }
        }

        /// <summary>
        /// Gets or sets the min value of the y-axis
        /// </summary>
        public double Ymin
        {
            get
            {
                return (double)GetValue(YminProperty);
            }

            set
            {
                SetValue(YminProperty, value);
                this.cs.Ymin = value;
            }
        }

        /// <summary>
        /// Gets or sets the max value of the y-axis
        /// </summary>
        public double Ymax
        {
            get
            {
                return (double)GetValue(YmaxProperty);
            }

            set
            {
                SetValue(YmaxProperty, value);
                this.cs.Ymax = value;
            }
        }

        /// <summary>
        /// Gets or sets the major gridline interval of the x-axis
        /// </summary>
        public double XTick
        {
            get
            {
                return (double)GetValue(XTickProperty);
            }

            set
            {
                SetValue(XTickProperty, value);
                this.cs.XTick = value;
            }
        }

        /// <summary>
        /// Gets or sets the major gridline interval of the y-axis
        /// </summary>
        public double YTick
        {
            get
            {
                return (double)GetValue(YTickProperty);
            }

            set
            {
                SetValue(YTickProperty, value);
                this.cs.YTick = value;
            }
        }

        /// <summary>
        /// Gets or sets the x-axis label
        /// </summary>
        public string XLabel
        {
            get
            {
                return (string)GetValue(XLabelProperty);
            }

            set
            {
                SetValue(XLabelProperty, value);
                this.cs.XLabel = value;
            }
        }

        /// <summary>
        /// Gets or sets the y-axis label
        /// </summary>
        public string YLabel
        {
            get
            {
                return (string)GetValue(YLabelProperty);
            }

            set
            {
                SetValue(YLabelProperty, value);
                this.cs.YLabel = value;
            }
        }

        /// <summary>
        /// Gets or sets the title of the chart
        /// </summary>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }

            set
            {
                SetValue(TitleProperty, value);
                this.cs.Title = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the major gridlines along x-axis should be displayed
        /// </summary>
        public bool IsXGrid
        {
            get
            {
                return (bool)GetValue(IsXGridProperty);
            }

            set
            {
                SetValue(IsXGridProperty, value);
                this.cs.IsXGrid = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the major gridlines along y-axis should be displayed
        /// </summary>
        public bool IsYGrid
        {
            get
            {
                return (bool)GetValue(IsYGridProperty);
            }

            set
            {
                SetValue(IsYGridProperty, value);
                this.cs.IsYGrid = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of the major gridlines
        /// </summary>
        public System.Windows.Media.Brush GridlineColor
        {
            get
            {
                return (System.Windows.Media.Brush)GetValue(GridlineColorProperty);
            }

            set
            {
                SetValue(GridlineColorProperty, value);
                // The value is copied into GridLineColor, whose casing differs from this
                // property's name.
                this.cs.GridLineColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the line pattern of the major gridlines
        /// </summary>
        public ChartStyleGridLines.GridLinePatternEnum GridlinePattern
        {
            get
            {
                return (ChartStyleGridLines.GridLinePatternEnum)GetValue(GridlinePatternProperty);
            }

            set
            {
                SetValue(GridlinePatternProperty, value);
                this.cs.GridLinePattern = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the legend should be displayed
        /// </summary>
        public bool IsLegend
        {
            get
            {
                return (bool)GetValue(IsLegendProperty);
            }

            set
            {
                SetValue(IsLegendProperty, value);
                // The legend settings go to the legend object rather than the style, because
                // AddLegend reads them from there.
                this.lg.IsLegend = value;
            }
        }

        /// <summary>
        /// Gets or sets the position of the legend
        /// </summary>
        public Legend.LegendPositionEnum LegendPosition
        {
            get
            {
                return (Legend.LegendPositionEnum)GetValue(LegendPositionProperty);
            }

            set
            {
                SetValue(LegendPositionProperty, value);
                this.lg.LegendPosition = value;
            }
        }

        /// <summary>
        /// Gets or sets the PMV value
        /// </summary>
        public double PMV
        {
            get
            {
                return (double)GetValue(PMVProperty);
            }

            set
            {
                SetValue(PMVProperty, value);
                // The PMV value is stored into the style's PMF member, the only place the drawing
                // code can read it.
                this.cs.PMF = value;
            }
        }        

        /// <summary>
        /// Handles the property changed event of each property
        /// </summary>
        /// <param name="sender">The object of the property changed</param>
        /// <param name="e">The event data</param>
        private static void OnPropertyChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // One static callback serves every property registered in the properties file, so it
            // checks the sender's type and then dispatches by comparing e.Property.
            var lc = sender as ObberaLineChart;

            if (lc != null)
            {
                // XAML, bindings and styles call SetValue directly and bypass the CLR setters;
                // this branch is what copies such values into cs or lg. Example: binding Xmax to
                // 40 invokes this with NewValue 40, lc.Xmax = 40 calls SetValue(40), which is now
                // unchanged and fires nothing, and then cs.Xmax becomes 40.
                if (e.Property == XminProperty)
                {
                    lc.Xmin = (double)e.NewValue;
                }
                else if (e.Property == XmaxProperty)
                {
                    lc.Xmax = (double)e.NewValue;
                }
                else if (e.Property == YminProperty)
                {
                    lc.Ymin = (double)e.NewValue;
                }
                else if (e.Property == YmaxProperty)
                {
                    lc.Ymax = (double)e.NewValue;
                }
                else if (e.Property == XTickProperty)
                {
                    lc.XTick = (double)e.NewValue;
                }
                else if (e.Property == YTickProperty)
                {
                    lc.YTick = (double)e.NewValue;
                }
                else if (e.Property == GridlinePatternProperty)
                {
                    // Each cast matches the type the property was registered with, so e.NewValue
                    // always fits.
                    lc.GridlinePattern = (ChartStyleGridLines.GridLinePatternEnum)e.NewValue;
                }
                else if (e.Property == GridlineColorProperty)
                {
                    lc.GridlineColor = (System.Windows.Media.Brush)e.NewValue;
                }
                else if (e.Property == TitleProperty)
                {
                    lc.Title = (string)e.NewValue;
                }
                else if (e.Property == XLabelProperty)
                {
                    lc.XLabel = (string)e.NewValue;
                }
                else if (e.Property == YLabelProperty)
                {
                    lc.YLabel = (string)e.NewValue;
                }
                else if (e.Property == IsXGridProperty)
                {
                    lc.IsXGrid = (bool)e.NewValue;
                }
                else if (e.Property == IsYGridProperty)
                {
                    lc.IsYGrid = (bool)e.NewValue;
                }
                else if (e.Property == IsLegendProperty)
                {
                    lc.IsLegend = (bool)e.NewValue;
                }
                else if (e.Property == LegendPositionProperty)
                {
                    lc.LegendPosition = (Legend.LegendPositionEnum)e.NewValue;
                }
                else if (e.Property == PMVProperty)
                {
                    lc.PMV = (double)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Handles the SizeChanged event of the chart grid and redraws the chart
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The size changed event data</param>
        private void ChartGridSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // The outer text canvas is sized to the grid's laid-out size, so text positions
            // computed during the redraw span the whole chart area.
            this.textCanvas.Width = this.chartGrid.ActualWidth;
            this.textCanvas.Height = this.chartGrid.ActualHeight;

            // The legend canvas has no children from the XAML, so it is cleared completely.
            this.legendCanvas.Children.Clear();
            // Removal starts at index 1 to keep the first child, which from the XAML is
            // legendCanvas inside chartCanvas and chartCanvas inside textCanvas. Example: a chart
            // canvas holding the legend canvas and three lines has Count 4, so RemoveRange(1, 3)
            // leaves only the legend canvas.
            this.chartCanvas.Children.RemoveRange(1, this.chartCanvas.Children.Count - 1);
            this.textCanvas.Children.RemoveRange(1, this.textCanvas.Children.Count - 1);

            // The rebuild runs only after clearing, so lines, text and legend from the previous
            // size are not drawn a second time.
            this.AddChart();
        }

        /// <summary>
        /// This method will add the lines to the data series if at least one exists in the data collection.
        /// </summary>
        private void AddChart()
        {
            // The axes, title and labels are drawn even with no data, so an empty chart still
            // shows its frame.
            this.cs.AddCartStyle(this.tbTitle, this.tbXLabel, this.tbYLabel);
            // With an empty DataList no lines are added, and the legend is skipped because it has
            // nothing to list.
            if (this.dc.DataList.Count != 0)
            {
                this.dc.AddLines(this.cs);
                // The legend is added after the lines and read through the Legend property, so a
                // legend assigned through that setter is the one drawn.
                this.Legend.AddLegend(this.chartCanvas, this.dc);
            }
        }
    }
}
