namespace GalteDor.Controls.LineChart
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class ObberaLineChart : UserControl
    {
        /// <summary>The x-min dependency property to show thermal discomfort chart</summary>
        public static DependencyProperty XminProperty = DependencyProperty.Register("Xmin", typeof(double), typeof(ObberaLineChart), new FrameworkPropertyMetadata(0.0, OnPropertyChanged));

        /// <summary>The x-max dependency property to show thermal discomfort chart</summary>
        public static DependencyProperty XmaxProperty = DependencyProperty.Register("Xmax", typeof(double), typeof(ObberaLineChart), new FrameworkPropertyMetadata(10.0, OnPropertyChanged));

        /// <summary>The y-min dependency property to show thermal discomfort chart</summary>
        public static DependencyProperty YminProperty = DependencyProperty.Register("Ymin", typeof(double), typeof(ObberaLineChart), new FrameworkPropertyMetadata(0.0, OnPropertyChanged));

        /// <summary>The y-max dependency property to show thermal discomfort chart</summary>
        public static DependencyProperty YmaxProperty = DependencyProperty.Register("Ymax", typeof(double), typeof(ObberaLineChart), new FrameworkPropertyMetadata(10.0, OnPropertyChanged));

        /// <summary>The x-axis gridline interval dependency property to show thermal discomfort chart</summary>
        public static DependencyProperty XTickProperty = DependencyProperty.Register("XTick", typeof(double), typeof(ObberaLineChart), new FrameworkPropertyMetadata(2.0, OnPropertyChanged));

        /// <summary>The y-axis gridline interval dependency property to show thermal discomfort chart</summary>
        public static DependencyProperty YTickProperty = DependencyProperty.Register("YTick", typeof(double), typeof(ObberaLineChart), new FrameworkPropertyMetadata(2.0, OnPropertyChanged));

        /// <summary>
        /// The x axis label string dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty XLabelProperty = DependencyProperty.Register("XLabel", typeof(string), typeof(ObberaLineChart), new FrameworkPropertyMetadata("X Axis", OnPropertyChanged));

        /// <summary>
        /// The y axis label string dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty YLabelProperty = DependencyProperty.Register("YLabel", typeof(string), typeof(ObberaLineChart), new FrameworkPropertyMetadata("Y Axis", OnPropertyChanged));

        /// <summary>
        /// The title string dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ObberaLineChart), new FrameworkPropertyMetadata("Title", OnPropertyChanged));

        /// <summary>
        /// The major gridlines along the x-axis bool dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty IsXGridProperty = DependencyProperty.Register("IsXGrid", typeof(bool), typeof(ObberaLineChart), new FrameworkPropertyMetadata(true, OnPropertyChanged));

        /// <summary>
        /// The major gridlines along the y-axis bool dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty IsYGridProperty = DependencyProperty.Register("IsYGrid", typeof(bool), typeof(ObberaLineChart), new FrameworkPropertyMetadata(true, OnPropertyChanged));

        /// <summary>
        /// The color of the major gridlines dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty GridlineColorProperty = DependencyProperty.Register("GridlineColor", typeof(Brush), typeof(ObberaLineChart), new FrameworkPropertyMetadata(Brushes.Gray, OnPropertyChanged));

        /// <summary>
        /// The line style Solid or Dashed of the major gridlines dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty GridlinePatternProperty = DependencyProperty.Register("GridlinePattern", typeof(ChartStyleGridLines.GridLinePatternEnum), typeof(ObberaLineChart), new FrameworkPropertyMetadata(ChartStyleGridLines.GridLinePatternEnum.Solid, OnPropertyChanged));

        /// <summary>
        /// The is legend bool dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty IsLegendProperty = DependencyProperty.Register("IsLegend", typeof(bool), typeof(ObberaLineChart), new FrameworkPropertyMetadata(false, OnPropertyChanged));

        /// <summary>
        /// The legend position dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty LegendPositionProperty = DependencyProperty.Register("LegendPosition", typeof(Legend.LegendPositionEnum), typeof(ObberaLineChart), new FrameworkPropertyMetadata(Legend.LegendPositionEnum.NorthEast, OnPropertyChanged));

        /// <summary>
        /// The PMV value dependency property to show thermal discomfort chart
        /// </summary>
        public static DependencyProperty PMVProperty = DependencyProperty.Register("PMV", typeof(double), typeof(ObberaLineChart), new FrameworkPropertyMetadata(0.3, OnPropertyChanged));
    }
}
