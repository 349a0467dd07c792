/*
 * Holds the curve arithmetic used by RampTestResultCalculator. Every line is a flat float array of
 * interleaved pairs, x at even indexes and y at the next odd one, so each method assumes whole
 * pairs. CalError scores one line alone. The PreCompute methods reverse one of two
 * opposite-running lines and resample so their points correspond index by index.
 * ComputeHysteresis, ComputeHysteresisEx and ComputeLinearity then compare the lines pair by pair
 * or through fitted regression lines, each returning {max, min, average}; ComputeHysteresis and
 * ComputeLinearity return zeros for lines of unequal length or fewer than two pairs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DataAnalysisModule
{
    /// <summary>
    /// 公式计算类
    /// 包括：始端结束端判断，最大、最小误差计算，回滞值计算。
    /// </summary>
    public class RampTestResultCalculatorUtil
    {
        /// <summary>
        /// Slope magnitude below which ComputeHysteresisEx treats a fitted line as flat and uses
        /// SumY / SumX instead of dividing by the slope.
        /// </summary>
        public static readonly float SIG_PRESION = 0.01f;

        /// <summary>
        /// Compares the last x with the first, and equal ends count as not rising. Needs at least
        /// two elements.
        /// </summary>
        public static bool IsUp(float[] line)
        {
            float start = line[0];
            float end = line[line.Length - 2];
            return end > start;
        }

        /// <summary>
        /// 计算误差
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static float[] CalError(float[] points)
        {
            // max starts at 0 and min at float.MaxValue, so an empty array returns {0,
            // float.MaxValue, NaN}, the NaN coming from 0 / 0 in double.
            float max = 0;
            float min = float.MaxValue;
            double total = 0;
            int n = points.Length / 2;
            for (int i = 0; i < points.Length; i += 2)
            {
                float set = points[i];
                float act = points[i + 1];
                // Example: pairs (10, 10.5), (20, 19), (30, 30.2) give errors 0.5, 1 and 0.2, so
                // max 1, min 0.2 and average about 0.567. An odd-length array throws when act is
                // read past the end.
                float error = Math.Abs(act - set);
                if (error > max)
                {
                    max = error;
                }
                if (error < min)
                {
                    min = error;
                }
                total += error;
            }
            return new float[] { max, min, (float)(total / n) };
        }

        /// <summary>
        /// Returns a new array with the pair order reversed and each pair kept intact, e.g. [1, a,
        /// 2, b, 3, c] becomes [3, c, 2, b, 1, a]; the input is unchanged.
        /// </summary>
        private static float[] Convert(float[] line)
        {
            float[] newLine = new float[line.Length];
            int length = line.Length / 2;
            for (int i = 0; i < length; i++)
            {
                newLine[(length - i - 1) * 2] = line[i * 2];
                newLine[(length - i - 1) * 2 + 1] = line[i * 2 + 1];
            }
            return newLine;
        }

        /// <summary>
        /// Resamples line2 onto line1's x values so both outputs share one x grid and length. line2
        /// is reversed when line1 rises and line1 when it falls, which makes both ascending for
        /// lines recorded in opposite directions. The outputs are flipped back at the end so each
        /// keeps its input's direction.
        /// </summary>
        public static void PreComputeRampTestForSVI1K(float[] line1, float[] line2, out float[] outline1, out float[] outline2)
        {
            bool line1IsUp = IsUp(line1);
            //计算前先把第二组点转为正序
            if (line1IsUp)
            {
                line2 = Convert(line2);
            }
            else
            {
                line1 = Convert(line1);
            }

            int start = 0;
            int line1Length = line1.Length / 2;
            int line2Length = line2.Length / 2;

            //找出起点
            if (line1[0] < line2[0])
            {
                // start becomes the first line1 index whose x reaches line2's first x, so line1
                // points below line2's range are left out.
                for (; start < line1Length; start++)
                {
                    if (line1[start * 2] >= line2[0])
                    {
                        break;
                    }
                }
            }

            int end = line1Length - 1;

            //找出终点
            if (line1[(line1Length - 1) * 2] > line2[(line2Length - 1) * 2])
            {
                // end becomes the last line1 index whose x is still within line2's last x,
                // trimming the top the same way.
                for (; end >= 0; end--)
                {
                    if (line1[end * 2] <= line2[(line2Length - 1) * 2])
                    {
                        break;
                    }
                }
            }

            List<float> line1X = new List<float>();
            List<float> line2X = new List<float>();
            List<float> line1Y = new List<float>();
            List<float> line2Y = new List<float>();

            //重采样第二组数据
            for (int i = start; i <= end; i++)
            {
                // Despite the names, line1X and line1Y both take this x, line2Y takes line1's y
                // and line2X the interpolated line2 y; they are recombined into (x, y) pairs
                // below.
                float index = line1[i * 2];
                line1X.Add(index);
                line1Y.Add(index);
                line2Y.Add(line1[i * 2 + 1]);
                //插值计算
                int pos = 0;
                for (; pos < line2Length; pos++)
                {
                    // pos is the first line2 point at or beyond this x.
                    if (line2[pos * 2] >= index)
                    {
                        break;
                    }
                }
                if (pos > 0)
                {
                    // Linear interpolation between line2 points pos - 1 and pos. Example: (10, 11)
                    // and (20, 19) give k 0.8 and b 3, so x 15 maps to 15.
                    float k = (line2[pos * 2 + 1] - line2[(pos - 1) * 2 + 1]) / (line2[pos * 2] - line2[(pos - 1) * 2]);
                    float b = line2[pos * 2 + 1] - k * line2[pos * 2];
                    float value = k * index + b;
                    line2X.Add(value);
                }
                else
                {
                    // An x at or before line2's first point takes that point's y unchanged.
                    line2X.Add(line2[pos * 2 + 1]);
                }
            }

            // Reversing the x list and the line2 list makes outline2 descend again when line1
            // rose; otherwise outline1 is the one reversed back to descending.
            if (line1IsUp)
            {
                line1X.Reverse();
                line2X.Reverse();
            }
            else
            {
                line1Y.Reverse();
                line2Y.Reverse();
            }

            List<float> newline1 = new List<float>();
            List<float> newline2 = new List<float>();
            for (int i = 0; i < line1Y.Count; i++)
            {
                newline1.Add(line1Y[i]);
                newline1.Add(line2Y[i]);
            }

            outline1 = newline1.ToArray();

            for (int i = 0; i < line1X.Count; i++)
            {
                newline2.Add(line1X[i]);
                newline2.Add(line2X[i]);
            }

            outline2 = newline2.ToArray();
        }

        /// <summary>
        /// 计算回滞
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static float[] ComputeHysteresis(float[] line1, float[] line2)
        {
            float maxError = 0;
            float minError = 0;
            float error = 0;
            float total = 0;//For Average
            if (line1.Length != line2.Length)
            {
                return new float[] { maxError, minError, error };
            }
            int n = line1.Length / 2;
            if (n < 2)
            {
                return new float[] { maxError, minError, error };
            }
            // Direction comes from line1's first and last x. In both branches line1 pair j is
            // matched with line2 pair n - 1 - j; only the loop order differs.
            bool start2end = true;
            if (line1[line1.Length - 2] < line1[0])
            {
                start2end = false;
            }
            for (int i = 0; i < n; i++)
            {
                float currHyst;
                if (start2end)
                {
                    // (n - i) * 2 - 1 is the y of line2 pair n - 1 - i. Example: line1 [0, 1, 10,
                    // 9] and line2 [10, 11, 0, 3] give 3 - 1 = 2 at x 0 and 11 - 9 = 2 at x 10, so
                    // {2, 2, 2}.
                    currHyst = line2[(n - i) * 2 - 1] - line1[i * 2 + 1];
                }
                else
                {
                    currHyst = line2[i * 2 + 1] - line1[(n - i) * 2 - 1];
                }
                // The difference is signed, so min can be negative where line2 lies below line1;
                // the first pair seeds max, min and the sum.
                if (i == 0)
                {
                    maxError = currHyst;
                    minError = currHyst;
                    total = currHyst;
                }
                else
                {
                    if (maxError < currHyst)
                    {
                        maxError = currHyst;
                    }
                    if (minError > currHyst)
                    {
                        minError = currHyst;
                    }
                    total += currHyst;
                }
            }
            error = total / n;
            return new float[] { maxError, minError, error };
        }

        /// <summary>
        /// 扩充版本ComputeHysteresis
        /// 支持过滤掉某段数据
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <param name="start">过滤起始点(为0则全部计算)</param>
        /// <param name="end">过滤终结点(为0则全部计算)</param>
        /// <returns></returns>
        public static float[] ComputeHysteresisEx(float[] line1, float[] line2, float start, float end)
        {
            float maxError = 0;
            float minError = 0;
            float error = 0;


            // Equal start and end, including both 0, delegate to ComputeHysteresis over every
            // pair.
            if (start == end)
            {
                float[] hyst = ComputeHysteresis(line1, line2);
                return new float[] { hyst[0], hyst[1], hyst[2] };
            }

            // Only line1's length is checked here; line2 may have any length.
            if (line1.Length / 2 < 2)
            {
                return new float[] { maxError, minError, error };
            }

            List<PointF> up = new List<PointF>();
            List<PointF> down = new List<PointF>();
            int a = line1.Length / 2;
            int b = line2.Length / 2;
            int i;
            for (i = 0; i < a; i++)
            {
                up.Add(new PointF(line1[i * 2], line1[i * 2 + 1]));
            }
            for (i = 0; i < b; i++)
            {
                // down takes line2's points in reverse order.
                int index = b - (i + 1);

                down.Add(new PointF(line2[index * 2 + 0], line2[index * 2 + 1]));
            }
            // Each line is fitted separately; the gap between the fits is then measured only at
            // start and at end, not at every point.
            LinearRegression lr1 = new LinearRegression(up, true);
            LinearRegression lr2 = new LinearRegression(down, true);
            double a1 = 0;
            double b1 = 0;
            double a2 = 0;
            double b2 = 0;
            lr1.GetSlopeAndIntercept(out a1, out b1);
            lr2.GetSlopeAndIntercept(out a2, out b2);

            double avg = -((b1 / a1 + b2 / a2) / 2);

            // ((100-b)/a+(100-b2)/a2)/2

            double avg2 = ((100 - b1) / a1 + (100 - b2) / a2) / 2;

            // Each fit is solved for where it reaches start, as (start - intercept) / slope; a
            // slope under SIG_PRESION in size uses SumY / SumX instead. Example: slopes 1 with
            // intercepts 0 and 2 at start 10 give 10 and 8, a gap of 2.
            double p = Math.Abs(a1) < SIG_PRESION ? lr1.SumY / lr1.SumX : (start - b1) / a1;
            double p2 = Math.Abs(a2) < SIG_PRESION ? lr2.SumY / lr2.SumX : (start - b2) / a2;

            double v1 = Math.Abs(p - p2);

            p2 = Math.Abs(a2) < SIG_PRESION ? lr2.SumY / lr2.SumX : (end - b2) / a2;
            p = Math.Abs(a1) < SIG_PRESION ? lr1.SumY / lr1.SumX : (end - b1) / a1;

            // avg2 now holds the gap at end; max, min and average are taken over just these two
            // gaps.
            avg2 = Math.Abs(p - p2);

            maxError = (float)Math.Max(v1, avg2);
            minError = (float)Math.Min(v1, avg2);
            error = ((float)(v1 + avg2)) / 2;
            return new float[] { maxError, minError, error };
        }

        /// <summary>
        /// 计算线性度
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static float[] ComputeLinearity(float[] line1, float[] line2)
        {
            // 求出Close点的比例高的X轴起、终点
            float max = 0;
            float min = 0;
            float error = 0;
            // Returns zeros unless both lines have the same length and at least two pairs.
            if (line1.Length != line2.Length)
            {
                return new float[] { max, min, error };
            }
            int n = line1.Length / 2;
            if (n < 2)
            {
                return new float[] { max, min, error };
            }
            #region 假设第一组线是open,两组线都是同向.---20130103

            // When line1 falls, line2 is walked forward and line1 backward, so both still meet at
            // the same x, which is then line2's.
            bool isInSameDirection = true;//线性度拉直是否顺着上终点通信线段方向.
            List<PointF> close = new List<PointF>();
            float graphicHeight;
            // graphicHeight is line1's y change between its first and last points, taken along the
            // direction of x travel: last minus first on a rising line, first minus last on a
            // falling one. line2.Length equals line1.Length here, so that index is line1's last y.
            if (line1[line1.Length - 2] < line1[0])
            {
                isInSameDirection = false;
                graphicHeight = line1[1] - line1[line2.Length - 1];
            }
            else
            {
                graphicHeight = line1[line2.Length - 1] - line1[1];
            }

            #endregion
            PointF point = new PointF();
            // Builds the midline: each point's y averages a line1 y with the line2 y at the
            // mirrored pair, e.g. 40 and 42 give 41.
            for (int i = 0; i < line1.Length; i++)
            {
                if (i % 2 == 0)
                {
                    point = new PointF();
                    point.X = isInSameDirection ? line1[i] : line2[i];
                }
                else
                {
                    if (isInSameDirection)
                    {
                        // line2.Length - i, with i odd, is the y index of line2 pair n - 1 - k for
                        // line1 pair k.
                        point.Y = ((line2[line2.Length - i] + line1[i]) / 2);
                    }
                    else
                    {
                        point.Y = ((line2[i] + line1[line1.Length - i]) / 2);
                    }
                    close.Add(point);
                }
            }
            //重新计算两组数据中点的平均值用来计算线性
            LinearRegression lr = new LinearRegression(close, false);
            double a = 0;
            double b = 0;
            lr.GetSlopeAndIntercept(out a, out b);
            // One slot per pair. Slots stay 0 when graphicHeight is 0, so a flat line reports {0,
            // 0, 0}.
            double[] linearValue = new double[n];
            int linearIndex = 0;
            for (int i = 0; i < line1.Length; i++)
            {
                if (i % 2 != 0)
                {
                    float open;
                    float closey;
                    double linear;

                    if (isInSameDirection)
                    {
                        open = line1[i];
                        closey = line2[line1.Length - i];
                        linear = a * line1[i - 1] + b;
                    }
                    else
                    {
                        open = line1[line1.Length - i];
                        closey = line2[i];
                        linear = a * line2[i - 1] + b;
                    }
                    if (0 != graphicHeight)
                    {
                        // Deviation of the midpoint from the fitted line, as a percentage of
                        // graphicHeight. Example: midpoint 50.5, fit 50 and height 100 give 0.5.
                        linearValue[linearIndex] = (((open + closey) / 2 - linear) / graphicHeight) * 100;
                        linearIndex++;
                    }
                }
            }
            max = (float)linearValue[0];
            min = (float)linearValue[0];
            double totoal = (float)linearValue[0];
            error = 0f;
            for (int i = 1; i < linearValue.Length; i++)
            {
                if (max < linearValue[i])
                {
                    max = (float)linearValue[i];
                }
                if (min > linearValue[i])
                {
                    min = (float)linearValue[i];
                }
                totoal += linearValue[i];
            }
            // The average divides the sum by the pair count n.
            error = (float)(totoal / n);
            return new float[] { max, min, error };
        }

        /// <summary>
        /// 转换Ramp Test结果
        /// </summary>
        public static int PreComputeRampTest(float[] line1, float[] line2, out float[] outline1, out float[] outline2)
        {
            int length1 = line1.Length / 2;
            int length2 = line2.Length / 2;

            // The line with fewer pairs, or line2 on a tie, is passed as the open line, so
            // TransformRampTest's length guard never fails. Its outputs are routed back so that
            // outline1 always comes from line1, and the return value is always 0.
            if (length1 >= length2)
            {
                TransformRampTest(line2, line1, out outline2, out outline1);
            }
            else
            {
                TransformRampTest(line1, line2, out outline1, out outline2);
            }

            return 0;
        }

        /// <summary>
        /// 反转曲线
        /// </summary>
        /// <param name="line"></param>
        private static void ChangeLineDirection(float[] line)
        {
            // Reverses pair order in place. With an odd pair count the middle pair stays put; e.g.
            // 3 pairs swap only the first and last.
            int length = line.Length / 2;
            int num = length / 2;
            for (int i = 0; i < num; i++)
            {
                float a = line[i * 2 + 0];
                float b = line[i * 2 + 1];
                line[i * 2 + 0] = line[(length - i - 1) * 2 + 0];
                line[i * 2 + 1] = line[(length - i - 1) * 2 + 1];
                line[(length - i - 1) * 2 + 0] = a;
                line[(length - i - 1) * 2 + 1] = b;
            }
        }

        /// <summary>
        /// Transforms the ramp test component.
        /// </summary>
        /// <param name="openLine">The open line.</param>
        /// <param name="closeLine">The close line.</param>
        /// <param name="outopen">The resampled open line.</param>
        /// <param name="outclose">The resampled close line.</param>
        /// <returns>
        /// int
        /// </returns>
        private static int TransformRampTest(float[] openLine, float[] closeLine, out float[] outopen, out float[] outclose)
        {
            int j = 0;
            int lineA_length = openLine.Length / 2;
            int lineB_length = closeLine.Length / 2;

            // An open line with more pairs than the close line gives null outputs and return code
            // 1.
            if (lineA_length > lineB_length)
            {
                outclose = null;
                outopen = null;

                return 1;
            }
            // Reverses a copy, so the caller's array keeps its order.
            closeLine = (float[])closeLine.Clone();
            ChangeLineDirection(closeLine);

            // Each open point is matched to the nearest close point at or after j. j only moves
            // forward, so every close point is used at most once and matches keep their order.
            List<float> newLinesOpen = new List<float>();
            List<float> newLinesClose = new List<float>();
            for (int i = 0; i < lineA_length; i++)
            {
                float openx = openLine[i * 2 + 0];
                float openy = openLine[i * 2 + 1];
                for (; j < lineB_length; j++)
                {
                    float closex = closeLine[j * 2 + 0];
                    float closey = closeLine[j * 2 + 1];

                    //计算距离,找最短的距离
                    float dis = Math.Abs(openx - closex);
                    if (j + 1 < lineB_length)
                    {
                        float next = Math.Abs(openx - closeLine[(j + 1) * 2 + 0]);
                        // The scan stops at the first close point strictly nearer than its
                        // successor and moves on when they tie. Example: open x 10 against close x
                        // 9, 11, 20 skips 9, since distances 1 and 1 tie, and matches 11.
                        if (dis < next)
                        {
                            newLinesOpen.Add(openx);
                            newLinesOpen.Add(openy);
                            newLinesClose.Add(closex);
                            newLinesClose.Add(closey);
                            j++;
                            break;
                        }
                    }
                    else
                    {
                        // The last close point always matches. j then runs past the end, so any
                        // later open points get no partner and are dropped, leaving outputs
                        // shorter than openLine.
                        newLinesOpen.Add(openx);
                        newLinesOpen.Add(openy);
                        newLinesClose.Add(closex);
                        newLinesClose.Add(closey);
                    }
                }
            }
            outopen = newLinesOpen.ToArray();
            outclose = newLinesClose.ToArray();

            // outclose is reversed back so it runs in closeLine's original direction.
            ChangeLineDirection(outclose);

            return 0;
        }
    }
}
