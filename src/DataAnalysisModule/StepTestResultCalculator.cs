using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// Step response results of each step of a step test: start and end set point, overshoot,
    /// average error after settling, T63, T86 and dead time Td, written as attributes of the step's
    /// trend data set. A timing the response never reaches is written empty.
    /// </summary>
    public class StepTestResultCalculator
    {
        /// <summary>Fractions of the step size that define Td, T63 and T86.</summary>
        private const float DeadTimeFraction = 0.05f;
        private const float T63Fraction = 0.63f;
        private const float T86Fraction = 0.86f;

        /// <summary>
        /// The point layout follows the source, as SignatureLineExtractUtil draws it: AP and SVI3
        /// hold (time, position) points with a (time, set point) series; SVI1K holds positions
        /// sampled every interval, with the set point changing from StartSignal to EndSignal
        /// nine intervals in; other sources hold (set point, position) pairs sampled every
        /// interval.
        /// </summary>
        public static void CalculateTestResult(List<XmlElement> stepNodes, SignatureSource source)
        {
            foreach (XmlElement stepNode in stepNodes)
            {
                List<PointF> response = new List<PointF>();
                float start, end, stepTime;
                float interval = SignatureInformationExtractUtil.ExtractInterval(stepNode);
                float[] values = ReadValues(stepNode.SelectSingleNode(AppConst.APSignatureNodePointsNodeName));
                if (source == SignatureSource.AP || source == SignatureSource.SVI3)
                {
                    float[] setPoints = ReadValues(stepNode.SelectSingleNode(DictionaryTag.SET_POINTS_ELEMENT));
                    if (values.Length < 2 || setPoints.Length < 2)
                    {
                        continue;
                    }
                    for (int i = 0; i + 1 < values.Length; i += 2)
                    {
                        response.Add(new PointF(values[i], values[i + 1]));
                    }
                    start = setPoints[1];
                    end = setPoints[setPoints.Length - 1];
                    int changed = 0;
                    while (changed + 1 < setPoints.Length && setPoints[changed + 1] == start)
                    {
                        changed += 2;
                    }
                    stepTime = setPoints[Math.Min(changed, setPoints.Length - 2)];
                }
                else if (source == SignatureSource.SVI1K)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        response.Add(new PointF(i * interval, values[i]));
                    }
                    start = XMLExtractUtil.ExtractFloatValue(stepNode, DictionaryTag.START_SIGNAL_ATTRIBUTE);
                    end = XMLExtractUtil.ExtractFloatValue(stepNode, DictionaryTag.END_SIGNAL_ATTRIBUTE);
                    stepTime = 9 * interval;
                }
                else
                {
                    if (values.Length < 2)
                    {
                        continue;
                    }
                    start = values[0];
                    end = values[values.Length - 2];
                    stepTime = -1;
                    for (int i = 0; i + 1 < values.Length; i += 2)
                    {
                        response.Add(new PointF(i / 2 * interval, values[i + 1]));
                        if (stepTime < 0 && values[i] != start)
                        {
                            stepTime = i / 2 * interval;
                        }
                    }
                    stepTime = Math.Max(stepTime, 0);
                }
                WriteResults(stepNode, response, start, end, stepTime);
            }
        }

        private static float[] ReadValues(XmlNode pointsNode)
        {
            if (pointsNode == null)
            {
                return new float[0];
            }
            return ToolUtility.ConvertCulturefloatArray(pointsNode.InnerText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        private static void WriteResults(XmlElement stepNode, List<PointF> response, float start, float end, float stepTime)
        {
            List<PointF> after = response.FindAll(p => p.X >= stepTime);
            float size = Math.Abs(end - start);
            if (after.Count == 0 || size == 0)
            {
                return;
            }
            float direction = Math.Sign(end - start);

            // Overshoot: the furthest the position goes past the end set point, in % of the step.
            float overshoot = 0;
            foreach (PointF p in after)
            {
                overshoot = Math.Max(overshoot, direction * (p.Y - end));
            }

            float? td = CrossingTime(after, start, direction, DeadTimeFraction * size, stepTime);
            float? t63 = CrossingTime(after, start, direction, T63Fraction * size, stepTime);
            float? t86 = CrossingTime(after, start, direction, T86Fraction * size, stepTime);

            // Average error once the response has reached 86 % (all points after the step if never).
            float settled = stepTime + t86.GetValueOrDefault();
            double total = 0;
            int count = 0;
            foreach (PointF p in after)
            {
                if (p.X >= settled)
                {
                    total += Math.Abs(p.Y - end);
                    count++;
                }
            }

            stepNode.SetAttribute(TagValue.STEP_START, Format(start));
            stepNode.SetAttribute(TagValue.STEP_END, Format(end));
            stepNode.SetAttribute(TagValue.STEP_MAX_OVERSHOOT, Format(overshoot / size * 100));
            stepNode.SetAttribute(TagValue.STEP_AVERAGE_ERROR, Format((float)(total / count)));
            stepNode.SetAttribute(TagValue.STEP_T86, Format(t86));
            stepNode.SetAttribute(TagValue.STEP_T63, Format(t63));
            stepNode.SetAttribute(TagValue.STEP_TD, Format(td));
        }

        /// <summary>
        /// Seconds from the step until the position has moved <paramref name="distance"/> from the
        /// start toward the end, interpolated between samples; null if it never does.
        /// </summary>
        private static float? CrossingTime(List<PointF> after, float start, float direction, float distance, float stepTime)
        {
            for (int i = 0; i < after.Count; i++)
            {
                float moved = direction * (after[i].Y - start);
                if (moved >= distance)
                {
                    if (i == 0)
                    {
                        return after[0].X - stepTime;
                    }
                    float before = direction * (after[i - 1].Y - start);
                    float ratio = (distance - before) / (moved - before);
                    return after[i - 1].X + ratio * (after[i].X - after[i - 1].X) - stepTime;
                }
            }
            return null;
        }

        private static string Format(float? value)
        {
            return value.HasValue ? string.Format(CultureInfo.InvariantCulture, SignatureStringUtil.TEST_RESULT_FORMAT, value.Value) : string.Empty;
        }
    }
}
