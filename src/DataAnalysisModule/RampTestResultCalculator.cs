/*
 * Computes step errors, hysteresis and linearity for test curves stored in XML and writes each
 * result back as a formatted attribute. CalculateTestResult is the entry point: it derives a
 * recompute flag from the settings element and, by SignatureSource, hands the step nodes to one of
 * three private routines. Each routine reads the comma-separated test data under TestDataXPath of
 * a step node as interleaved (setpoint, actual) pairs and writes direction and max/min/average
 * error onto that node. It then pairs the lines through RampTestResultCalculatorUtil to get
 * hysteresis, and for CalculateForStepTest also linearity, on the results element. The XML
 * elements are changed in place; nothing is returned.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// 结果计算器
    /// 1. Ramp Test/Step Test的最大、最小、平均错误率
    /// 2. Ramp Test的回滞、线性度
    /// </summary>
    public class RampTestResultCalculator
    {
        /// <summary>
        /// 根据曲线及范围，重新生成新的phase1和phase2的数据。
        /// </summary>
        /// <param name="phase"></param>
        /// <param name="startpos"></param>
        /// <param name="endpos"></param>
        /// <returns></returns>
        private static float[] TrimPhaseData(float[] phase, float startpos, float endpos)
        {
            var resultList = new List<float>();

            bool startTest = false;

            // Direction comes from the first and last x only; x sits at each even index and its
            // paired value at the next odd one.
            bool sigLineIsUp = RampTestResultCalculatorUtil.IsUp(phase);

            for (int i = 0; i < phase.Length; i += 2)
            {
                float pos = phase[i];

                // Once the start is reached the flag stays set; pairs before it are not added.
                if (!startTest)
                {
                    // On a rising line the copy starts at the first x at or above startpos and not
                    // below 0; on a falling line, at the first x at or below startpos and not
                    // above 100.
                    if ((sigLineIsUp ? (pos >= startpos && pos >= 0) : (pos <= startpos && pos <= 100)))
                    {
                        startTest = true;
                    }
                }
                // The stop test runs before the add, so the pair that passes endpos or leaves
                // 0..100 is dropped and ends the scan even if later pairs come back into range.
                // Example: rising x 0, 10, 20, 30 with startpos 10 and endpos 25 keeps the pairs
                // at 10 and 20.
                if (sigLineIsUp ? (pos > endpos || pos > 100) : (pos < endpos || pos < 0))
                {
                    break;
                }

                if (startTest)
                {
                    resultList.Add(phase[i]);
                    // Reads i + 1, so phase must hold whole pairs; with an odd length, reaching
                    // the last x throws.
                    resultList.Add(phase[i + 1]);
                }
            }

            return resultList.ToArray();
        }

        /// <summary>
        /// Handles the SVI1K source: per-step errors for the first two step nodes and hysteresis
        /// over both lines, with no position conversion and no linearity.
        /// </summary>
        private static void CalculateForSVI1K(XmlElement settingElement, XmlElement hysteresisElement, List<XmlElement> stepNodes)
        {
            // Only stepNodes[0] and stepNodes[1] are read. A list with fewer than two throws, and
            // a node with no test-data child makes SelectSingleNode return null, which throws at
            // InnerText.
            XmlElement stepNode = stepNodes[0];
            XmlNode xmlNode = stepNode.SelectSingleNode(SytaNix.HardCoding.TestDataXPath);
            XmlElement stepElement = stepNodes[1];
            XmlNode xmlNode2 = stepElement.SelectSingleNode(SytaNix.HardCoding.TestDataXPath);

            float num = XMLExtractUtil.ExtractFloatObjectValue(settingElement, SytaNix.HardCoding.UseTopAsZero).GetValueOrDefault();
            float? num2 = XMLExtractUtil.ExtractFloatObjectValue(settingElement, SytaNix.HardCoding.VStopEndPointHysteresisCal);
            if (!num2.HasValue)
            {
                num2 = XMLExtractUtil.ExtractFloatObjectValue(settingElement, SytaNix.HardCoding.VStopEndPointErrorsCal);
            }

            // The text is split on commas after trailing ones are trimmed, with empty entries
            // dropped, so "10,10.5,,20,19.8," yields four items, read as two pairs.
            string[] array = xmlNode.InnerText.TrimEnd(new char[]
			{
				',' 
			}).Split(new char[]
			{
				',' 
			}, StringSplitOptions.RemoveEmptyEntries);
            string[] array2 = xmlNode2.InnerText.TrimEnd(new char[]
			{
				',' 
			}).Split(new char[]
			{
				',' 
			}, StringSplitOptions.RemoveEmptyEntries);
            float[] array3 = SytaNix.ToolUtility.ConvertCulturefloatArray(array);
            // 上升
            float[] array4 = RampTestResultCalculatorUtil.CalError(array3);
            // Direction is decided by IsUp from the first and last x alone, so a line with equal
            // ends is recorded as DownPhase.
            stepNode.SetAttribute(SytaNix.HardCoding.StepPhaseDirection, RampTestResultCalculatorUtil.IsUp(array3) ? SytaNix.HardCoding.UpPhase : SytaNix.HardCoding.DownPhase);
            // array4 holds {max, min, average} of |actual - setpoint| from CalError; indexes 0, 1
            // and 2 go to the three attributes in that order.
            stepNode.SetAttribute(SytaNix.HardCoding.StepMaxError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[0]));
            stepNode.SetAttribute(SytaNix.HardCoding.StepMinError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[1]));
            stepNode.SetAttribute(SytaNix.HardCoding.StepAverageError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[2]));
            float[] array5 = SytaNix.ToolUtility.ConvertCulturefloatArray(array2);

            // array4 is reused for the second line; the first line's values were already written.
            array4 = RampTestResultCalculatorUtil.CalError(array5);
            stepElement.SetAttribute(SytaNix.HardCoding.StepPhaseDirection, RampTestResultCalculatorUtil.IsUp(array5) ? SytaNix.HardCoding.UpPhase : SytaNix.HardCoding.DownPhase);
            stepElement.SetAttribute(SytaNix.HardCoding.StepMaxError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[0]));
            stepElement.SetAttribute(SytaNix.HardCoding.StepMinError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[1]));
            stepElement.SetAttribute(SytaNix.HardCoding.StepAverageError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[2]));

            float[] src;
            float[] src2;

            //Calculate Hysteresis Values
            RampTestResultCalculatorUtil.PreComputeRampTestForSVI1K(array3, array5, out src, out src2);
            // The resampling keeps only the x range both lines share, so src and src2 have equal
            // length. With start and end both 0, ComputeHysteresisEx falls back to
            // ComputeHysteresis over every pair.
            float[] array6 = RampTestResultCalculatorUtil.ComputeHysteresisEx(src, src2, 0, 0);
            // Hysteresis goes on hysteresisElement, the results element passed in, not on the step
            // nodes.
            hysteresisElement.SetAttribute(SytaNix.HardCoding.RampHysteresisMax, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[0]));
            hysteresisElement.SetAttribute(SytaNix.HardCoding.RampHysteresisMin, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[1]));
            hysteresisElement.SetAttribute(SytaNix.HardCoding.RampHysteresisAverage, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[2]));
        }


        /// <summary>
        /// Writes per-step errors for the first two step nodes, and hysteresis plus linearity for
        /// the pair, onto rampElment. recompute asks for x values to be converted with
        /// GetConvertPositionForSignal; calculateLine asks for the two lines to be resampled into
        /// matching pairs first.
        /// </summary>
        private static void CalculateForStepTest(XmlElement rampElment, List<XmlElement> stepNodes, bool recompute, bool calculateLine)
        {
            XmlElement stepNode = stepNodes[0];
            XmlNode xmlNode = stepNode.SelectSingleNode(SytaNix.HardCoding.TestDataXPath);
            XmlElement stepElement = stepNodes[1];
            XmlNode xmlNode2 = stepElement.SelectSingleNode(SytaNix.HardCoding.TestDataXPath);

            //先转换程百分制数值
            string[] array = xmlNode.InnerText.TrimEnd(new char[]
			{
				',' 
			}).Split(new char[]
			{
				',' 
			}, StringSplitOptions.RemoveEmptyEntries);
            string[] array2 = xmlNode2.InnerText.TrimEnd(new char[]
			{
				',' 
			}).Split(new char[]
			{
				',' 
			}, StringSplitOptions.RemoveEmptyEntries);
            float[] array3 = SytaNix.ToolUtility.ConvertCulturefloatArray(array);

            #region 统一阀门定位器曲线空闭，空开
            // Air-to-open is judged only from the first line's first and last pairs; the second
            // line is converted with the same result, so both stay on one scale.
            bool airOpenValue = SignatureLineExtractUtil.IsAirToOpen(array3[0], array3[1], array3[array3.Length - 2], array3[array3.Length - 1]);
            // A line that is not air-to-open is converted whatever the caller passed, unless the
            // range check below turns conversion off again.
            if (!airOpenValue)
            {
                recompute = true;
            }
            // The converted first and last x become the hysteresis window passed to
            // ComputeHysteresisEx.
            float beginAterConvert = SignatureLineExtractUtil.GetConvertPositionForSignal(array3[0], airOpenValue);
            float endPosAterConvert = SignatureLineExtractUtil.GetConvertPositionForSignal(array3[array3.Length - 2], airOpenValue);
            // If either converted end would exceed 100, conversion is dropped for both lines and
            // the raw first and last x become the window instead.
            if (beginAterConvert > 100 || endPosAterConvert > 100)
            {
                recompute = false;
                beginAterConvert = array3[0];
                endPosAterConvert = array3[array3.Length - 2];
            }
            if (recompute)
            {
                // Only x values at even indexes are converted, in place; the measured values at
                // odd indexes stay as read.
                for (int i = 0; i < array3.Length; i += 2)
                {
                    array3[i] = SignatureLineExtractUtil.GetConvertPositionForSignal(array3[i], airOpenValue);
                }
            }
            //计算误差率
            #endregion

            // 上升
            float[] array4 = RampTestResultCalculatorUtil.CalError(array3);
            // Direction and the errors just computed reflect any conversion above, so they are on
            // the converted x scale.
            stepNode.SetAttribute(SytaNix.HardCoding.StepPhaseDirection, RampTestResultCalculatorUtil.IsUp(array3) ? SytaNix.HardCoding.UpPhase : SytaNix.HardCoding.DownPhase);
            stepNode.SetAttribute(SytaNix.HardCoding.StepMaxError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[0]));
            stepNode.SetAttribute(SytaNix.HardCoding.StepMinError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[1]));
            stepNode.SetAttribute(SytaNix.HardCoding.StepAverageError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[2]));
            float[] array5 = SytaNix.ToolUtility.ConvertCulturefloatArray(array2);
            // The second line follows the first line's recompute decision so the two stay
            // comparable.
            if (recompute)
            {
                for (int i = 0; i < array5.Length; i += 2)
                {
                    array5[i] = SignatureLineExtractUtil.GetConvertPositionForSignal(array5[i], airOpenValue);
                }
            }
            array4 = RampTestResultCalculatorUtil.CalError(array5);
            stepElement.SetAttribute(SytaNix.HardCoding.StepPhaseDirection, RampTestResultCalculatorUtil.IsUp(array5) ? SytaNix.HardCoding.UpPhase : SytaNix.HardCoding.DownPhase);
            stepElement.SetAttribute(SytaNix.HardCoding.StepMaxError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[0]));
            stepElement.SetAttribute(SytaNix.HardCoding.StepMinError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[1]));
            stepElement.SetAttribute(SytaNix.HardCoding.StepAverageError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[2]));

            float[] src;
            float[] src2;

            // When calculateLine is false, src and src2 are array3 and array5 themselves. The
            // rounding below then changes those arrays too, after the step errors were already
            // written.
            if (calculateLine)
            {
                RampTestResultCalculatorUtil.PreComputeRampTest(array3, array5, out src, out src2);
            }
            else
            {
                src = array3;
                src2 = array5;
            }
            // Rounds every element to four decimals, e.g. 12.345678 to about 12.3457, before
            // hysteresis and linearity.
            for (int i = 0; i < src.Length; i++)
            {
                src[i] = (float)Math.Round(src[i], 4);
            }
            for (int i = 0; i < src2.Length; i++)
            {
                src2[i] = (float)Math.Round(src2[i], 4);
            }

            // When beginAterConvert equals endPosAterConvert, the window is ignored and
            // ComputeHysteresis covers every pair. Otherwise the gap between two regression lines
            // is read only at those two positions.
            float[] array6 = RampTestResultCalculatorUtil.ComputeHysteresisEx(src, src2, beginAterConvert, endPosAterConvert);
            rampElment.SetAttribute(SytaNix.HardCoding.RampHysteresisMax, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[0]));
            rampElment.SetAttribute(SytaNix.HardCoding.RampHysteresisMin, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[1]));
            rampElment.SetAttribute(SytaNix.HardCoding.RampHysteresisAverage, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[2]));
            // ComputeLinearity returns zeros when src and src2 differ in length, which can happen
            // when calculateLine is false and the raw lines have different point counts.
            float[] ccc = RampTestResultCalculatorUtil.ComputeLinearity(src, src2);
            rampElment.SetAttribute(SytaNix.HardCoding.RampLinearityMax, string.Format(SytaNix.HardCoding.StepErrorValuePattern, ccc[0]));
            rampElment.SetAttribute(SytaNix.HardCoding.RampLinearityMin, string.Format(SytaNix.HardCoding.StepErrorValuePattern, ccc[1]));
            rampElment.SetAttribute(SytaNix.HardCoding.RampLinearityAverage, string.Format(SytaNix.HardCoding.StepErrorValuePattern, ccc[2]));
        }

        /// <summary>
        /// 计算单个StepTest，配合StepTest2.0
        /// </summary>
        /// <param name="rampElment"></param>
        /// <param name="steps"></param>
        private static void CalculateForStepTestUnion(XmlElement rampElment, List<XmlElement> steps)
        {
            // Exactly two steps go through CalculateForStepTest with resampling on; conversion can
            // still switch on there when the first line is not air-to-open.
            if (steps.Count == 2)
            {
                CalculateForStepTest(rampElment, steps, false, true);
                return;
            }

            float rampHystMax = 0f;
            float rampHystMin = 0f;
            float rampHystAvrg = 0f;
            // count starts at 1 for the first pair and grows by one for each later pair, so the
            // final division is by the number of complete pairs.
            int count = 1;
            // Here recompute only marks the first pair, whose hysteresis seeds max, min and the
            // running sum.
            bool recompute = true;

            // Steps are taken in pairs: i is advanced again inside the body, so each iteration
            // covers steps i and i + 1.
            for (int i = 0; i < steps.Count; i++)
            {
                XmlNode stepNode = steps[i];
                XmlNode xmlNode = stepNode.SelectSingleNode(SytaNix.HardCoding.TestDataXPath);

                //先转换程百分制数值
                string[] array = xmlNode.InnerText.TrimEnd(new char[]
			{
				',' 
			}).Split(new char[]
			{
				',' 
			}, StringSplitOptions.RemoveEmptyEntries);
                float[] array3 = SytaNix.ToolUtility.ConvertCulturefloatArray(array);

                //计算误差率
                float[] array4 = RampTestResultCalculatorUtil.CalError(array3);
                (stepNode as XmlElement).SetAttribute(SytaNix.HardCoding.StepPhaseDirection, RampTestResultCalculatorUtil.IsUp(array3) ? SytaNix.HardCoding.UpPhase : SytaNix.HardCoding.DownPhase);
                (stepNode as XmlElement).SetAttribute(SytaNix.HardCoding.StepMaxError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[0]));
                (stepNode as XmlElement).SetAttribute(SytaNix.HardCoding.StepMinError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[1]));
                (stepNode as XmlElement).SetAttribute(SytaNix.HardCoding.StepAverageError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array4[2]));

                i++;
                // With an odd count the last step gets its error attributes but has no partner, so
                // it adds no hysteresis.
                if (i >= steps.Count)
                {
                    break;
                }
                XmlNode stepNode2 = steps[i];
                XmlNode xmlNode2 = stepNode2.SelectSingleNode(SytaNix.HardCoding.TestDataXPath);

                string[] array2 = xmlNode2.InnerText.TrimEnd(new char[]
			{
				',' 
			}).Split(new char[]
			{
				',' 
			}, StringSplitOptions.RemoveEmptyEntries);
                float[] array5 = SytaNix.ToolUtility.ConvertCulturefloatArray(array2);
                float[] array6 = RampTestResultCalculatorUtil.CalError(array5);
                (stepNode2 as XmlElement).SetAttribute(SytaNix.HardCoding.StepPhaseDirection, RampTestResultCalculatorUtil.IsUp(array5) ? SytaNix.HardCoding.UpPhase : SytaNix.HardCoding.DownPhase);
                (stepNode2 as XmlElement).SetAttribute(SytaNix.HardCoding.StepMaxError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[0]));
                (stepNode2 as XmlElement).SetAttribute(SytaNix.HardCoding.StepMinError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[1]));
                (stepNode2 as XmlElement).SetAttribute(SytaNix.HardCoding.StepAverageError, string.Format(SytaNix.HardCoding.StepErrorValuePattern, array6[2]));

                float[] src;
                float[] src2;

                //Calculate Hysteresis Values
                RampTestResultCalculatorUtil.PreComputeRampTest(array3, array5, out src, out src2);
                // Start and end of 0 make ComputeHysteresisEx use ComputeHysteresis on the
                // resampled pair.
                float[] array7 = RampTestResultCalculatorUtil.ComputeHysteresisEx(src, src2, 0, 0);
                if (recompute)
                {
                    rampHystMax = array7[0];
                    rampHystMin = array7[1];
                    rampHystAvrg = array7[2];
                    recompute = false;
                }
                else
                {
                    // Example: pair results {0.8, 0.1, 0.4} then {0.6, -0.2, 0.6} give max 0.8,
                    // min -0.2 and, after dividing by count 2, average 0.5.
                    if (rampHystMax < array7[0])
                    {
                        rampHystMax = array7[0];
                    }
                    if (rampHystMin > array7[1])
                    {
                        rampHystMin = array7[1];
                    }
                    rampHystAvrg += array7[2];
                    count++;
                }
            }
            rampHystAvrg = rampHystAvrg / count;
            // For more than two steps only hysteresis is written, never linearity. With one step
            // no pair exists and nothing is written to rampElment, though the division above still
            // runs with count 1.
            if (steps.Count > 1)
            {
                rampElment.SetAttribute(SytaNix.HardCoding.RampHysteresisMax, string.Format(SytaNix.HardCoding.StepErrorValuePattern, rampHystMax));
                rampElment.SetAttribute(SytaNix.HardCoding.RampHysteresisMin, string.Format(SytaNix.HardCoding.StepErrorValuePattern, rampHystMin));
                rampElment.SetAttribute(SytaNix.HardCoding.RampHysteresisAverage, string.Format(SytaNix.HardCoding.StepErrorValuePattern, rampHystAvrg));
            }
        }

        /// <summary>
        /// Entry point that picks the routine for the signature source; sources not listed leave
        /// every element unchanged.
        /// </summary>
        public static void CalculateTestResult(XmlElement settingElement, XmlElement generalResultsElement, List<XmlElement> stepNodes, SignatureSource source, string progId)
        {
            bool recompute = true;
            // Only the presence of these attributes matters, not their values. UseRadicalCal is
            // checked second, so it wins when both exist.
            if (settingElement.Attributes[SytaNix.HardCoding.UseTopAsZero] != null)
            {
                recompute = false;
            }
            if (settingElement.Attributes[SytaNix.HardCoding.UseRadicalCal] != null)
            {
                recompute = true;
            }
            if (source == SignatureSource.AP)
            {
                // DVC5000Id under the AP source turns conversion off regardless of the settings.
                if (progId == HardCoding.DVC5000Id)
                {
                    recompute = false;
                }
                // The last argument false means the lines are not resampled before hysteresis and
                // linearity.
                CalculateForStepTest(generalResultsElement, stepNodes, recompute, false);
            }
            else if (source == SignatureSource.SVI3)
            {
                CalculateForStepTest(generalResultsElement, stepNodes, recompute, false);
            }
            else if (source == SignatureSource.SIG)
            {
                // The SIG source ignores the recompute flag computed above.
                CalculateForStepTestUnion(generalResultsElement, stepNodes);
            }
            else if (source == SignatureSource.FVP)
            {
                // FVP always passes false for both recompute and resampling.
                CalculateForStepTest(generalResultsElement, stepNodes, false, false);
            }
            else if (source == SignatureSource.SVI1K)
            {
                // Only the SVI1K path receives settingElement.
                CalculateForSVI1K(settingElement, generalResultsElement, stepNodes);
            }
        }
    }
}
