/*
 * Turns two curves, each a flat float array of interleaved x,y pairs, into signature figures.
 * These are the range ends where straight-line fits reach y = 0 and y = 100, half the horizontal
 * gap between the fits, and that gap as a percentage of the range. Smooth, FilterDuplicatedPoint,
 * RemoveNoiseData and the crop methods return arrays in the same pair layout, so their output can
 * feed a compute method. CropLoopPoints runs CropBeyondThreashold only to get position limits for
 * CropIncremental and CropDecremental. On their fitting path, the compute methods share
 * SIG_PRESION as the flat-slope limit and return null when both fits are flat.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace DataAnalysisModule
{
    public class SignatureTestResultCalculatorUtil
    {
        /// <summary>
        /// Slopes whose absolute value is below this 0.01 count as flat. That decides null results,
        /// which fit's endpoints are used, and whether Compute returns its short two-value result.
        /// </summary>
        public static readonly float SIG_PRESION = 0.01f;

        /// <summary>
        /// Fits each curve on the points whose y lies in both [start, end] and [10, 90]. It returns
        /// null if both fits are flat or either slope is infinite, [upper, lower] if one fit is
        /// flat, and otherwise [maxPct, minPct, avgPct, upper, lower, maxHalf, minHalf, avgHalf].
        /// </summary>
        public static float[] Compute(float[] line1, float[] line2, float start, float end)
        {
            List<PointF> dots = new List<PointF>();
            List<PointF> dots2 = new List<PointF>();
            // Each point takes two values, so a trailing lone value is ignored.
            int num = line1.Length / 2;
            int num2 = line2.Length / 2;
            // Clamps the band to at most 10..90 on y: a start of 5 becomes 10 and an end of 95
            // becomes 90, while 20..80 stays as it is.
            float num3 = (start > 10f) ? start : 10;
            float num4 = (end < 90f) ? end : 90;
            for (int i = 0; i < num; i++)
            {
                if (line1[i * 2 + 1] >= num3 && line1[i * 2 + 1] <= num4)
                {
                    dots.Add(new PointF(line1[i * 2], line1[i * 2 + 1]));
                }
            }
            for (int j = 0; j < num2; j++)
            {
                if (line2[j * 2 + 1] <= num4 && line2[j * 2 + 1] >= num3)
                {
                    dots2.Add(new PointF(line2[j * 2], line2[j * 2 + 1]));
                }
            }
            LinearRegression lSF = new LinearRegression(dots, true);
            LinearRegression lSF2 = new LinearRegression(dots2, true);
            lSF.GetSlopeAndIntercept(out var a, out var b);
            lSF2.GetSlopeAndIntercept(out var a2, out var b2);
            if (Math.Abs(a) < (double)SIG_PRESION && Math.Abs(a2) < (double)SIG_PRESION)
            {
                return null;
            }
            if (double.IsInfinity(a) || double.IsInfinity(a2))
            {
                return null;
            }
            double value;
            double value2;
            // With a as slope and b as intercept, -(b/a) is the x where a fit reaches y = 0, and
            // (100 - b)/a is where it reaches y = 100. A near-zero slope would make these huge, so
            // when one fit is flat only the other fit's endpoints are used; otherwise the two
            // fits' endpoints are averaged.
            if (a != 0.0 && Math.Abs(a2) < (double)SIG_PRESION)
            {
                value = -(b / a);
                value2 = (100.0 - b) / a;
            }
            else if (Math.Abs(a) < (double)SIG_PRESION && a2 != 0.0)
            {
                value = -(b2 / a2);
                value2 = (100.0 - b2) / a2;
            }
            else
            {
                value = -(b / a + b2 / a2) / 2.0;
                value2 = ((100.0 - b) / a + (100.0 - b2) / a2) / 2.0;
            }
            // Sorting the two endpoints gives [lower, upper] whatever the sign of the slopes.
            float num5 = (float)Math.Min(value, value2);
            float num6 = (float)Math.Max(value, value2);
            // With one flat fit the gap figures below would divide by a near-zero slope, so only
            // the range is returned, upper first.
            if (Math.Abs(a) < (double)SIG_PRESION || Math.Abs(a2) < (double)SIG_PRESION)
            {
                return new float[2]
                {
                    num6,
                    num5
                };
            }
            // Measures the horizontal gap between the fits at y = 90 and at y = 10. Example: fits
            // y = 2x + 10 and y = 2x - 10 give endpoints 0 and 50 and a gap of 10 at both levels.
            // That makes halves of 5 and percentages of 5 / 50 * 100 = 10, so the result is [10,
            // 10, 10, 50, 0, 5, 5, 5].
            value = Math.Abs((90.0 - b) / a - (90.0 - b2) / a2);
            value2 = Math.Abs((10.0 - b) / a - (10.0 - b2) / a2);
            float num7 = (float)(Math.Max(value, value2) / 2.0);
            float num8 = (float)(Math.Min(value, value2) / 2.0);
            float num9 = (float)((value + value2) / 4.0);
            double num10 = Math.Abs(num6 - num5);
            float num11 = (float)((double)num7 / num10 * 100.0);
            float num12 = (float)((double)num8 / num10 * 100.0);
            float num13 = (float)((double)num9 / num10 * 100.0);
            return new float[8]
            {
                num11,
                num12,
                num13,
                num6,
                num5,
                num7,
                num8,
                num9
            };
        }

        /// <summary>
        /// Keeps the first and last nWindowSize / 2 points unchanged and replaces each middle point
        /// with the mean of nAveragingSize consecutive points, in x and y alike. The block for
        /// point j starts at j - nWindowSize/2 + (nWindowSize - nAveragingSize + 1)/2. With window
        /// 5 and averaging 3 that is j - 2 + 1, so point j becomes the mean of points j-1, j and
        /// j+1.
        /// </summary>
        public static float[] Smooth(float[] line, int nAveragingSize, int nWindowSize)
        {
            int num = nWindowSize / 2;
            int num2 = (nWindowSize - nAveragingSize + 1) / 2;
            int num3 = line.Length / 2;
            List<float> list = new List<float>();
            for (int i = 0; i < num && i * 2 + 1 < line.Length; i++)
            {
                list.Add(line[i * 2]);
                list.Add(line[i * 2 + 1]);
            }
            for (int j = num; j < num3 - num; j++)
            {
                float num4 = 0f;
                float num5 = 0f;
                int num6 = j - num + num2;
                while (num6 < j - num + num2 + nAveragingSize && num6 * 2 + 1 < line.Length)
                {
                    num4 += line[num6 * 2];
                    num5 += line[num6 * 2 + 1];
                    num6++;
                }
                list.Add(num4 / (float)nAveragingSize);
                list.Add(num5 / (float)nAveragingSize);
            }
            // Starting the tail at the larger of (point count - half window) and (half window)
            // stops a line shorter than a full window from copying its head points twice. Each
            // input point then appears once in the output.
            for (int k = ((num3 - num > num) ? (num3 - num) : num); k < num3 && k * 2 + 1 < line.Length; k++)
            {
                list.Add(line[k * 2]);
                list.Add(line[k * 2 + 1]);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Drops a pair whose x lies within 0.005 of the x of the pair just before it in the input,
        /// not the last pair kept; the first pair is always kept. With x values 1.000, 1.003 and
        /// 1.010, the 1.003 pair goes (gap 0.003) and 1.010 stays (gap 0.007 from 1.003). Null or
        /// single-pair input comes back as the same array.
        /// </summary>
        public static float[] FilterDuplicatedPoint(float[] line)
        {
            if (line == null || line.Length <= 2)
            {
                return line;
            }
            List<float> list = new List<float>();
            list.Add(line[0]);
            list.Add(line[1]);
            for (int i = 2; i + 1 < line.Length; i += 2)
            {
                if (line[i] > line[i - 2] + 0.005f || line[i] < line[i - 2] - 0.005f)
                {
                    list.Add(line[i]);
                    list.Add(line[i + 1]);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// The margin is |end - start| * fThresholdPercentage / 100. Pairs are scanned from the
        /// last one backward. The first pair found is copied, with every pair before it and in
        /// reverse order, into the output. For a curve whose last y exceeds its first, that pair
        /// has y below start + margin; for one whose last y is below its first, y above end -
        /// margin. A curve with equal first and last y, or with no such pair, gives an empty
        /// output.
        /// </summary>
        public static void CropBeyondThreashold(float[] line1, float[] line2, float start, float end, float fThresholdPercentage, out float[] outline1, out float[] outline2)
        {
            float num = Math.Abs(end - start) * (fThresholdPercentage / 100f);
            float num2 = 0f;
            List<float> list = new List<float>();
            List<float> list2 = new List<float>();
            for (int num3 = line1.Length - 2; num3 >= 0; num3 -= 2)
            {
                num2 = line1[num3 + 1];
                if (line1[1] < line1[line1.Length - 1] && num2 < start + num)
                {
                    // The inner loop moves num3 down along with its own counter, so afterwards the
                    // outer index is negative and the scan ends. The output length is the found
                    // pair's x position + 2. Example: margin 10, start 0, y values 0, 20, 5, 50,
                    // 100: the scan stops at y = 5, x position 4, and outputs pairs 4, 2 and 0,
                    // which is six values.
                    for (int i = num3; i >= 0; i -= 2)
                    {
                        list.Add(line1[num3]);
                        list.Add(line1[num3 + 1]);
                        num3 -= 2;
                    }
                }
                else if (line1[1] > line1[line1.Length - 1] && num2 > end - num)
                {
                    for (int j = num3; j >= 0; j -= 2)
                    {
                        list.Add(line1[num3]);
                        list.Add(line1[num3 + 1]);
                        num3 -= 2;
                    }
                }
            }
            // line2 gets the same scan with its own direction test, so the two curves may rise or
            // fall independently.
            for (int num4 = line2.Length - 2; num4 >= 0; num4 -= 2)
            {
                num2 = line2[num4 + 1];
                if (line2[1] < line2[line2.Length - 1] && num2 < start + num)
                {
                    for (int k = num4; k >= 0; k -= 2)
                    {
                        list2.Add(line2[num4]);
                        list2.Add(line2[num4 + 1]);
                        num4 -= 2;
                    }
                }
                else if (line2[1] > line2[line2.Length - 1] && num2 > end - num)
                {
                    for (int l = num4; l >= 0; l -= 2)
                    {
                        list2.Add(line2[num4]);
                        list2.Add(line2[num4 + 1]);
                        num4 -= 2;
                    }
                }
            }
            outline1 = list.ToArray();
            outline2 = list2.ToArray();
        }

        /// <summary>
        /// Walks pairs backward from the last one and cuts at the first x position i of at least 4
        /// that meets four tests. x must rise by more than 0.005 from the pair before, and the x
        /// step before that must not fall. y must fall from i-2 to i on a curve whose last y
        /// exceeds its first, and rise otherwise. i must be below nStart. The pairs before i are
        /// dropped.
        /// </summary>
        public static float[] CropDecremental(float[] line, int nStart)
        {
            // num scales every tolerance and is 1, so the limits are 0.005 and 0.
            float num = 1f;
            int i = line.Length - 2;
            while (i > 2)
            {
                if (line[1] < line[line.Length - 1])
                {
                    if (line[i - 2] - line[i] < -0.005f * num && line[i - 1] - line[i + 1] > 0.005f * num && line[i - 4] - line[i - 2] <= 0f * num && i < nStart)
                    {
                        break;
                    }
                    i -= 2;
                    continue;
                }
                if (line[i - 2] - line[i] < -0.005f * num && line[i - 1] - line[i + 1] < -0.005f * num && line[i - 4] - line[i - 2] <= 0f * num && i < nStart)
                {
                    break;
                }
                i -= 2;
            }
            // i stops at 2 only when no cut was found, and then the input array itself is
            // returned. A single-pair input starts at 0 and yields a copy.
            if (i == 2)
            {
                return line;
            }
            float[] array = new float[line.Length - i];
            Array.Copy(line, i, array, 0, line.Length - i);
            return array;
        }

        /// <summary>
        /// Mirrors CropDecremental, except that the cut needs x to fall by more than 0.005 into
        /// position i after an x step that does not rise. The y tests and the nStart limit are the
        /// same.
        /// </summary>
        public static float[] CropIncremental(float[] line, int nStart)
        {
            float num = 1f;
            int i = line.Length - 2;
            while (i > 2)
            {
                if (line[1] < line[line.Length - 1])
                {
                    if (line[i - 2] - line[i] > 0.005f * num && line[i - 1] - line[i + 1] > 0.005f * num && line[i - 4] - line[i - 2] >= 0f * num && i < nStart)
                    {
                        break;
                    }
                    i -= 2;
                    continue;
                }
                if (line[i - 2] - line[i] > 0.005f * num && line[i - 1] - line[i + 1] < -0.005f * num && line[i - 4] - line[i - 2] >= 0f * num && i < nStart)
                {
                    break;
                }
                i -= 2;
            }
            if (i == 2)
            {
                return line;
            }
            float[] array = new float[line.Length - i];
            Array.Copy(line, i, array, 0, line.Length - i);
            return array;
        }

        /// <summary>
        /// Only the lengths of the threshold crops are used, each as the exclusive limit on where a
        /// cut may fall in that curve. An empty crop gives a limit of 0, so that curve comes back
        /// uncut. The cuts run on the full input curves, so out1 and out2 are tails of line1 and
        /// line2.
        /// </summary>
        public static void CropLoopPoints(float[] line1, float[] line2, float start, float end, float fThresholdPercentage, out float[] out1, out float[] out2)
        {
            CropBeyondThreashold(line1, line2, start, end, fThresholdPercentage, out var outline, out var outline2);
            int nStart = outline.Length;
            int nStart2 = outline2.Length;
            out1 = CropIncremental(line1, nStart);
            out2 = CropDecremental(line2, nStart2);
        }

        /// <summary>
        /// Keeps pairs whose y lies strictly between start and end and at least the margin |end -
        /// start| * fThresholdPercentage / 100 away from both. With start 0, end 100 and 5 percent,
        /// the margin is 5: y = 4 and y = 96 are dropped, while y = 5 and y = 95 are kept. If start
        /// exceeds end no pair passes.
        /// </summary>
        public static void RemoveNoiseData(float[] line1, float[] line2, float start, float end, float fThresholdPercentage, out float[] outline1, out float[] outline2)
        {
            float num = Math.Abs(end - start) * (fThresholdPercentage / 100f);
            List<float> list = new List<float>();
            List<float> list2 = new List<float>();
            for (int i = 0; i + 1 < line1.Length; i += 2)
            {
                float num2 = line1[i + 1];
                if (num2 > start && num2 < end && !(Math.Abs(num2 - start) < num) && !(Math.Abs(end - num2) < num))
                {
                    list.Add(line1[i]);
                    list.Add(line1[i + 1]);
                }
            }
            for (int j = 0; j + 1 < line2.Length; j += 2)
            {
                float num3 = line2[j + 1];
                if (num3 > start && num3 < end && !(Math.Abs(num3 - start) < num) && !(Math.Abs(end - num3) < num))
                {
                    list2.Add(line2[j]);
                    list2.Add(line2[j + 1]);
                }
            }
            outline1 = list.ToArray();
            outline2 = list2.ToArray();
        }

        /// <summary>
        /// Works like Compute on points whose y lies in [start + margin, end - margin] and within
        /// [start, end]. The result order is [upper, lower, maxHalf, maxPct, minHalf, minPct,
        /// avgHalf, avgPct]. Any exception yields null, such as Max on a list left empty when no
        /// point falls in the band.
        /// </summary>
        public static float[] ComputeExtSig(float[] line1, float[] line2, float start, float end, float fThresholdPercentage)
        {
            try
            {
                List<PointF> dots = new List<PointF>();
                List<PointF> dots2 = new List<PointF>();
                int num = line1.Length / 2;
                int num2 = line2.Length / 2;
                float num3 = Math.Abs(end - start) * (fThresholdPercentage / 100f);
                float num4 = end - num3;
                float num5 = start + num3;
                for (int i = 0; i < num; i++)
                {
                    float num6 = line1[i * 2 + 1];
                    if (num6 >= num5 && num6 >= start && num6 <= num4 && num6 <= end)
                    {
                        dots.Add(new PointF(line1[i * 2], line1[i * 2 + 1]));
                    }
                }
                for (int j = 0; j < num2; j++)
                {
                    // index counts down from the last pair, so dots2 holds line2's points in
                    // reverse order.
                    int index = num2 - (j + 1);
                    float num7 = line2[index * 2 + 1];
                    if (num7 >= num5 && num7 >= start && num7 <= num4 && num7 <= end)
                    {
                        dots2.Add(new PointF(line2[index * 2], line2[index * 2 + 1]));
                    }
                }
                // Rise over run of each curve's bounding box, (max y - min y) / (max x - min x),
                // serves as the steepness test below.
                double num8 = dots.Select((PointF k) => k.X).Max();
                double num9 = dots.Select((PointF k) => k.X).Min();
                double num10 = dots.Select((PointF k) => k.Y).Max();
                double num11 = dots.Select((PointF k) => k.Y).Min();
                double num12 = (num10 - num11) / (num8 - num9);
                double num13 = dots2.Select((PointF k) => k.X).Max();
                double num14 = dots2.Select((PointF k) => k.X).Min();
                double num15 = dots2.Select((PointF k) => k.Y).Max();
                double num16 = dots2.Select((PointF k) => k.Y).Min();
                double num17 = (num15 - num16) / (num13 - num14);
                float num18 = 50f;
                // The steepness limit is 50 divided by the factor PressureSwitch.GetFactor gives
                // for psi and the stored pressure unit type.
                num18 /= PressureSwitch.GetFactor(EPressureUnitType.psi, SignatureResultExtractUtil.XmlStoredPressureUnitType);
                int num19 = Math.Min(dots2.Count(), dots.Count());
                int num20 = 0;
                int num21 = 0;
                int num22 = 0;
                int num23 = 0;
                bool flag = false;
                // Counts points with negative x among the first n points of each list, n being the
                // smaller count. Because dots2 runs backward, its first points come from the end
                // of line2. flag is set when the counts differ by more than 30 percent of n.
                // Example: n = 10 with 2 negative in dots and 6 in dots2 gives 4 > 3, so flag is
                // set.
                if (num19 > 1)
                {
                    for (int l = 0; l < num19; l++)
                    {
                        PointF item = dots[l];
                        if (item.X < 0f)
                        {
                            num20++;
                        }
                        else
                        {
                            num21++;
                        }
                        item = dots2[l];
                        if (item.X < 0f)
                        {
                            num22++;
                        }
                        else
                        {
                            num23++;
                        }
                    }
                    if ((double)Math.Abs(num20 - num22) > (double)num19 * 0.3)
                    {
                        flag = true;
                    }
                }
                // A steep curve or a set flag skips the fit. The range becomes the smallest and
                // largest x of both curves. The value is half the gap between the two curves' mean
                // x, also given as a percentage of that range, and the pair is repeated in all
                // three slots. Example: x from -2 to 8 and means 1 and 3 give a half-gap of 1 and
                // 10 percent, so [8, -2, 1, 10, 1, 10, 1, 10].
                if (num12 > (double)num18 || num17 > (double)num18 || flag)
                {
                    float num24 = (float)new List<double>
                    {
                        num8,
                        num9,
                        num13,
                        num14
                    }.Min();
                    float num25 = (float)new List<double>
                    {
                        num8,
                        num9,
                        num13,
                        num14
                    }.Max();
                    double value = dots.Select((PointF k) => k.X).Average();
                    double value2 = dots2.Select((PointF k) => k.X).Average();
                    float num26 = (float)Math.Abs(value - value2) / 2f;
                    float num27 = num26 * 100f / (num25 - num24);
                    return new float[8]
                    {
                        num25,
                        num24,
                        num26,
                        num27,
                        num26,
                        num27,
                        num26,
                        num27
                    };
                }
                LinearRegression lSF = new LinearRegression(dots, true);
                LinearRegression lSF2 = new LinearRegression(dots2, true);
                // The gaps after the fit are measured at start and end themselves, not at the
                // narrowed band edges used to pick the points.
                num4 = end;
                num5 = start;
                lSF.GetSlopeAndIntercept(out var a, out var b);
                lSF2.GetSlopeAndIntercept(out var a2, out var b2);
                if (Math.Abs(a) < (double)SIG_PRESION && Math.Abs(a2) < (double)SIG_PRESION)
                {
                    return null;
                }
                double b3;
                double value3;
                // With one flat fit the range is that of the other fit alone, as in Compute.
                if (Math.Abs(a2) < (double)SIG_PRESION)
                {
                    b3 = -(b / a);
                    value3 = (100.0 - b) / a;
                }
                else if (Math.Abs(a) < (double)SIG_PRESION)
                {
                    b3 = -(b2 / a2);
                    value3 = (100.0 - b2) / a2;
                }
                else
                {
                    b3 = -(b / a + b2 / a2) / 2.0;
                    value3 = ((100.0 - b) / a + (100.0 - b2) / a2) / 2.0;
                }
                // Unlike Compute, one flat fit still gives all eight values here, because the flat
                // fit's x comes from its sums below.
                float num28 = (float)Math.Min(b3, value3);
                float num29 = (float)Math.Max(b3, value3);
                // A flat slope takes x from SumXY / SumY of the fit (the mean x of a level line)
                // instead of dividing by it.
                double value4 = (Math.Abs(a) >= (double)SIG_PRESION) ? ((num4 - b) / a) : (lSF.SumXY / lSF.SumY);
                double value5 = (Math.Abs(a2) >= (double)SIG_PRESION) ? ((num4 - b2) / a2) : (lSF2.SumXY / lSF2.SumY);
                double num30 = Math.Abs(value4 - value5);
                double value6 = (Math.Abs(a) >= (double)SIG_PRESION) ? ((num5 - b) / a) : (lSF.SumXY / lSF.SumY);
                double value7 = (Math.Abs(a2) >= (double)SIG_PRESION) ? ((num5 - b2) / a2) : (lSF2.SumXY / lSF2.SumY);
                double num31 = Math.Abs(value6 - value7);
                // As in Compute: halves of the larger, smaller and mean gap, each also as a
                // percentage of upper - lower.
                float num32 = (float)(Math.Max(num30, num31) / 2.0);
                float num33 = (float)(Math.Min(num30, num31) / 2.0);
                float num34 = (float)((num30 + num31) / 4.0);
                double num35 = Math.Abs(num29 - num28);
                float num36 = (float)((double)num32 / num35 * 100.0);
                float num37 = (float)((double)num33 / num35 * 100.0);
                float num38 = (float)((double)num34 / num35 * 100.0);
                return new float[8]
                {
                    num29,
                    num28,
                    num32,
                    num36,
                    num33,
                    num37,
                    num34,
                    num38
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gives the same figures as Compute, but from all points with no y band and with the fits
        /// built with false as LinearRegression's second argument. Its steep-or-flagged shortcut
        /// works as in ComputeExtSig, except that only line2's steepness is an absolute value. The
        /// shortcut result follows Compute's order: [pct, pct, pct, upper, lower, half, half,
        /// half].
        /// </summary>
        public static float[] ComputeStandardSignature(float[] line1, float[] line2, float start, float end)
        {
            List<PointF> dots = new List<PointF>();
            List<PointF> dots2 = new List<PointF>();
            int num = line1.Length / 2;
            int num2 = line2.Length / 2;
            // Empty input makes Max throw InvalidOperationException, which this method, unlike
            // ComputeExtSig, does not catch.
            for (int i = 0; i < num; i++)
            {
                dots.Add(new PointF(line1[i * 2], line1[i * 2 + 1]));
            }
            for (int j = 0; j < num2; j++)
            {
                dots2.Add(new PointF(line2[j * 2], line2[j * 2 + 1]));
            }
            double num3 = dots.Select((PointF k) => k.X).Max();
            double num4 = dots.Select((PointF k) => k.X).Min();
            double num5 = dots.Select((PointF k) => k.Y).Max();
            double num6 = dots.Select((PointF k) => k.Y).Min();
            double num7 = (num5 - num6) / (num3 - num4);
            double num8 = dots2.Select((PointF k) => k.X).Max();
            double num9 = dots2.Select((PointF k) => k.X).Min();
            double num10 = dots2.Select((PointF k) => k.Y).Max();
            double num11 = dots2.Select((PointF k) => k.Y).Min();
            double num12 = Math.Abs((num10 - num11) / (num8 - num9));
            float num13 = 50f;
            num13 /= PressureSwitch.GetFactor(EPressureUnitType.psi, SignatureResultExtractUtil.XmlStoredPressureUnitType);
            int num14 = Math.Min(dots2.Count(), dots.Count());
            int num15 = 0;
            int num16 = 0;
            int num17 = 0;
            int num18 = 0;
            // num19 and num20 are set only on the fitting path, so their zero starting values are
            // never returned.
            float num19 = 0f;
            float num20 = 0f;
            bool flag = false;
            if (num14 > 1)
            {
                for (int k = 0; k < num14; k++)
                {
                    PointF item = dots[k];
                    if (item.X < 0f)
                    {
                        num15++;
                    }
                    else
                    {
                        num16++;
                    }
                    item = dots2[k];
                    if (item.X < 0f)
                    {
                        num17++;
                    }
                    else
                    {
                        num18++;
                    }
                }
                if ((double)Math.Abs(num15 - num17) > (double)num14 * 0.3)
                {
                    flag = true;
                }
            }
            if (num7 > (double)num13 || num12 > (double)num13 || flag)
            {
                float num21 = (float)new List<double>
                {
                    num3,
                    num4,
                    num8,
                    num9
                }.Min();
                float num22 = (float)new List<double>
                {
                    num3,
                    num4,
                    num8,
                    num9
                }.Max();
                double value = dots.Select((PointF k) => k.X).Average();
                double value2 = dots2.Select((PointF k) => k.X).Average();
                float num23 = (float)Math.Abs(value - value2) / 2f;
                float num24 = num23 * 100f / (num22 - num21);
                return new float[8]
                {
                    num24,
                    num24,
                    num24,
                    num22,
                    num21,
                    num23,
                    num23,
                    num23
                };
            }
            // From here the steps match Compute: null on two flat fits or an infinite slope,
            // [upper, lower] when one fit is flat, and otherwise the eight gap figures measured at
            // y = 90 and y = 10.
            LinearRegression lSF = new LinearRegression(dots, false);
            LinearRegression lSF2 = new LinearRegression(dots2, false);
            lSF.GetSlopeAndIntercept(out var a, out var b);
            lSF2.GetSlopeAndIntercept(out var a2, out var b2);
            if (Math.Abs(a) < (double)SIG_PRESION && Math.Abs(a2) < (double)SIG_PRESION)
            {
                return null;
            }
            if (double.IsInfinity(a) || double.IsInfinity(a2))
            {
                return null;
            }
            double value3;
            double value4;
            if (a != 0.0 && Math.Abs(a2) < (double)SIG_PRESION)
            {
                value3 = -(b / a);
                value4 = (100.0 - b) / a;
            }
            else if (Math.Abs(a) < (double)SIG_PRESION && a2 != 0.0)
            {
                value3 = -(b2 / a2);
                value4 = (100.0 - b2) / a2;
            }
            else
            {
                value3 = -(b / a + b2 / a2) / 2.0;
                value4 = ((100.0 - b) / a + (100.0 - b2) / a2) / 2.0;
            }
            num19 = (float)Math.Min(value3, value4);
            num20 = (float)Math.Max(value3, value4);
            if (Math.Abs(a) < (double)SIG_PRESION || Math.Abs(a2) < (double)SIG_PRESION)
            {
                return new float[2]
                {
                    num20,
                    num19
                };
            }
            value3 = Math.Abs((90.0 - b) / a - (90.0 - b2) / a2);
            value4 = Math.Abs((10.0 - b) / a - (10.0 - b2) / a2);
            float num25 = (float)(Math.Max(value3, value4) / 2.0);
            float num26 = (float)(Math.Min(value3, value4) / 2.0);
            float num27 = (float)((value3 + value4) / 4.0);
            double num28 = Math.Abs(num20 - num19);
            float num29 = (float)((double)num25 / num28 * 100.0);
            float num30 = (float)((double)num26 / num28 * 100.0);
            float num31 = (float)((double)num27 / num28 * 100.0);
            return new float[8]
            {
                num29,
                num30,
                num31,
                num20,
                num19,
                num25,
                num26,
                num27
            };
        }
    }
}
