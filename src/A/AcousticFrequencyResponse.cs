/*
 * Reduces two space-separated channel readings to five summary figures describing the low and high
 * channel response. Calculate parses both strings into floats and pairs them index by index up to
 * the shorter length. Each value is scaled by 1/200, and only pairs where both raw values are
 * nonzero are kept, along with half their absolute difference. It then finds the extremes across
 * both channels and expresses the largest, smallest and mean difference as percentages of the
 * overall spread. Any exception inside, including a parse failure, yields null.
 */
#region 命名空间

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SytaNix;

#endregion

namespace A
{
    //使用代数平均法计算频率响应
    class AcousticFrequencyResponse
    {
        public static readonly float Threshold = 0.01f;

        /// <summary>
        /// 声学频响数据计算
        /// </summary>
        /// <param name="lowChannelData">低声道数据</param>
        /// <param name="highChannelData">高声道数据</param>
        /// <returns> nums /// [0]:最大值 /// [1]:最小值 /// [2]:差值 /// [3]:电平响应值（最大响应值）/// [4]:电平响应值（最小响应值）</returns>
        public static float[] Calculate(string lowChannelData, string highChannelData)
        {
            try
            {
                // Trailing spaces are trimmed and empty entries dropped, so repeated separators
                // don't produce empty tokens.
                string[] lowTokens = lowChannelData.TrimEnd(' ').Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string[] highTokens = highChannelData.TrimEnd(' ').Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                float[] lowValues = ToolUtility.ConvertCulturefloatArray(lowTokens);
                float[] highValues = ToolUtility.ConvertCulturefloatArray(highTokens);
                var lowPoints = new List<PointF>();
                var highPoints = new List<PointF>();
                var diffPoints = new List<PointF>();
                // Only indices present in both arrays are compared; extra trailing values in the
                // longer string are ignored.
                int count = lowValues.Length > highValues.Length ? highValues.Length : lowValues.Length;

                for (int i = 0; i < count; i++)
                {
                    // Each index steps by 3.125 starting at 1, so index 4 gives 13.5; this is
                    // stored as Y of every point, while X holds the level.
                    float frequency = 3.125f * i + 1;
                    // A zero in either channel drops that index from all three lists, so the lists
                    // stay the same length.
                    if (lowValues[i] != 0 && highValues[i] != 0)
                    {
                        float lowLevel = lowValues[i] / 200;
                        lowPoints.Add(new PointF(lowLevel, frequency));
                        float highLevel = highValues[i] / 200;
                        highPoints.Add(new PointF(highLevel, frequency));
                        // Example: raw 400 and 300 give levels 2 and 1.5, and a stored difference
                        // of 0.25.
                        diffPoints.Add(new PointF(Math.Abs(lowLevel - highLevel) / 2, frequency));
                    }
                }//for(int i = 0; i < count; i++)
                // If no index survived, Max throws here and the catch returns null, so the count
                // check below only separates out the single-point case, which returns five zeros.
                double lowMax = lowPoints.Select(g => g.X).Max();
                double lowMin = lowPoints.Select(g => g.X).Min();

                double highMax = highPoints.Select(g => g.X).Max();
                double highMin = highPoints.Select(g => g.X).Min();

                if (lowPoints.ToArray().Length <= 1 || highPoints.ToArray().Length <= 1)
                {
                    return new float[5];
                }
                else
                {
                    float overallMin = (float)new List<double>() { lowMax, lowMin, highMax, highMin }.Min();
                    float overallMax = (float)new List<double>() { lowMax, lowMin, highMax, highMin }.Max();
                    double diffMin = diffPoints.Select(g => g.X).Min();
                    double diffMax = diffPoints.Select(g => g.X).Max();
                    float diffSum = diffPoints.Select(g => g.X).Sum();
                    int diffCount = 1;
                    diffCount = diffPoints.ToArray().Length;

                    float diffAverage = (diffSum / diffCount);
                    float averagePercent = 0.0f;
                    double range = 0;
                    float maxPercent = 0.0f;
                    float minPercent = 0.0f;
                    // Example: overall extremes 2 and 0.5 give a range of 1.5, and a largest
                    // difference of 0.25 becomes about 16.67 percent.
                    if (Math.Abs(overallMax - overallMin) > 0.01)
                    {
                     range = Math.Abs(overallMax - overallMin);
                     maxPercent = (float)(diffMax / range * 100);
                     minPercent = (float)(diffMin / range * 100);
                     averagePercent = (float)(diffAverage / range * 100);
                     return new float[] { overallMax, overallMin, averagePercent, maxPercent, minPercent };
                    }
                    else
                    {
                     // When the spread is 0.01 or less, a fixed range of 15 replaces it to avoid
                     // dividing by a near-zero spread; the mean percent stays 0 in this branch.
                     range = 15;
                     maxPercent = (float)(diffMax / range * 100);
                     minPercent = (float)(diffMin / range * 100);

                     return new float[] { overallMax, overallMin, averagePercent, maxPercent, minPercent };

                    }

                }
            }
            catch (Exception)
            {
                return null;
            }

        }

    }//StudyAcousticFrequency.cs Code
}
