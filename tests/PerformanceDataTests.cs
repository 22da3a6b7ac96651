/*
 * Checks PerformanceData's sliding sample buffer. InitData lays every series flat along the bottom
 * edge. MoveData shifts samples one slot left after the newest has been written at TotalTime.
 * CheckMax rescales a chart to the largest value still held. The point getters hand out copies.
 */
using System.Windows;
using AEGISIII;
using Xunit;

// A chart's buffer as SystemUsage runs it each tick: the newest sample is written at TotalTime,
// the chart drawn from the points, then MoveData shifts the samples left.
public class PerformanceDataTests
{
    [Fact]
    public void StartsFlatOnTheBottomEdgeAcrossTheWholeWidth()
    {
        // With 50 samples, a 640 by 160 area, a scale of 100 and four series, TotalTime is the
        // last slot, 49, and one unit is 160 / 100 = 1.6 pixels.
        PerformanceData cpu = new PerformanceData(50, 640, 160, 100, 4);
        cpu.InitData();

        Assert.Equal(49, cpu.TotalTime);
        Assert.Equal(1.6, cpu.Unit_distance, 10);
        Point[] core3 = cpu.GetPoint(3);
        Assert.Equal(50, core3.Length);
        Assert.Equal(new Point(0, 160), core3[0]);
        Assert.Equal(new Point(640, 160), core3[49]);
        Assert.Equal(new Point(640, 160), cpu.GetMainCpuPoint()[49]);
    }

    [Fact]
    public void EachTickShiftsTheNewestSampleOnePlaceLeft()
    {
        PerformanceData cpu = new PerformanceData(50, 640, 160, 100, 2);
        cpu.InitData();
        // Y counts up from the bottom edge at 160, so a value of 45.5 sits 45.5 * 1.6 = 72.8
        // pixels above it.
        cpu.MainValue[cpu.TotalTime].Y = 160 - 45.5 * cpu.Unit_distance;
        cpu.Y_Point[1, cpu.TotalTime] = 160 - 30 * cpu.Unit_distance;
        cpu.CurrentValue[1, 0] = 30;

        cpu.MoveData();

        Assert.Equal(160 - 45.5 * 1.6, cpu.GetMainCpuPoint()[48].Y, 10);
        Assert.Equal(160 - 30 * 1.6, cpu.GetPoint(1)[48].Y, 10);
        // Slot 47 still held the flat start value, so only the sample written at 49 moved, into
        // 48.
        Assert.Equal(160, cpu.GetPoint(1)[47].Y);
        Assert.Equal(160, cpu.GetPoint(0)[48].Y);
        // X stays fixed per slot: slot 48 is 48 of 49 equal steps across the 640 pixels.
        Assert.Equal(640.0 * 48 / 49, cpu.GetPoint(1)[48].X, 10);
        Assert.Equal(30, cpu.GetCurrentValue(1));
    }

    [Fact]
    public void NetworkScaleGrowsToTheHighestRateHeldAndBackWhenItLeaves()
    {
        PerformanceData tx = new PerformanceData(3, 260, 120, 5, 1);
        tx.InitData();

        tx.RealValue[tx.TotalTime] = 7.2;
        // A value of 7.2 lifts the scale to 8, so one unit becomes 120 / 8 = 15 pixels.
        Assert.Equal(8, tx.CheckMax());
        Assert.Equal(15, tx.Unit_distance, 10);

        tx.MoveData();
        tx.RealValue[tx.TotalTime] = 0;
        Assert.Equal(8, tx.CheckMax());
        tx.MoveData();
        tx.MoveData();
        // With three slots, the third move pushes 7.2 out, and the scale falls back to 5, giving
        // 120 / 5 = 24.
        Assert.Equal(5, tx.CheckMax());
        Assert.Equal(24, tx.Unit_distance, 10);
    }

    [Fact]
    public void PointsHandedOutAreCopiesTheChartMayRescale()
    {
        PerformanceData cpu = new PerformanceData(50, 640, 160, 100, 1);
        cpu.InitData();

        Point[] small = cpu.GetPoint(0);
        small[49].X *= 0.1125;
        Point[] main = cpu.GetMainCpuPoint();
        main[49].Y = 0;

        // Neither edit reaches the buffer, so the chart may rescale the returned arrays freely.
        Assert.Equal(640, cpu.GetPoint(0)[49].X);
        Assert.Equal(160, cpu.MainValue[49].Y);
    }
}
