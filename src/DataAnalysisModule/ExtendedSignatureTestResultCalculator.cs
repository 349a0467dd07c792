/*
 * Turns the two point lines of an extended signature test, read from XML step elements, into
 * friction and static-friction values written as attributes on a results element.
 * CalculateTestResult picks a path by SignatureSource: AP and SVI3 go through a configurable
 * smoothing pipeline and ComputeExtSig, and FVP goes through Compute. SVI2 also uses Compute, but
 * first splits its single point list into two lines at the pressure peak or trough.
 * CalculateTestResultWithFirmwareVersion runs the AP pipeline with start and end pressures
 * supplied by the caller, and records the filtered point counts in static properties. Shared
 * static state is THRESHOLDPERCENTAGE, the two point counts, and the pressure unit that
 * setCurrentCalPressUnit stores in SignatureResultExtractUtil just before each ComputeExtSig call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// All members are static, so the threshold override, the point counts and the stored pressure
    /// unit are shared by every caller in the process.
    /// </summary>
    public class ExtendedSignatureTestResultCalculator
    {
        /// <summary>Threshold the host set through SetThresholdForExtSig; while null the settings file's threshold applies.</summary>
        public static int? THRESHOLDPERCENTAGE;

        public static int GetLine1PointCount { get; set; }
        public static int GetLine2PointCount { get; set; }
                

        #region Private methods
        /// <summary>
        /// Returns the attribute's text, or an empty string when the element has no such attribute.
        /// Callers pass the result to FloatCultureParse and fall back to another source when that
        /// parse reports failure.
        /// </summary>
        private static string getAttributeValue(XmlNode node, string attributeName)
        {
            string s = string.Empty;
            if (node.Attributes[attributeName] == null)
            {
                return s;
            }

            return node.Attributes[attributeName].Value;
        }
        #endregion // Private methods

        /// <summary>
        /// Selects the pressure unit for later calculations by storing it in the static
        /// SignatureResultExtractUtil.XmlStoredPressureUnitType. The lower-cased attribute text is
        /// compared with the kPa and Bar names; any other text, or no attribute under either name,
        /// gives psi.
        /// </summary>
        public static void setCurrentCalPressUnit( XmlNode settingNode)
        {
            XmlAttribute att = settingNode.Attributes[AppConst.UnitAttrInSettingNode3];
            String value = PressureUnitName.psi;
            if (att == null)
            {
                //If null try to get from APSetting node name AP_PRESSURE 
                att = settingNode.Attributes[AppConst.UnitAttrInSettingNode3Cap];
            }

            if (att != null)
            {
                value = att.Value;
                //attribute name will be unit
                if (PressureUnitName.kPa == value.ToLower())
                {
                    SignatureResultExtractUtil.XmlStoredPressureUnitType = EPressureUnitType.kPa;
                }
                else if (PressureUnitName.Bar == value.ToLower())
                {
                    SignatureResultExtractUtil.XmlStoredPressureUnitType = EPressureUnitType.bar;
                }
                else
                {
                    SignatureResultExtractUtil.XmlStoredPressureUnitType = EPressureUnitType.psi;
                }

            }
            else
            {
                SignatureResultExtractUtil.XmlStoredPressureUnitType = EPressureUnitType.psi;
            }
        }
        #region Static methods
        /// <summary>
        /// FVP path. It needs exactly two step elements, one per line of points, and otherwise
        /// returns without touching the results element. Start and end pressures come from the
        /// first step, then from the legacy setting attributes, then from the data itself, and
        /// Compute produces the values written as attributes.
        /// </summary>
        private static void CalculateTestResultForFVP(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            if (stepNodes.Count != 2) { return; }
            XmlElement stepNode1 = stepNodes[0];
            // Each step needs a points child; without one SelectSingleNode yields null and the
            // InnerText read below throws.
            XmlNode pointsNode1 = stepNode1.SelectSingleNode(AppConst.APSignatureNodePointsNodeName);
            XmlNode pointsNode2 = stepNodes[1].SelectSingleNode(AppConst.APSignatureNodePointsNodeName);

            // Trailing commas are trimmed and empty entries dropped, so text such as 1.5,2,,3,
            // yields the three values 1.5, 2 and 3.
            string[] line1Points = pointsNode1.InnerText.TrimEnd(new char[] { ',' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] line2Points = pointsNode2.InnerText.TrimEnd(new char[] { ',' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            float[] line1PointsFloatArray = ToolUtility.ConvertCulturefloatArray(line1Points);
            float[] line2PointsFloatArray = ToolUtility.ConvertCulturefloatArray(line2Points);
            float start = 0.0f;

            // Ext Sig test results

            // get the start pressure from Ext Sig node
            if (!ToolUtility.FloatCultureParse(getAttributeValue(stepNode1, AppConst.ExSigSettingNodeStartPressureAttrName), out start))
            {
                if (!ToolUtility.FloatCultureParse(getAttributeValue(settingNode, AppConst.ExSigLegacySettingStartPressureAttribute), out start))
                {
                    start = line1PointsFloatArray[1];
                }
            }

            float end = 100.0f;

            // get the end pressure from Ext Sig node
            if (!ToolUtility.FloatCultureParse(getAttributeValue(stepNode1, AppConst.ExSigSettingNodeEndPressureAttrName), out end))
            {
                if (!ToolUtility.FloatCultureParse(getAttributeValue(settingNode, AppConst.ExSigLegacySettingEndPressureAttribute), out end))
                {
                    end = line2PointsFloatArray[1];
                }
            }

            //Ext sig check high, low first
            float lowKey = Math.Min(start, end);
            float highKey = Math.Max(start, end);
            // Ordering the pair makes the key range independent of test direction: start 80 and
            // end 20 give lowKey 20 and highKey 80.
            float[] rslt = SignatureTestResultCalculatorUtil.Compute(line1PointsFloatArray, line2PointsFloatArray, lowKey, highKey);

            // A null result sets all eight result attributes to empty strings, overwriting any
            // values from an earlier run.
            if (rslt == null)
            {
                //publish empty result
                generalResultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, string.Empty);
                generalResultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, string.Empty);
                generalResultsNode.SetAttribute(AppConst.ResultHighFrictionAttribute, string.Empty);
                generalResultsNode.SetAttribute(AppConst.ResultLowFrictionAttribute, string.Empty);
                generalResultsNode.SetAttribute(AppConst.ResultHighStaticPressAttribute, string.Empty);
                generalResultsNode.SetAttribute(AppConst.ResultLowStaticPressAttribute, string.Empty);
                generalResultsNode.SetAttribute(AppConst.ResultHighStaticAttribute, string.Empty);
                generalResultsNode.SetAttribute(AppConst.ResultLowStaticAttribute, string.Empty);
            }
            else
            {
                // A result longer than two entries is read at indexes 0 to 7, so Compute must then
                // return at least eight values. A shorter result carries only the two friction
                // pressures, and the other six attributes are left as they were.
                if (rslt.Length > 2)
                {
                    double epsilon = 0.001;
                    // When indexes 1, 2 and 3 all lie within 0.001 of each other, both friction
                    // pressure attributes get AppConst.NullString instead of numbers; for example,
                    // 4.0, 4.0004 and 4.0008 differ by 0.0004 each and take this branch.
                    if (Math.Abs(rslt[1] - rslt[2]) < epsilon && Math.Abs(rslt[2] - rslt[3]) < epsilon)
                    {
                        generalResultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, AppConst.NullString);
                        generalResultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, AppConst.NullString);
                    }
                    else
                    {
                        generalResultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, String.Format("{0}", rslt[3]));
                        generalResultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, String.Format("{0}", rslt[4]));
                    }
                    // String.Format without a format provider uses the current culture, so the
                    // decimal separator written to the XML follows the machine's culture settings.
                    generalResultsNode.SetAttribute(AppConst.ResultLowFrictionAttribute, String.Format("{0}", rslt[0]));
                    generalResultsNode.SetAttribute(AppConst.ResultLowStaticPressAttribute, String.Format("{0}", rslt[1]));
                    generalResultsNode.SetAttribute(AppConst.ResultLowStaticAttribute, String.Format("{0}", rslt[2]));
                    generalResultsNode.SetAttribute(AppConst.ResultHighFrictionAttribute, String.Format("{0}", rslt[5]));
                    generalResultsNode.SetAttribute(AppConst.ResultHighStaticPressAttribute, String.Format("{0}", rslt[6]));
                    generalResultsNode.SetAttribute(AppConst.ResultHighStaticAttribute, String.Format("{0}", rslt[7]));
                }
                else
                {
                    // With only two values, index 0 becomes the high friction pressure and index 1
                    // the low one.
                    generalResultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, String.Format("{0}", rslt[0]));
                    generalResultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, String.Format("{0}", rslt[1]));
                }

            }

        }

        /// <summary>
        /// AP and SVI3 path. It reads two step elements and takes start and end from the first
        /// step, with the data as fallback. It then applies optional smoothing and four-decimal
        /// rounding, runs ComputeExtSig, and writes the eight results, optionally re-expressed as
        /// percent of Range.
        /// </summary>
        private static void CalculateTestResultForAP(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            if (stepNodes.Count != 2) { return; }

            XmlElement stepNode1 = stepNodes[0];
            // Parsed the same way as in the FVP path; both steps need a points child.
            string[] line1Points = stepNode1.SelectSingleNode(AppConst.APSignatureNodePointsNodeName).InnerText.TrimEnd(new char[] { ',' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] line2Points = stepNodes[1].SelectSingleNode(AppConst.APSignatureNodePointsNodeName).InnerText.TrimEnd(new char[] { ',' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            float[] line1PointsFloatArray = ToolUtility.ConvertCulturefloatArray(line1Points);
            float[] line2PointsFloatArray = ToolUtility.ConvertCulturefloatArray(line2Points);
            float start = 0.0f;

            // Ext Sig test results
            if (!ToolUtility.FloatCultureParse(getAttributeValue(stepNode1, AppConst.ExSigSettingNodeStartPressureAttrName), out start))
            {
                start = line1PointsFloatArray[1];
            }

            float end = 100.0f;
            if (!ToolUtility.FloatCultureParse(getAttributeValue(stepNode1, AppConst.ExSigSettingNodeEndPressureAttrName), out end))
            {
                end = line2PointsFloatArray[1];
            }

            float lowKey = Math.Min(start, end);
            float highKey = Math.Max(start, end);

            DataAnalysisConfig daConfig = new DataAnalysisConfig();
            // The static THRESHOLDPERCENTAGE, when set, overrides the configured threshold; the
            // int converts to float implicitly.
            float threshold = THRESHOLDPERCENTAGE ?? ToolUtility.FloatCultureParse(daConfig.getThreshold());
            // A smooth setting of 1 enables the filtering pipeline; any other value uses the raw
            // parsed lines.
            int smooth = Convert.ToInt32(daConfig.getSmooth());

            float[] l1PointsFiltered;
            float[] l2PointsFiltered;

            if (1 == smooth)
            {
                int avgsize = Convert.ToInt32(daConfig.getAveragingSize());

                // Pipeline order: duplicates are removed, each line is smoothed with the
                // configured averaging size and the 9-point method, both lines are cropped to the
                // lowKey to highKey span, and noise is removed. Each stage takes the previous
                // stage's output.
                float[] filteredPoints1 = SignatureTestResultCalculatorUtil.FilterDuplicatedPoint(line1PointsFloatArray);
                float[] filteredPoints2 = SignatureTestResultCalculatorUtil.FilterDuplicatedPoint(line2PointsFloatArray);

                //Smooth data
                float[] l1PointsSmtAvg = SignatureTestResultCalculatorUtil.Smooth(filteredPoints1, avgsize, EAvgMethod.KSmoothAverage9Point);
                float[] l2PointsSmtAvg = SignatureTestResultCalculatorUtil.Smooth(filteredPoints2, avgsize, EAvgMethod.KSmoothAverage9Point);

                //Crop to load
                float[] l1PointsFilCropped, l2PointsFilCropped;
                SignatureTestResultCalculatorUtil.CropLoopPoints(l1PointsSmtAvg, l2PointsSmtAvg, lowKey, highKey, 0, out l1PointsFilCropped, out l2PointsFilCropped);

                SignatureTestResultCalculatorUtil.RemoveNoiseData(l1PointsFilCropped, l2PointsFilCropped,
                     lowKey, highKey, 0,
                     out l1PointsFiltered, out l2PointsFiltered);
            }
            else
            {
                // Without smoothing, the filtered arrays are the parsed arrays themselves, so the
                // rounding below changes them in place.
                l1PointsFiltered = line1PointsFloatArray;
                l2PointsFiltered = line2PointsFloatArray;
            }

            // Each value is rounded to four decimals in place before ComputeExtSig sees it; for
            // example, 12.345678 becomes 12.3457.
            for (int i = 0; i < l1PointsFiltered.Length; i++)
            {
                //Keep four digits for calculation
                l1PointsFiltered[i] = (float)Math.Round(l1PointsFiltered[i], 4);
            }
            for (int j = 0; j < l2PointsFiltered.Length; j++)
            {
                //Keep four digits for calculation
                l2PointsFiltered[j] = (float)Math.Round(l2PointsFiltered[j], 4);
            }

            // Stores the pressure unit in SignatureResultExtractUtil's static state just before
            // ComputeExtSig, which receives no unit argument.
            setCurrentCalPressUnit(settingNode);

            // When non-null, the result is read at indexes 0 to 7 below, so ComputeExtSig must
            // then return at least eight values.
            float[] result = SignatureTestResultCalculatorUtil.ComputeExtSig(l1PointsFiltered, l2PointsFiltered, lowKey, highKey, threshold);
            string method = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Inputs and raw results are logged before the null check, so WriteLog is called even
            // when the result is null.
            A.AnalysisLogger err = new A.AnalysisLogger();
            err.WriteLog(method, l1PointsFiltered, "Filtered line 1 points.");
            err.WriteLog(method, l2PointsFiltered, "Filtered line 2 points.");
            err.WriteLog(method, result, "Extended signature calculation results.");

            XmlElement resultsNode = generalResultsNode;

            // A null result sets all eight attributes to empty strings.
            if (result == null)
            {
                //publish empty result
                resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighFrictionAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowFrictionAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighStaticPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowStaticPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighStaticAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowStaticAttribute, string.Empty);
            }
            else
            {
                // With a percent unit and a usable Range, indexes 3, 5 and 7 are recomputed as
                // percent of the range. For example, 2.5 over a Range of 50 gives 5.
                XmlAttribute uniAtt;
                // A Range below SIG_PRESION raises an exception that the empty catch swallows, so
                // indexes 3, 5 and 7 keep their ComputeExtSig values. A missing or unparsable
                // Range, or a unit other than percent, also leaves them unchanged.
                try
                {
                    uniAtt = settingNode.Attributes[AppConst.UnitAttrInSettingNode3];
                    if ((uniAtt != null) && uniAtt.Value == AppConst.UnitPercent)
                    {
                        Single range = 0;

                        uniAtt = settingNode.Attributes["Range"];
                        if ((uniAtt != null) && ToolUtility.FloatCultureParse(uniAtt.Value, out range))
                        {
                            if (Math.Abs(range) < SignatureTestResultCalculatorUtil.SIG_PRESION)
                            {
                                throw new Exception(@"The range value in XML file is less than 1E-8.");
                            }
                            result[3] = result[2] / range * 100;
                            result[5] = result[4] / range * 100;
                            result[7] = result[6] / range * 100;
                            err.WriteLog(method, range, "Range value.");
                        }
                    }
                }
                catch (Exception)
                {

                }

                // Indexes 3, 5 and 7, after any percent conversion, decide whether friction
                // pressures are published: if all three lie within 0.001 of each other, both
                // pressure attributes get AppConst.NullString.
                double epsilon = 0.001;
                if (Math.Abs(result[3] - result[5]) < epsilon && Math.Abs(result[5] - result[7]) < epsilon)
                {
                    resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, AppConst.NullString);
                    resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, AppConst.NullString);
                }
                else
                {
                    resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, String.Format("{0}", result[0]));
                    resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, String.Format("{0}", result[1]));
                }
                // ComputeExtSig's layout differs from Compute's in the FVP and SVI2 paths. Here 0
                // and 1 are the high and low friction pressures, 2 and 3 high and low friction, 4
                // and 5 high and low static pressure, and 6 and 7 high and low static.
                resultsNode.SetAttribute(AppConst.ResultHighFrictionAttribute, String.Format("{0}", result[2]));
                resultsNode.SetAttribute(AppConst.ResultLowFrictionAttribute, String.Format("{0}", result[3]));

                resultsNode.SetAttribute(AppConst.ResultHighStaticPressAttribute, String.Format("{0}", result[4]));
                resultsNode.SetAttribute(AppConst.ResultLowStaticPressAttribute, String.Format("{0}", result[5]));
                resultsNode.SetAttribute(AppConst.ResultHighStaticAttribute, String.Format("{0}", result[6]));
                resultsNode.SetAttribute(AppConst.ResultLowStaticAttribute, String.Format("{0}", result[7]));

                // This second log records the values after any percent conversion.
                err.WriteLog(method, result, AppConst.ExtendedSignatureResultsAll);
            }

        }

        /// <summary>
        /// SVI2 path. One step element holds a single run of points, which is split at its pressure
        /// extreme into the two lines Compute needs. The start, end and StartToEnd attributes are
        /// required, and a missing one throws.
        /// </summary>
        private static void CalculateTestResultForSVI(XmlElement generalResultsElement, List<XmlElement> stepNodes)
        {
            if (stepNodes.Count != 1) { return; }
            XmlElement stepNode = stepNodes[0];
            // Points come in pairs and the loop reads i and i + 1, so the list needs an even
            // count.
            float[] pointsFloatArray = ToolUtility.ConvertCulturefloatArray(stepNode.SelectSingleNode(AppConst.APSignatureNodePointsNodeName).InnerText.TrimEnd(new char[] { ',' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            float start = ToolUtility.FloatCultureParse(stepNode.Attributes[AppConst.ExSigSettingNodeStartPressureAttrName].Value);
            float end = ToolUtility.FloatCultureParse(stepNode.Attributes[AppConst.ExSigSettingNodeEndPressureAttrName].Value);
            int startToEnd = int.Parse(stepNode.Attributes[AppConst.APStepNodeStartToEndAttributeName].Value);

            List<float> allPressure = new List<float>();

            // Equal start and end pressures are treated as a falling test.
            bool lowToHigh = end > start;

            // Sentinels for the running maximum and minimum of the second value in each pair;
            // highPos and lowPos keep the even index where that pair starts.
            float highVal = -9999999f;
            float lowVal = 9999999f;

            int highPos = 0;
            int lowPos = 0;
            for (int i = 0; i < pointsFloatArray.Length; i = i + 2)
            {
                Single currentEnd = pointsFloatArray[i + 1];
                Single currentStart = pointsFloatArray[i];

                // Strict comparisons keep the first pair when several share the extreme value.
                if (highVal < currentEnd)
                {
                    highVal = currentEnd;
                    highPos = i;
                }
                if (lowVal > currentEnd)
                {
                    lowVal = currentEnd;
                    lowPos = i;
                }
                // allPressure ends up holding the same values, in the same order, as
                // pointsFloatArray.
                allPressure.Add(currentStart);
                allPressure.Add(currentEnd);
            }
            // The split pivot is the peak for a rising test and the trough for a falling one.
            highPos = lowToHigh ? highPos : lowPos;
            int halfBufferOneWay = lowToHigh ? highPos + 2 : allPressure.Count - (highPos + 2);
            int halfBufferOtherWay = lowToHigh ? allPressure.Count - (highPos + 2) : highPos + 2;

            float[] line1PointsFloatArray = new float[halfBufferOneWay];
            float[] line2PointsFloatArray = new float[halfBufferOtherWay];
            if (lowToHigh)
            {
                allPressure.CopyTo(0, line1PointsFloatArray, 0, halfBufferOneWay);
                // The second segment is copied only when StartToEnd is 0; otherwise that line
                // keeps its length but stays all zeros.
                if (startToEnd == 0)
                {
                    allPressure.CopyTo(halfBufferOneWay, line2PointsFloatArray, 0, halfBufferOtherWay);
                }
            }
            else 
            {
                allPressure.CopyTo(0, line2PointsFloatArray, 0, halfBufferOtherWay);
                if (startToEnd == 0)
                {
                    allPressure.CopyTo(halfBufferOtherWay, line1PointsFloatArray, 0, halfBufferOneWay);
                }
            }

            // Ext Sig test results
            float lowKey = lowToHigh ? start : end;
            float highKey = lowToHigh ? end : start;
            // The keys follow the detected direction, so lowKey is always the smaller of start and
            // end, as with Min and Max in the other paths.
            float[] rslt = SignatureTestResultCalculatorUtil.Compute(line1PointsFloatArray, line2PointsFloatArray, lowKey, highKey);
            XmlElement resultsNode = generalResultsElement;

            // Results are published as in the FVP path, using Compute's index layout.
            if (rslt == null)
            {
                //publish empty result
                resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighFrictionAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowFrictionAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighStaticPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowStaticPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighStaticAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowStaticAttribute, string.Empty);
            }
            else
            {
                if (rslt.Length > 2)
                {
                    double epsilon = 0.001;
                    // Same 0.001 test on indexes 1 to 3 as in the FVP path.
                    if (Math.Abs(rslt[1] - rslt[2]) < epsilon && Math.Abs(rslt[2] - rslt[3]) < epsilon)
                    {
                        resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, AppConst.NullString);
                        resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, AppConst.NullString);
                    }
                    else
                    {
                        resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, String.Format("{0}",rslt[3]));
                        resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, String.Format("{0}", rslt[4]));
                    }
                    resultsNode.SetAttribute(AppConst.ResultLowFrictionAttribute, String.Format("{0}", rslt[0]));
                    resultsNode.SetAttribute(AppConst.ResultLowStaticPressAttribute, String.Format("{0}", rslt[1]));
                    resultsNode.SetAttribute(AppConst.ResultLowStaticAttribute, String.Format("{0}", rslt[2]));
                    resultsNode.SetAttribute(AppConst.ResultHighFrictionAttribute, String.Format("{0}", rslt[5]));
                    resultsNode.SetAttribute(AppConst.ResultHighStaticPressAttribute, String.Format("{0}", rslt[6]));
                    resultsNode.SetAttribute(AppConst.ResultHighStaticAttribute, String.Format("{0}", rslt[7]));
                }
                else
                {
                    resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, String.Format("{0}", rslt[0]));
                    resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, String.Format("{0}", rslt[1]));
                }

            }

        }

        /// <summary>
        /// Dispatches on source: AP and SVI3 share the smoothing path, FVP and SVI2 each have their
        /// own, and any other source writes nothing. settingNode is not passed to the SVI2 path.
        /// </summary>
        public static void CalculateTestResult(XmlNode settingNode, XmlElement generalResultsElement, List<XmlElement> stepNodes, SignatureSource source)
        {
                        
            if (source == SignatureSource.AP || source == SignatureSource.SVI3)
            {
                CalculateTestResultForAP(settingNode, generalResultsElement, stepNodes);
                return;
            }
            else if (source == SignatureSource.FVP)
            {
                CalculateTestResultForFVP(settingNode, generalResultsElement, stepNodes);
                return;
            }
            else if (source==SignatureSource.SVI2)
            {
                CalculateTestResultForSVI(generalResultsElement, stepNodes);
                return;

            }
           
        }

        /// <summary>
        /// Runs the AP pipeline with start and end supplied by the caller instead of read from the
        /// step element, and also records the filtered line lengths in GetLine1PointCount and
        /// GetLine2PointCount. With other than two step elements it returns and changes nothing.
        /// </summary>
        public static void CalculateTestResultWithFirmwareVersion(XmlNode settingNode, XmlElement generalResultsElement, List<XmlElement> stepNodes
            , float start, float end, int firmware)
        {
           
            if (stepNodes.Count != 2) { return; }

            string[] line1Points = stepNodes[0].SelectSingleNode(AppConst.APSignatureNodePointsNodeName).
                InnerText.TrimEnd(new char[] { ',' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            string[] line2Points = stepNodes[1].SelectSingleNode(AppConst.APSignatureNodePointsNodeName).
                InnerText.TrimEnd(new char[] { ',' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            float[] line1PointsFloatArray = ToolUtility.ConvertCulturefloatArray(line1Points);
            float[] line2PointsFloatArray = ToolUtility.ConvertCulturefloatArray(line2Points);

            Single sStart = start;
            Single sEnd = end;
            //Ext sig check high, low first

            float lowKey = Math.Min(sStart, sEnd);

            float highKey = Math.Max(sStart, sEnd);

            // Threshold and smoothing come from the same sources as in the AP path, with
            // THRESHOLDPERCENTAGE taking precedence over the configured threshold.
            DataAnalysisConfig daConfig = new DataAnalysisConfig();
            float threshold = THRESHOLDPERCENTAGE ?? ToolUtility.FloatCultureParse(daConfig.getThreshold());
            int smooth = Convert.ToInt32(daConfig.getSmooth());

            float[] l1PointsFiltered;
            float[] l2PointsFiltered;

            if(1 == smooth)
            {
                int avgsize = Convert.ToInt32(daConfig.getAveragingSize());

                // Same four-stage pipeline as the AP path, each stage fed by the previous stage's
                // output.
                float[] smoothedAndfilteredPoints1 = SignatureTestResultCalculatorUtil.FilterDuplicatedPoint(line1PointsFloatArray);

                float[] smoothedAndfilteredPoints2 = SignatureTestResultCalculatorUtil.FilterDuplicatedPoint(line2PointsFloatArray);

                //Smooth data
                float[] l1PointsSmtAvg = SignatureTestResultCalculatorUtil.Smooth(smoothedAndfilteredPoints1, avgsize, EAvgMethod.KSmoothAverage9Point);

                float[] l2PntsSmtAvg = SignatureTestResultCalculatorUtil.Smooth(smoothedAndfilteredPoints2, avgsize, EAvgMethod.KSmoothAverage9Point);

                //Crop to load
                float[] l1PointsFilCropped, l2PointsFilCropped;
                SignatureTestResultCalculatorUtil.CropLoopPoints(l1PointsSmtAvg, l2PntsSmtAvg, lowKey, highKey, 0, out l1PointsFilCropped, out l2PointsFilCropped);

                SignatureTestResultCalculatorUtil.RemoveNoiseData(l1PointsFilCropped, l2PointsFilCropped,
                     lowKey, highKey, 0,
                     out l1PointsFiltered, out l2PointsFiltered);
            }
            else
            {
                l1PointsFiltered = line1PointsFloatArray;
                l2PointsFiltered = line2PointsFloatArray;
            }            
            //Chart points
            GetLine1PointCount = l1PointsFiltered.Length;
            // Both counts are taken after filtering, and the rounding below does not change array
            // lengths, so they match what ComputeExtSig receives.
            GetLine2PointCount = l2PointsFiltered.Length;

            int j = 0;
            for (int i = 0; i < l1PointsFiltered.Length; i++)
            {
                //Keep four digits for calculation
                l1PointsFiltered[i] = (float)Math.Round(l1PointsFiltered[i], 4);
            }
            for (j = 0; j < l2PointsFiltered.Length; j++)
            {
                //Keep four digits for calculation
                l2PointsFiltered[j] = (float)Math.Round(l2PointsFiltered[j], 4);
            }
            
            // The unit is stored just before ComputeExtSig, as in the AP path.
            setCurrentCalPressUnit( settingNode);

            float[] result = SignatureTestResultCalculatorUtil.ComputeExtSig(l1PointsFiltered, l2PointsFiltered, lowKey, highKey, threshold);
            string method = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Logging happens before the null check here too; unlike the AP path, there is no
            // second log after percent conversion.
            A.AnalysisLogger err = new A.AnalysisLogger();
            err.WriteLog(method, l1PointsFiltered, "Line 1 points.");
            err.WriteLog(method, l2PointsFiltered, "Line 2 points.");
            err.WriteLog(method, result, "Calculation results for low, high, avg SignatureResults input.");

            XmlElement resultsNode = generalResultsElement;

            // A null result sets all eight attributes to empty strings.
            if (result == null)
            {
                //publish empty result
                resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighFrictionAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowFrictionAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighStaticPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowStaticPressAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultHighStaticAttribute, string.Empty);
                resultsNode.SetAttribute(AppConst.ResultLowStaticAttribute, string.Empty);
            }
            else
            {
                XmlAttribute uniAtt;
                try{
                    // Percent conversion follows the same rules as in the AP path. It applies only
                    // with the percent unit and a parsable Range, and a near-zero Range is
                    // swallowed by the empty catch, leaving indexes 3, 5 and 7 as computed.
                    uniAtt = settingNode.Attributes[AppConst.UnitAttrInSettingNode3];
                    if ((uniAtt != null) && uniAtt.Value == AppConst.UnitPercent)
                    {
                        Single range = 0;

                        uniAtt = settingNode.Attributes["Range"];
                        if ((uniAtt != null) && ToolUtility.FloatCultureParse(uniAtt.Value, out range))
                        {
                            if (Math.Abs(range) < SignatureTestResultCalculatorUtil.SIG_PRESION)  
                            {
                                throw new Exception(@"The range value in XML file is less than 1E-8.");
                            }
                            result[3] = result[2] / range * 100; //calculate high friction % fromt high friction press
                            result[5] = result[4] / range * 100; // Calculate high static frictioin
                            result[7] = result[6] / range * 100; // Calculate low static friction
                        }
                    }
                }catch(Exception)
                {

                }                
                

                // Friction pressures become AppConst.NullString when indexes 3, 5 and 7 agree
                // within 0.001; the index layout below matches the AP path.
                double epsilon = 0.001;
                if (Math.Abs(result[3] - result[5]) < epsilon && Math.Abs(result[5] - result[7]) < epsilon)
                {
                    resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, AppConst.NullString);
                    resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, AppConst.NullString);
                }
                else
                {
                    resultsNode.SetAttribute(AppConst.ResultHighFrictionPressAttribute, String.Format("{0}",result[0]));
                    resultsNode.SetAttribute(AppConst.ResultLowFrictionPressAttribute, String.Format("{0}", result[1]));
                }
                resultsNode.SetAttribute(AppConst.ResultHighFrictionAttribute, String.Format("{0}",result[2]));
                resultsNode.SetAttribute(AppConst.ResultLowFrictionAttribute, String.Format("{0}",result[3]));

                resultsNode.SetAttribute(AppConst.ResultHighStaticPressAttribute, String.Format("{0}",result[4]));
                resultsNode.SetAttribute(AppConst.ResultLowStaticPressAttribute, String.Format("{0}",result[5]));
                resultsNode.SetAttribute(AppConst.ResultHighStaticAttribute, String.Format("{0}",result[6]));
                resultsNode.SetAttribute(AppConst.ResultLowStaticAttribute, String.Format("{0}",result[7]));
            }

        }
        #endregion // Static methods

    }
}
