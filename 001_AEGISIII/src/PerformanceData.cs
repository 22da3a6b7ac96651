using System;
using System.Linq;
using System.Windows;

namespace AEGISIII
{
    /// <summary>
    /// The sample buffer of one chart: RealTotalTime samples per series, oldest at index 0 on the
    /// left edge, newest at TotalTime on the right edge. A tick writes the newest sample, the chart
    /// is drawn, and MoveData shifts every sample one place to the left.
    /// </summary>
    public class PerformanceData
    {
        public int RealTotalTime { get; private set; }
        public int TotalTime { get; private set; }
        /// <summary>
        /// The number of series, e.g. one per CPU core.
        /// </summary>
        public int Count { get; private set; }
        public double W_BG { get; private set; }
        public double H_BG { get; private set; }
        /// <summary>
        /// Pixels per unit of value: H_BG / the chart's maximum.
        /// </summary>
        public double Unit_distance { get; private set; }

        public double[,] X_Point;
        public double[,] Y_Point;
        /// <summary>
        /// Raw values of series 0, for CheckMax.
        /// </summary>
        public double[] RealValue;
        /// <summary>
        /// The latest value of each series, in [series, 0].
        /// </summary>
        public double[,] CurrentValue;
        /// <summary>
        /// The chart's main line, e.g. the total CPU load.
        /// </summary>
        public Point[] MainValue;

        private readonly double m_maxValue;

        public PerformanceData(int samples, double width, double height, double maxValue, int series)
        {
            RealTotalTime = samples;
            TotalTime = samples - 1;
            W_BG = width;
            H_BG = height;
            m_maxValue = maxValue;
            Count = series;
        }

        /// <summary>
        /// Spreads the samples evenly across the width and lays every one on the bottom edge.
        /// </summary>
        public void InitData()
        {
            Unit_distance = H_BG / m_maxValue;
            X_Point = new double[Count, RealTotalTime];
            Y_Point = new double[Count, RealTotalTime];
            RealValue = new double[RealTotalTime];
            CurrentValue = new double[Count, 1];
            MainValue = new Point[RealTotalTime];
            for (int i = 0; i < RealTotalTime; i++)
            {
                double x = (TotalTime == 0) ? W_BG : W_BG * i / TotalTime;
                MainValue[i] = new Point(x, H_BG);
                for (int s = 0; s < Count; s++)
                {
                    X_Point[s, i] = x;
                    Y_Point[s, i] = H_BG;
                }
            }
        }

        /// <summary>
        /// The chart's maximum: the larger of the value given at construction and the highest
        /// raw value held, rounded up. Unit_distance follows it, so the highest sample still fits.
        /// </summary>
        public double CheckMax()
        {
            double max = Math.Max(m_maxValue, Math.Ceiling(RealValue.Max()));
            Unit_distance = H_BG / max;
            return max;
        }

        public Point[] GetMainCpuPoint()
        {
            return (Point[])MainValue.Clone();
        }

        public Point[] GetPoint(int series)
        {
            Point[] points = new Point[RealTotalTime];
            for (int i = 0; i < RealTotalTime; i++)
            {
                points[i] = new Point(X_Point[series, i], Y_Point[series, i]);
            }
            return points;
        }

        public double GetCurrentValue(int series)
        {
            return CurrentValue[series, 0];
        }

        /// <summary>
        /// Shifts every sample one place to the left; the newest slot keeps its value until the
        /// next tick writes it.
        /// </summary>
        public void MoveData()
        {
            for (int i = 0; i < TotalTime; i++)
            {
                RealValue[i] = RealValue[i + 1];
                MainValue[i].Y = MainValue[i + 1].Y;
                for (int s = 0; s < Count; s++)
                {
                    Y_Point[s, i] = Y_Point[s, i + 1];
                }
            }
        }
    }
}
