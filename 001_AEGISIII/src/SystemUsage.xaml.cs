/*
 * Polls an INI file under the local application data folder once a second and draws live area
 * graphs for overall CPU, GPU, network send and network receive, plus up to eight small per-core
 * CPU graphs at a time. The constructor reads the core count, builds one page button per group of
 * eight cores, registers the visible small slots, creates one PerformanceData history per graph
 * and then starts a DispatcherTimer. Each tick, Getusagedata reads every value through the shared
 * ReadIniTemp buffer, writes it at index TotalTime of the matching history, updates the text
 * blocks and then calls the draw methods in a fixed order. Each of the four large-graph draw
 * methods clears its grid, builds a new Path and then calls MoveData on its history, while the
 * small per-core graphs are drawn last and shift nothing. Every method wraps its whole body in a
 * catch that swallows errors, so one failure ends that method's work for the current pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace AEGISIII
{
    /// <summary>
    /// SystemUsage.xaml 的互動邏輯
    /// </summary>
    public partial class SystemUsage : UserControl
    {
        #region DLL
        /// <summary>
        /// Reads an integer key from an INI file through the Win32 API and returns defaultValue
        /// when the section, key or file is missing; it is used once, for the core count.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int GetPrivateProfileInt(
            [MarshalAs(UnmanagedType.LPTStr)] string section,
            [MarshalAs(UnmanagedType.LPTStr)] string key,
            [MarshalAs(UnmanagedType.I4)] int defaultValue,
            [MarshalAs(UnmanagedType.LPTStr)] string filePath);

        /// <summary>
        /// Copies a key's text into returnValue, up to size characters, or copies defaultValue when
        /// the key is absent; every per-tick read goes through this with the shared ReadIniTemp
        /// buffer.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern uint GetPrivateProfileString(
            [MarshalAs(UnmanagedType.LPTStr)] string section,
            [MarshalAs(UnmanagedType.LPTStr)] string key,
            [MarshalAs(UnmanagedType.LPTStr)] string defaultValue,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder returnValue,
            [MarshalAs(UnmanagedType.U4)] UInt32 size,
            [MarshalAs(UnmanagedType.LPTStr)] string filePath);
        #endregion

        /// 取得檔案所在的路徑
        private string SystemIniPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\BRIVERIA\\AEGIS III\\System.ini";

        /// 宣告DispatcherTimer
        DispatcherTimer timer = new DispatcherTimer();

        /// 宣告字串
        StringBuilder ReadIniTemp = new StringBuilder(32);

        /// CPU use page
        List<Grid> SmallcpuUsageDataList = new List<Grid>();
        /// <summary>
        /// The value and title text blocks are added in the same order as the graph grids, so index
        /// i in all three lists refers to small slot i + 1.
        /// </summary>
        List<TextBlock> SmallcpuUsageText = new List<TextBlock>();
        List<TextBlock> SmallcpuUsageTitleText = new List<TextBlock>();

        #region CPU、GPU、Network UI瀏覽範圍
        /// <summary>
        /// CPU_Usage is built with iCPUCount as its last argument, and the others are built with 1.
        /// CPU_Usage also carries the overall line in MainValue, while the GPU and network graphs
        /// use only series 0.
        /// </summary>
        private PerformanceData CPU_Usage, GPU_Usage, Internet_RX, Internet_TX;
        private int iCPUCount;                     // CPU Core 個數
        /// <summary>
        /// This is 1-based. It is set from the pressed page button and passed to
        /// DrawCpuUsageData_small on every tick.
        /// </summary>
        private int iCPUCorePage = 1;              // CPU顯示的頁數
        private double smallDataBG_w;               // 小繪圖區寬度
        private double smallDataBG_h;               // 小繪圖區高度
        /// <summary>
        /// Both are ratios of the small drawing area's size to CPULineGrid's size, used to shrink
        /// per-core points taken from the big graph's coordinate space.
        /// </summary>
        private double CPUScaleX;                   // 小繪圖區 X 縮放比例
        private double CPUScaleY;                   // 小繪圖區 Y 縮放比例
        #endregion

        #region // 宣告
        /// <summary>
        /// Rebuilt for each core as the INI key name, e.g. core index 3 reads the key "Core3
        /// Loading".
        /// </summary>
        private string CoreX_Loading = "";
        /// <summary>
        /// These are scratch values reused by the send and receive reads in one tick; dTemp and
        /// dnow are overwritten by the receive side after txTX has already been written.
        /// </summary>
        private double dTemp = 0, tempTX = 0, tempRX = 0, dnow = 0;
        /// <summary>
        /// Holds the unit suffix for the current reading: " KB" below 1000 and " MB" from 1000 up.
        /// </summary>
        private string sKBMB = "";
        #endregion

        /// <summary>
        /// InitializeComponent must run first, because init_AEGIS_Performance reads the sizes of
        /// named XAML elements and looks panels up by name.
        /// </summary>
        public SystemUsage()
        {
            InitializeComponent();

            init_AEGIS_Performance();
        }

        #region 初始化 AEGIS_Performance 相關參數
        /// <summary>
        /// Sets up scales, slot lists and histories, and starts the timer only as its last step. If
        /// anything before that throws, the catch skips the timer start and the control never
        /// updates.
        /// </summary>
        private void init_AEGIS_Performance()
        {
            try
            {
                // 載入AEGIS設定的UI主題色
                ColorBrush.SetColorBrushData();

                // 取得Grid底圖大小
                smallDataBG_w = c1.Width;
                smallDataBG_h = c1.Height;

                // 計算小繪圖區縮放比例
                CPUScaleX = smallDataBG_w / CPULineGrid.Width;
                // Example: if the small area is a quarter as wide and as high as CPULineGrid, both
                // ratios are 0.25, so a big-graph point at x 400 lands at x 100.
                CPUScaleY = smallDataBG_h / CPULineGrid.Height;

                // Returns 0 when the key or the file is missing, and that leaves no page buttons
                // and no registered per-core slots.
                iCPUCount = GetPrivateProfileInt("System", "Core Count", 0, SystemIniPath);

                // 將紀錄大小設定為 50 個數據筆
                UIInitial();
                // Sizes come from each grid's Width and Height properties, not its rendered size,
                // so they only hold numbers when set in XAML; an unset Width reads as NaN.
                CPU_Usage = new PerformanceData(50, CPULineGrid.Width, CPULineGrid.Height, 100, iCPUCount);
                CPU_Usage.InitData();

                GPU_Usage = new PerformanceData(50, GPULineGrid.Width, GPULineGrid.Height, 100, 1);
                GPU_Usage.InitData();

                // The network histories get 5 as the fourth argument, where the percent graphs get
                // 100, and they store unscaled values that their draw methods convert to pixels.
                Internet_TX = new PerformanceData(50, InterNetLineGridU.Width, InterNetLineGridU.Height, 5, 1);
                Internet_TX.InitData();

                Internet_RX = new PerformanceData(50, InterNetLineGridD.Width, InterNetLineGridD.Height, 5, 1);
                Internet_RX.InitData();

                /// 設定DispatcherTimer
                timer.Interval = TimeSpan.FromSeconds(1);
                /// 設定每秒執行一次
                timer.Tick += new EventHandler(Getusagedata);
                /// 啟動
                timer.IsEnabled = true;
            }
            catch (Exception) { }
        }
        #endregion

        #region //初始化靜態UI
        /// <summary>
        /// Creates page buttons only when there are more than eight cores, and then shows and
        /// registers the first page's slots, at most eight of them.
        /// </summary>
        private void UIInitial()
        {
            try
            {
                // Example: 12 cores gives ceil(1.5) = 2 pages, 16 gives 2 and 17 gives 3. With 0
                // cores there are 0 pages, so no buttons and no slots are created.
                int iCore8Page = (int)Math.Ceiling(iCPUCount / 8.0);

                // CPU Core切換Button
                if (iCore8Page > 1)
                {
                    for (int i = 1; i <= iCore8Page; i++)
                    {
                        RadioButton rb8 = new RadioButton();
                        // Integer division splits a fixed 255 among the buttons, e.g. 2 pages
                        // gives 127 each and 3 pages gives 85 each.
                        rb8.Height = 255 / iCore8Page;
                        // The page number is stored as a boxed int; CPUCorePage_Click unboxes it
                        // with an int cast, so Content must stay an int.
                        rb8.Content = i;
                        rb8.Checked += new RoutedEventHandler(CPUCorePage_Click);
                        // The first button gets the top style and starts checked, the last button
                        // gets the bottom style, and any buttons between them get the middle
                        // style.
                        if (i == 1)
                        {
                            rb8.Style = (Style)FindResource("ObliqueButtonTop");
                            rb8.IsChecked = true;
                        }
                        else if (i == iCore8Page)
                        {
                            rb8.Style = (Style)FindResource("ObliqueButtonBottom");
                        }
                        else
                        {
                            rb8.Style = (Style)FindResource("ObliqueButtonMiddle");
                        }
                        CPUCorePage.Children.Add(rb8);
                    }
                }

                // 顯示該頁可顯示的CPU自訂數據

                for (int i = 1; i <= (iCPUCount > 8 ? 8 : iCPUCount); i++)
                {
                    (sCPUPanel.FindName("sCPU" + i.ToString()) as StackPanel).Visibility = Visibility.Visible;
                    // Slots are found only by name suffix, so slot i's graph grid, value text and
                    // title text must carry the same number as its sCPU panel.
                    Grid CoreCpuUsageData = sCPUPanel.FindName("c" + i.ToString()) as Grid;
                    SmallcpuUsageDataList.Add(CoreCpuUsageData);
                    var CoreCpuUsageDataText = sCPUPanel.FindName("txCPU" + i.ToString());
                    SmallcpuUsageText.Add(CoreCpuUsageDataText as TextBlock);
                    var CoreCpuUsageDataTitleText = sCPUPanel.FindName("txtcpu" + i.ToString());
                    SmallcpuUsageTitleText.Add(CoreCpuUsageDataTitleText as TextBlock);
                }
            }
            catch { }
        }

        /// <summary>
        /// 切換CPU核心頁面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CPUCorePage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast only succeeds for the int that UIInitial stored. Any other content
                // throws before the assignment, and the catch then leaves the current page
                // unchanged.
                iCPUCorePage = (int)((RadioButton)sender).Content;

                // All eight slots are hidden first, and only those used by the new page are shown
                // again. Hidden, unlike Collapsed, keeps each slot's layout space.
                for (int i = 1; i <= 8; i++)
                {
                    (sCPUPanel.FindName("sCPU" + i.ToString()) as StackPanel).Visibility = Visibility.Hidden;
                }

                // 重抓UI
                // 取最大8顆的CPU LOADING
                int k = iCPUCount - 8 * (iCPUCorePage - 1);
                {
                    // k is the number of cores from this page onward, capped at eight. Example: 12
                    // cores on page 2 gives k = 4, so slots 1 to 4 are shown, and they display
                    // cores 9 to 12.
                    int count = k > 8 ? 8 : k;

                    for (int i = 1; i <= count; i++)
                    {
                        (sCPUPanel.FindName("sCPU" + i.ToString()) as StackPanel).Visibility = Visibility.Visible;
                        // The lists grow on each click, but the same names resolve to the same
                        // elements. This handler only exists when there are more than eight cores,
                        // so the first eight entries are always slots 1 to 8, which are all that
                        // DrawCpuUsageData_small reads.
                        Grid CoreCpuUsageData = sCPUPanel.FindName("c" + i.ToString()) as Grid;
                        SmallcpuUsageDataList.Add(CoreCpuUsageData);
                        var CoreCpuUsageDataText = sCPUPanel.FindName("txCPU" + i.ToString());
                        SmallcpuUsageText.Add(CoreCpuUsageDataText as TextBlock);
                        var CoreCpuUsageDataTitleText = sCPUPanel.FindName("txtcpu" + i.ToString());
                        SmallcpuUsageTitleText.Add(CoreCpuUsageDataTitleText as TextBlock);
                    }
                }
            }
            catch { }
        }
        #endregion

        #region //系統參數取得  CPU、GPU、Network
        /// <summary>
        /// Runs on the UI thread, since DispatcherTimer raises Tick on its dispatcher, so it can
        /// set control text directly. Each value is parsed before the next read overwrites
        /// ReadIniTemp. A parse failure skips everything after it in this tick, including all
        /// drawing and MoveData calls, and the next tick writes index TotalTime again.
        /// </summary>
        private void Getusagedata(object sender, EventArgs e)
        {
            try
            {
                // 顯示數值  GPU  
                GetPrivateProfileString("System", "GPU Loading", "0", ReadIniTemp, 125, SystemIniPath);
                // Parsing and then printing normalizes the text, e.g. a stored 45.50 shows as
                // 45.5%.
                txGPU.Text = double.Parse(ReadIniTemp.ToString()).ToString() + "%";

                // 設定最新一個點的 Y 值, 取得真實的相對 Y 值
                GPU_Usage.Y_Point[0, GPU_Usage.TotalTime] = GPU_Usage.H_BG - double.Parse(ReadIniTemp.ToString()) * GPU_Usage.Unit_distance;


                // 顯示數值  Network  
                GetPrivateProfileString("System", "Network tx", "0", ReadIniTemp, 125, SystemIniPath);       // KB/s

                // Raw value is divided by 1024 and then by 100, e.g. 204800 gives 2.0. This
                // unscaled value is what is stored, and it is scaled to pixels only in
                // DrawInternetTxData.
                tempTX = (double.Parse(ReadIniTemp.ToString()) / 1024.0 / 100.0);  // 轉成MB

                // RealValue and Y_Point series 0 both receive the same unscaled value at the
                // newest index, TotalTime.
                Internet_TX.RealValue[Internet_TX.TotalTime] = tempTX;            // 目地值

                Internet_TX.Y_Point[0, Internet_TX.TotalTime] = tempTX;

                // The result of CheckMax, rounded to a whole number, is shown after the slash with
                // an M suffix.
                dTemp = Math.Round(Internet_TX.CheckMax(), 0, MidpointRounding.AwayFromZero);

                // Multiplying by 1024 undoes one division, so dnow is raw / 100 to one decimal.
                // Example: raw 51200 gives tempTX 0.5 and dnow 512, shown as "512 KB". Raw 204800
                // gives dnow 2048, which is at least 1000, so it is divided by 1024 and shown as
                // "2 MB".
                dnow = Math.Round(tempTX * 1024.0, 1, MidpointRounding.AwayFromZero);
                sKBMB = (dnow >= 1000) ? " MB" : " KB";
                dnow = (dnow >= 1000) ? Math.Round(dnow / 1024.0, 1, MidpointRounding.AwayFromZero) : dnow;
                txTX.Text = $"{dnow}{sKBMB}/ {dTemp}M";

                GetPrivateProfileString("System", "Network rx", "0", ReadIniTemp, 125, SystemIniPath);       // KB/s

                // Uses the same conversion and the same KB/MB text rules as the send side, applied
                // to the receive key, Internet_RX and txRX.
                tempRX = (double.Parse(ReadIniTemp.ToString()) / 1024.0 / 100.0);  // 轉成MB
                Internet_RX.RealValue[Internet_RX.TotalTime] = tempRX;            // 目地值

                Internet_RX.Y_Point[0, Internet_RX.TotalTime] = tempRX;

                dTemp = Math.Round(Internet_RX.CheckMax(), 0, MidpointRounding.AwayFromZero);

                dnow = Math.Round(tempRX * 1024.0, 1, MidpointRounding.AwayFromZero);
                sKBMB = (dnow >= 1000) ? " MB" : " KB";
                dnow = (dnow >= 1000) ? Math.Round(dnow / 1024.0, 1, MidpointRounding.AwayFromZero) : dnow;
                txRX.Text = $"{dnow}{sKBMB}/ {dTemp}M";

                // 顯示數值  CPU
                GetPrivateProfileString("System", "CPU Loading", "0", ReadIniTemp, 32, SystemIniPath);
                // CPU keys hold the load times 1000, e.g. a raw 45678 shows as 45.678%.
                txCPU.Text = (double.Parse(ReadIniTemp.ToString()) / 1000.0).ToString() + "%";

                // 設定最新一個點的 Y 值, 取得真實的相對 Y 值
                CPU_Usage.MainValue[CPU_Usage.TotalTime].Y = CPU_Usage.H_BG - (double.Parse(ReadIniTemp.ToString()) / 1000.0) * CPU_Usage.Unit_distance;

                // 取各Core LOADING
                for (int i = 0; i < CPU_Usage.Count; i++)
                {
                    // Cores are numbered from 0 in the keys, e.g. "Core0 Loading" for the first
                    // core, while the small graph titles number them from 1.
                    CoreX_Loading = "Core" + i.ToString() + " Loading";
                    GetPrivateProfileString("System", CoreX_Loading, "0", ReadIniTemp, 125, SystemIniPath);
                    // 設定最新一個點的 Y 值, 取得真實的相對 Y 值
                    CPU_Usage.Y_Point[i, CPU_Usage.TotalTime] = CPU_Usage.H_BG - ((double.Parse(ReadIniTemp.ToString()) / 1000.0) * CPU_Usage.Unit_distance);

                    // 存最後一筆 為了小量繪圖
                    CPU_Usage.CurrentValue[i, 0] = (double.Parse(ReadIniTemp.ToString()) / 1000.0);
                }

                // 繪圖CPU
                DrawCpuUsageData();

                // 繪圖GPU
                DrawGPUData();

                // 繪圖InternetRx
                DrawInternetRxData();

                // 繪圖InternetTx
                DrawInternetTxData();

                // 繪圖CPU LOADING
                DrawCpuUsageData_small(iCPUCorePage);

            }
            catch (Exception) { }
        }
        #endregion

        #region 繪圖功能  CPU
        /// <summary>
        /// Draws the overall CPU line as a filled area. The figure starts at the bottom-right
        /// corner, walks the points from last to first and ends at the bottom-left corner; WPF
        /// fills an open figure as if it were closed, so the fill covers the area under the line.
        /// If anything throws before MoveData, the history is not shifted this tick.
        /// </summary>
        private void DrawCpuUsageData()
        {
            try
            {
                // 清除畫布
                CPULineGrid.Children.Clear();

                // 路徑
                PathFigure figure = new PathFigure();

                // 路徑開始點  底線右下角
                figure.StartPoint = new Point(CPU_Usage.W_BG, CPU_Usage.H_BG);

                // 路徑線段集合    
                PathSegmentCollection segCol = new PathSegmentCollection();

                // 取得正相對數值的座標
                Point[] points = CPU_Usage.GetMainCpuPoint();

                // 連接各繪圖點
                for (int i = points.Count() - 1; i > 0; i--)
                {
                    // Each pair adds point i and then point i - 1, so the next pair starts at the
                    // same point again. The repeat only adds zero-length segments and leaves the
                    // shape unchanged.
                    LineSegment line2 = new LineSegment();
                    line2.Point = points[i];
                    segCol.Add(line2);

                    LineSegment line3 = new LineSegment();
                    line3.Point = points[i - 1];
                    segCol.Add(line3);
                }
                // Ending at the bottom-left corner brings the outline down to the baseline, so the
                // fill reaches the bottom edge on both sides.
                LineSegment line5 = new LineSegment();

                line5.Point = new Point(0, CPU_Usage.H_BG);   // 底線左下角
                segCol.Add(line5);

                // 將路徑線段集合指派給路徑外型
                figure.Segments = segCol;

                // 宣告幾何圖形
                PathGeometry geo = new PathGeometry(new PathFigure[] { figure });

                // 宣告路徑
                Path pathgeo = new Path();

                // 路徑套用幾何圖形外型
                pathgeo.Data = geo;

                // 顏色光源
                pathgeo.Effect = new DropShadowEffect()
                {
                    Color = new Color()
                    {
                        A = 0,      // 透明度
                        R = 239,
                        G = 3,
                        B = 44
                    },
                    BlurRadius = 10,
                    ShadowDepth = 0,
                    Opacity = 1
                };

                // 路徑添加背景
                pathgeo.Fill = ColorBrush.RedBrush;

                // 路徑添加外框顏色
                pathgeo.Stroke = ColorBrush.RedHighGradientBrush;

                // 路徑變動外框值
                pathgeo.StrokeThickness = 3;

                // 添加到物件顯示集合
                CPULineGrid.Children.Add(pathgeo);

                // 回推一筆所有座標
                CPU_Usage.MoveData();
            }
            catch (Exception) { }
        }
        #endregion

        #region 繪圖功能  GPU
        /// <summary>
        /// Builds the same filled shape as the CPU graph, but reads X_Point and Y_Point of series 0
        /// directly from index TotalTime down to 0. No conversion is needed, because Getusagedata
        /// already stored pixel Y values for the GPU.
        /// </summary>
        private void DrawGPUData()
        {
            try
            {
                // 清除畫布
                GPULineGrid.Children.Clear();

                // 邏輯路徑相同不重複撰寫註解
                // 宣告邏輯路徑
                PathFigure figure = new PathFigure();

                // 添加路徑起始點
                figure.StartPoint = new Point(GPU_Usage.W_BG, GPU_Usage.H_BG);

                // 路徑隊列
                PathSegmentCollection segCol = new PathSegmentCollection();

                // 連接各繪圖點
                for (int i = GPU_Usage.TotalTime; i > 0; i--)
                {
                    LineSegment line2 = new LineSegment();
                    line2.Point = new Point(GPU_Usage.X_Point[0, i], GPU_Usage.Y_Point[0, i]);
                    segCol.Add(line2);

                    LineSegment line3 = new LineSegment();
                    line3.Point = new Point(GPU_Usage.X_Point[0, i - 1], GPU_Usage.Y_Point[0, i - 1]);
                    segCol.Add(line3);
                }
                LineSegment line5 = new LineSegment();

                line5.Point = new Point(0, GPU_Usage.H_BG);   // 底線左下角
                segCol.Add(line5);

                // 將路徑隊列存入邏輯路徑
                figure.Segments = segCol;

                PathGeometry geo = new PathGeometry(new PathFigure[] { figure });

                // 宣告路徑
                Path pathgeo = new Path();

                // 路徑套用幾何圖形外型
                pathgeo.Data = geo;

                // 顏色光源
                pathgeo.Effect = new DropShadowEffect()
                {
                    Color = new Color()
                    {
                        A = 0,      // 透明度
                        R = 62,
                        G = 234,
                        B = 224
                    },
                    BlurRadius = 10,
                    ShadowDepth = 0,
                    Opacity = 1
                };

                // 路徑添加背景
                pathgeo.Fill = ColorBrush.BlueBrush;

                // 路徑添加外框顏色
                pathgeo.Stroke = ColorBrush.BlueHighGradientBrush;

                // 路徑變動外框值
                pathgeo.StrokeThickness = 3;

                GPULineGrid.Children.Add(pathgeo);

                // 回推一筆所有座標
                GPU_Usage.MoveData();
            }
            catch (Exception) { }
        }
        #endregion

        #region 繪圖功能  Network Tx
        /// <summary>
        /// Copies series 0 into a new array of RealTotalTime points. Point is a value type, so the
        /// pixel conversion below changes only this local array and not the array that GetPoint
        /// returned. If GetPoint returns fewer points, the rest stay (0, 0) and end up at the
        /// bottom-left corner; if it returns more, CopyTo throws into the catch.
        /// </summary>
        private void DrawInternetTxData()
        {
            try
            {
                // 清除畫布
                InterNetLineGridU.Children.Clear();

                // 邏輯路徑
                PathFigure figure = new PathFigure();
                figure.StartPoint = new Point(Internet_TX.W_BG, Internet_TX.H_BG);

                PathSegmentCollection segCol = new PathSegmentCollection();

                Point[] points = new Point[Internet_TX.RealTotalTime];

                // 取座標資訊
                Internet_TX.GetPoint(0).CopyTo(points, 0);

                // 轉為實際座標
                for (int j = 0; j < points.Length; j++)
                {
                    // Values equal to H_BG are left unchanged, so they stay on the baseline. Every
                    // other value is treated as unscaled and mapped up from the bottom: a value of
                    // 2 lands 2 × Unit_distance pixels above H_BG.
                    if (points[j].Y != Internet_TX.H_BG)
                    {
                        points[j].Y = Internet_TX.H_BG - (points[j].Y * Internet_TX.Unit_distance);
                    }
                }

                // 連接各繪圖點
                for (int i = points.Length - 1; i > 0; i--)
                {
                    LineSegment line2 = new LineSegment();
                    line2.Point = points[i];
                    segCol.Add(line2);

                    LineSegment line3 = new LineSegment();
                    line3.Point = points[i - 1];
                    segCol.Add(line3);
                }
                LineSegment line5 = new LineSegment();
                line5.Point = new Point(0, Internet_TX.H_BG);   // 底線左下角
                segCol.Add(line5);

                figure.Segments = segCol;

                PathGeometry geo = new PathGeometry(new PathFigure[] { figure });

                Path pathgeo = new Path();

                pathgeo.Data = geo;

                // 顏色光源
                pathgeo.Effect = new DropShadowEffect()
                {
                    Color = new Color()
                    {
                        A = 0,      // 透明度
                        R = 239,
                        G = 3,
                        B = 44
                    },
                    BlurRadius = 10,
                    ShadowDepth = 0,
                    Opacity = 1
                };

                pathgeo.Fill = ColorBrush.RedBrush;
                pathgeo.Stroke = ColorBrush.RedHighGradientBrush;
                pathgeo.StrokeThickness = 3;

                InterNetLineGridU.Children.Add(pathgeo);

                Internet_TX.MoveData();
            }
            catch (Exception) { }
        }
        #endregion

        #region 繪圖功能  Network Rx
        /// <summary>
        /// Mirrors DrawInternetTxData for the receive history and InterNetLineGridD, using the blue
        /// brushes and shadow colour instead of the red ones.
        /// </summary>
        private void DrawInternetRxData()
        {
            try
            {
                // 清除畫布
                InterNetLineGridD.Children.Clear();

                // 邏輯路徑
                PathFigure figure = new PathFigure();
                figure.StartPoint = new Point(Internet_RX.W_BG, Internet_RX.H_BG);

                PathSegmentCollection segCol = new PathSegmentCollection();

                Point[] points = new Point[Internet_RX.RealTotalTime];

                // 取座標資訊
                Internet_RX.GetPoint(0).CopyTo(points, 0);

                // 轉為實際座標
                for (int j = 0; j < points.Length; j++)
                {
                    // Applies the same baseline rule as the send graph: only values other than
                    // H_BG are converted from unscaled values to pixel Y.
                    if (points[j].Y != Internet_RX.H_BG)
                    {
                        points[j].Y = Internet_RX.H_BG - (points[j].Y * Internet_RX.Unit_distance);
                    }
                }

                // 連接各繪圖點
                for (int i = points.Length - 1; i > 0; i--)
                {
                    LineSegment line2 = new LineSegment();
                    line2.Point = points[i];
                    segCol.Add(line2);

                    LineSegment line3 = new LineSegment();
                    line3.Point = points[i - 1];
                    segCol.Add(line3);
                }
                LineSegment line5 = new LineSegment();
                line5.Point = new Point(0, Internet_RX.H_BG);   // 底線左下角
                segCol.Add(line5);

                figure.Segments = segCol;

                PathGeometry geo = new PathGeometry(new PathFigure[] { figure });

                Path pathgeo = new Path();

                pathgeo.Data = geo;

                // 顏色光源
                pathgeo.Effect = new DropShadowEffect()
                {
                    Color = new Color()
                    {
                        A = 0,      // 透明度
                        R = 62,
                        G = 234,
                        B = 224
                    },
                    BlurRadius = 10,
                    ShadowDepth = 0,
                    Opacity = 1
                };

                pathgeo.Fill = ColorBrush.BlueBrush;
                pathgeo.Stroke = ColorBrush.BlueHighGradientBrush;
                pathgeo.StrokeThickness = 3;

                InterNetLineGridD.Children.Add(pathgeo);

                Internet_RX.MoveData();
            }
            catch (Exception) { }
        }
        #endregion

        #region 繪圖功能  CPU Core LOADING
        /// <summary>
        /// 繪圖功能  CPU Core LOADING
        /// </summary>
        /// <param name="iPage">要繪製第幾頁</param>
        private void DrawCpuUsageData_small(int iPage)
        {
            try
            {
                // 該頁的CPU開始Index
                int iCpuIndexStart = (iPage - 1) * 8;

                // Always visits eight slots, including on a last page with fewer cores. If fewer
                // than eight slots are registered, indexing the lists throws, and the catch ends
                // the pass for the remaining slots.
                for (int i = 0; i < 8; i++)
                {
                    double tempUsage = CPU_Usage.GetCurrentValue(iCpuIndexStart + i);

                    SmallcpuUsageText[i].Text = $"{tempUsage.ToString()}%";

                    // Titles count from 1 while core indexes count from 0, e.g. page 2, slot i = 0
                    // reads index 8 and is titled "CPU 9".
                    SmallcpuUsageTitleText[i].Text = $"CPU {iCpuIndexStart + 1 + i} ";

                    // 清除畫布
                    SmallcpuUsageDataList[i].Children.Clear();

                    // 邏輯路徑
                    PathFigure figure = new PathFigure();

                    // The path starts and ends at the small area's own corners, not at CPU_Usage's
                    // W_BG and H_BG, so the corners and the scaled points share one coordinate
                    // space.
                    figure.StartPoint = new Point(smallDataBG_w, smallDataBG_h);

                    PathSegmentCollection segCol = new PathSegmentCollection();

                    Point[] points = CPU_Usage.GetPoint(iCpuIndexStart + i);
                    // 換算繪圖
                    for (int j = 0; j < points.Length; j++)
                    {
                        // The points are CPU_Usage pixel coordinates for the 640 x 160 grid, and
                        // the scale maps them into the small grid. This runs after
                        // DrawCpuUsageData has already called MoveData on CPU_Usage.
                        points[j].X = points[j].X * CPUScaleX;
                        // Y is scaled from the top edge, so y 0 stays at the top and a y equal to
                        // CPULineGrid.Height maps exactly to smallDataBG_h, the small baseline.
                        points[j].Y = points[j].Y * CPUScaleY;
                    }

                    // 連接各繪圖點
                    for (int j = points.Count() - 1; j > 0; j--)
                    {
                        LineSegment line2 = new LineSegment();
                        line2.Point = points[j];
                        segCol.Add(line2);

                        LineSegment line3 = new LineSegment();
                        line3.Point = points[j - 1];
                        segCol.Add(line3);
                    }
                    LineSegment line5 = new LineSegment();
                    line5.Point = new Point(0, smallDataBG_h);   // 底線左下角
                    segCol.Add(line5);

                    figure.Segments = segCol;

                    PathGeometry geo = new PathGeometry(new PathFigure[] { figure });

                    Path pathgeo = new Path();

                    pathgeo.Data = geo;

                    // 顏色光源
                    pathgeo.Effect = new DropShadowEffect()
                    {
                        Color = new Color()
                        {
                            A = 0,      // 透明度
                            R = 239,
                            G = 3,
                            B = 44
                        },
                        BlurRadius = 10,
                        ShadowDepth = 0,
                        Opacity = 1
                    };

                    pathgeo.Fill = ColorBrush.RedBrush;
                    pathgeo.Stroke = ColorBrush.RedHighGradientBrush;
                    pathgeo.StrokeThickness = 3;
                    // The grid was cleared at the start of this slot's pass, so it shows only the
                    // Path built on this tick.
                    SmallcpuUsageDataList[i].Children.Add(pathgeo);
                }
            }
            catch (Exception) { }
        }
        #endregion

    }
}
