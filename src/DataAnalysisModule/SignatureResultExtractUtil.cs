/*
 * Turns the result attributes that the calculators wrote into a signature document back into
 * result objects. ExtractSignatureTestResults reads the general results element and every trend
 * data set, then picks a builder by signature type. Step tests are summarised from per-step
 * attributes. Ramp tests combine the general results with per-step errors. Every other type reads
 * the general results by name and converts the pressures. Values reach the objects through
 * SetProperty by reflection, so the property names in ReportConstants must match the result
 * classes exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// Builds the result objects from the attributes the calculators wrote into a signature
    /// document.
    /// </summary>
    public static class SignatureResultExtractUtil
    {
        /// <summary>
        /// Pressure unit of the signature being calculated; set from its settings before a
        /// calculation and read by the calculation.
        /// </summary>
        public static EPressureUnitType XmlStoredPressureUnitType { get; set; }

        /// <summary>
        /// A StepTestResult, RampTestResult, or ExtSigTestResult (standard and extended
        /// signatures). Signature pressures are converted from <paramref name="pressureUnitType"/>
        /// to the display unit (ViewDiagResult.DTMSettingPressureUnitType); a value that was not
        /// computed stays null.
        /// </summary>
        public static TestResult ExtractSignatureTestResults(XmlDocument xmlDoc, SignatureType signatureType, EPressureUnitType pressureUnitType)
        {
            XmlNode resultsNode = xmlDoc.SelectSingleNode(TagValue.GENERAL_RESULTS_ELEMENT);
            // Trend data sets come back in document order, so the step lists of both step and ramp
            // results keep that order.
            List<XmlNode> stepNodes = xmlDoc.SelectNodes(TagValue.TREND_DATA_SET_ELEMENT).Cast<XmlNode>().ToList();
            switch (signatureType)
            {
                case SignatureType.StepTest:
                    return ExtractStepTestResult(stepNodes);
                case SignatureType.RampTest:
                    return ExtractRampTestResult(resultsNode, stepNodes);
                default:
                    // Only this branch converts units; step and ramp values are returned as
                    // stored. The factor is PsiPerUnit(from) / PsiPerUnit(to). For example, stored
                    // bar shown in kPa gives 14.503774 / 0.14503774 = 100, so 2.5 bar reads as
                    // 250.
                    return ExtractSigTestResult(resultsNode, PressureSwitch.GetFactor(pressureUnitType, ViewDiagResult.DTMSettingPressureUnitType));
            }
        }

        private static ExtSigTestResult ExtractSigTestResult(XmlNode resultsNode, float factor)
        {
            ExtSigTestResult result = new ExtSigTestResult();
            string[] names = ReportConstants.SigTest_ResultProperties;
            for (int i = 0; i < names.Length; i++)
            {
                // A name with no attribute gives null, which skips the scaling below and leaves
                // that property null.
                float? value = XMLExtractUtil.ExtractFloatObjectValue(resultsNode, names[i]);
                // Entries 3, 5 and 7 are percentages; the others are pressures.
                if (value.HasValue && i != 3 && i != 5 && i != 7)
                {
                    value = value.Value * factor;
                }
                SetProperty(result, names[i], value);
            }
            return result;
        }

        private static RampTestResult ExtractRampTestResult(XmlNode resultsNode, List<XmlNode> stepNodes)
        {
            RampTestResult result = new RampTestResult();
            // All nine names are read here, including the three step-error values. Those three are
            // replaced below when at least one step carries a direction.
            foreach (string name in ReportConstants.RampTest_ResultProperties)
            {
                SetProperty(result, name, XMLExtractUtil.ExtractFloatObjectValue(resultsNode, name));
            }
            foreach (XmlNode stepNode in stepNodes)
            {
                XmlAttribute direction = stepNode.Attributes[HardCoding.StepPhaseDirection];
                // A trend data set without a direction attribute is left out of both the step list
                // and the step-error statistics.
                if (direction == null)
                {
                    continue;
                }
                RampTestStepResult step = new RampTestStepResult();
                // Any direction text other than the up phase value counts as a down step.
                step.IsUp = direction.Value == HardCoding.UpPhase;
                step.MaxError = XMLExtractUtil.ExtractFloatValue(stepNode, HardCoding.StepMaxError);
                step.MinError = XMLExtractUtil.ExtractFloatValue(stepNode, HardCoding.StepMinError);
                step.AverageError = XMLExtractUtil.ExtractFloatValue(stepNode, HardCoding.StepAverageError);
                result.StepResults.Add(step);
            }
            // Non-nullable Max, Min and Average throw on an empty sequence. With no directed
            // steps, the three step errors keep the values read from the general results.
            if (result.StepResults.Count > 0)
            {
                result.StepMaxError = result.StepResults.Max(s => s.MaxError);
                result.StepMinError = result.StepResults.Min(s => s.MinError);
                result.StepAverageError = result.StepResults.Average(s => s.AverageError);
            }
            return result;
        }

        private static StepTestResult ExtractStepTestResult(List<XmlNode> stepNodes)
        {
            StepTestResult result = new StepTestResult();
            foreach (XmlNode stepNode in stepNodes)
            {
                // The step calculator returns before writing any attribute when no sample follows
                // the step or the start equals the end. Such a step has no STEP_END attribute and
                // is skipped here.
                if (stepNode.Attributes[TagValue.STEP_END] == null)
                {
                    continue;
                }
                StepTestStepResult step = new StepTestStepResult();
                step.Start = XMLExtractUtil.ExtractFloatValue(stepNode, TagValue.STEP_START);
                step.End = XMLExtractUtil.ExtractFloatValue(stepNode, TagValue.STEP_END);
                step.MaxOvershoot = XMLExtractUtil.ExtractFloatValue(stepNode, TagValue.STEP_MAX_OVERSHOOT);
                step.AverageError = XMLExtractUtil.ExtractFloatValue(stepNode, TagValue.STEP_AVERAGE_ERROR);
                step.T86 = XMLExtractUtil.ExtractFloatObjectValue(stepNode, TagValue.STEP_T86);
                step.T63 = XMLExtractUtil.ExtractFloatObjectValue(stepNode, TagValue.STEP_T63);
                step.Td = XMLExtractUtil.ExtractFloatObjectValue(stepNode, TagValue.STEP_TD);
                result.StepResults.Add(step);
            }
            List<StepTestStepResult> steps = result.StepResults;
            // This guard is needed because non-nullable aggregates throw on an empty list; with no
            // steps these six stay 0. MinOvershoot is the smallest of the per-step maxima, e.g.
            // overshoots of 2, 5 and 3 give a maximum of 5, a minimum of 2 and an average of 3.33.
            if (steps.Count > 0)
            {
                result.MaxOvershoot = steps.Max(s => s.MaxOvershoot);
                result.MinOvershoot = steps.Min(s => s.MaxOvershoot);
                result.AverageOvershoot = steps.Average(s => s.MaxOvershoot);
                result.MaxError = steps.Max(s => s.AverageError);
                result.MinError = steps.Min(s => s.AverageError);
                result.AverageError = steps.Average(s => s.AverageError);
            }
            // Max, Min and Average of nullable values skip nulls and give null when all are null.
            result.MaxT86 = steps.Max(s => s.T86);
            result.MinT86 = steps.Min(s => s.T86);
            result.AverageT86 = steps.Average(s => s.T86);
            result.MaxT63 = steps.Max(s => s.T63);
            result.MinT63 = steps.Min(s => s.T63);
            result.AverageT63 = steps.Average(s => s.T63);
            result.MaxTd = steps.Max(s => s.Td);
            result.MinTd = steps.Min(s => s.Td);
            result.AverageTd = steps.Average(s => s.Td);
            return result;
        }

        private static void SetProperty(object result, string name, float? value)
        {
            // Looks up a public instance property by its exact name. When none matches, the value
            // is dropped without an error.
            PropertyInfo property = result.GetType().GetProperty(name);
            if (property != null)
            {
                property.SetValue(result, value, null);
            }
        }
    }
}
