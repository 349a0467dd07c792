/*
 * Turns the two steps of a standard signature test into result attributes: CalculateTestResult
 * parses the comma-separated parametric data of the setup and measurement steps into float arrays,
 * records the pressure unit from the settings node in shared static state through
 * setCurrentCalPressUnit, and passes both arrays to
 * SignatureTestResultCalculatorUtil.ComputeStandardSignature. The returned array is logged,
 * optionally rescaled to percent of the target pressure, and written as formatted strings into the
 * caller's result element; when no signature is computed, every result attribute is set to an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// Calculate Test Result for standard signature test.
    /// Calculates Hysterisis, Repeatabilty, sensitivity from
    /// model data.
    /// </summary>
    public class StandardSignatureTestResultCalculator
    {
        /// <summary>
        /// The generation pressure unit from the setting node is used if available,
        /// otherwise the analysis pressure unit, otherwise the DTM setting pressure unit.
        /// </summary>
        /// <param name="settingNode"> XML Node Send by the Caller </param>
        public static void setCurrentCalPressUnit(XmlNode settingNode)
        {
            // The chosen unit is stored in the static
            // SignatureResultExtractUtil.XmlStoredPressureUnitType rather than returned, so every
            // later reader of that field sees the unit of the last settings node processed.
            XmlAttribute pressUnitAttr = settingNode.Attributes[HardKeys.KEY_GENERATION_PRESSURE_UNIT];
            string prsUnit = HardKeys.VALUE_PRESS_UNIT_PSI;
            if (pressUnitAttr == null)
            {
                pressUnitAttr = settingNode.Attributes[HardKeys.KEY_ANALYSIS_PRESSURE_UNIT];
            }

            if (pressUnitAttr != null)
            {
                prsUnit = pressUnitAttr.Value;
                // The attribute value is lowercased before comparison, so a match relies on the
                // HardKeys constants being lowercase; any value matching neither kPa nor bar,
                // including an empty one, is treated as psi.
                if (HardKeys.VALUE_PRESS_UNIT_KPA == prsUnit.ToLower())
                {
                    SignatureResultExtractUtil.XmlStoredPressureUnitType = EPressureUnitType.kPa;
                }
                else if (HardKeys.VALUE_PRESS_UNIT_BAR == prsUnit.ToLower())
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
                SignatureResultExtractUtil.XmlStoredPressureUnitType = ViewDiagResult.DTMSettingPressureUnitType;
            }            
        }

        /// <summary>
        /// Calculates the Test Result and writes it into the result element sent by the caller.
        /// </summary>
        /// <param name="settingNode">Xml node which carry the settings- common for all steps- generation like sensitivity etc,</param>
        /// <param name="generalResultsElement">place holder to put new result,- common for all steps, like Sensitivity etc..,</param>
        /// <param name="stepNodes">Xml node which has the model data-all nodes corresponds to two steps - setUp and meas</param>
        public static void CalculateTestResult(XmlNode settingNode, XmlElement generalResultsElement, List<XmlElement> stepNodes, SignatureSource source)
        {
            // Anything other than exactly a setup step and a measurement step leaves the result
            // element untouched.
            if (stepNodes.Count != 2)
            {
                return;
            }

            // If a step has no parametric data child, SelectSingleNode returns null and the
            // InnerText read below throws.
            XmlNode setupNode = stepNodes[0].SelectSingleNode(HardKeys.KEY_ATT_PARAMETRIC_DATA);
            XmlNode measNode = stepNodes[1].SelectSingleNode(HardKeys.KEY_ATT_PARAMETRIC_DATA);


            // setup step data
            string[] nominalStrings = setupNode.InnerText.TrimEnd(',').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Trailing commas are trimmed and empty entries dropped, so text such as "1.5,2,,3,"
            // yields three values.
            string[] actualStrings = measNode.InnerText.TrimEnd(',').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // convert from string to float
            float[] setup = ToolUtility.ConvertCulturefloatArray(nominalStrings);
            float[] meas = ToolUtility.ConvertCulturefloatArray(actualStrings);

            // The shared pressure unit is set before the signature is computed and logged, so
            // anything reading it during that work sees this settings node's unit.
            setCurrentCalPressUnit(settingNode);
            
            float[] calculatedStandardSignature = SignatureTestResultCalculatorUtil.ComputeStandardSignature(setup, meas, 0f, 100f);

            string methodName;
            methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            A.AnalysisLogger logUtility = new A.AnalysisLogger();
            logUtility.WriteLog(settingNode.OuterXml, 0, HardKeys.LOG_SIGNATURE);
            logUtility.WriteLog(methodName, calculatedStandardSignature, HardKeys.LOG_STANDARD_SIG);
            logUtility.WriteLog(methodName, setup, HardKeys.LOG_NOMINAL_SIG);
            logUtility.WriteLog(methodName, meas, HardKeys.LOG_ACTUAL_SIG);

            logUtility.WriteLog(methodName, calculatedStandardSignature, HardKeys.LOG_STANDARD_SIG);
            // A null signature clears all eight result attributes to empty strings and ends the
            // calculation; the logger has already received it above.
            if (calculatedStandardSignature == null)
            {
                generalResultsElement.SetAttribute(HardKeys.KEY_SENST, string.Empty);
                generalResultsElement.SetAttribute(HardKeys.KEY_RAWSENST, string.Empty);
                generalResultsElement.SetAttribute(HardKeys.KEY_HYST_UNIT, string.Empty);
                generalResultsElement.SetAttribute(HardKeys.KEY_HYST_FULLSCALE, string.Empty);
                generalResultsElement.SetAttribute(HardKeys.KEY_RPEA_UNIT, string.Empty);
                generalResultsElement.SetAttribute(HardKeys.KEY_RPEA_FULLSCALE, string.Empty);
                generalResultsElement.SetAttribute(HardKeys.KEY_RAWRPEA_UNIT, string.Empty);
                generalResultsElement.SetAttribute(HardKeys.KEY_RAWRPEA_FULLSCALE, string.Empty);
                return;
            }

            // Longer arrays are read at indices 0 to 7 and so need at least eight values: 0 to 2
            // go to the full-scale hysteresis and repeatability attributes, 3 and 4 to the two
            // sensitivity attributes, and 5 to 7 to the unit hysteresis and repeatability
            // attributes; arrays of two or fewer carry only the two sensitivities.
            if (calculatedStandardSignature.Length > 2)
            {
                //change results from target unit to %FSO
                try
                {
                    XmlAttribute measPressUnit = settingNode.Attributes[HardKeys.KEY_MEASURE_UNIT];
                    // Only in relative measure mode with a parseable target pressure are indices 0
                    // to 2 recomputed from 5 to 7 as percent of the target; for example 0.5 at
                    // index 5 with a target of 20 becomes 0.5 / 20 * 100 = 2.5 at index 0.
                    if (measPressUnit != null && measPressUnit.Value == HardKeys.VALUE_RELATIVE_UNIT)
                    {
                        float targetPress = 0;
                        XmlAttribute targetValue = settingNode.Attributes[HardKeys.KEY_TARGETPRESSURE];
                        if (targetValue != null && ToolUtility.FloatCultureParse(targetValue.Value, out targetPress ))
                        {
                            // A target within SIG_PRESION of zero throws, but the empty catch
                            // below discards it along with any other error, so indices 0 to 2 keep
                            // what ComputeStandardSignature returned.
                            if (Math.Abs(targetPress) < SignatureTestResultCalculatorUtil.SIG_PRESION)
                            {
                                throw new Exception(Resource.Instance().Resources[Resource.INVALID_FULLSCALE_ERROR]);
                            }
                            calculatedStandardSignature[0] = calculatedStandardSignature[5] / targetPress * 100;
                            calculatedStandardSignature[1] = calculatedStandardSignature[6] / targetPress * 100;
                            calculatedStandardSignature[2] = calculatedStandardSignature[7] / targetPress * 100;
                            logUtility.WriteLog(methodName, targetPress, HardKeys.LOG_FULLSCALE);
                        }
                    }
                }
                catch (Exception)
                {
                }

                double threeSigmaTolerence = 0.001;
                // When indices 5 and 6, and also 6 and 7, each differ by less than 0.001, both
                // sensitivity attributes get SIGMA_UNIT_STRING instead of a number; for example
                // 0.2000, 0.2004 and 0.2009 differ by 0.0004 and 0.0005, so the string is used.
                if (Math.Abs(calculatedStandardSignature[5]-calculatedStandardSignature[6])<threeSigmaTolerence 
                    && Math.Abs(calculatedStandardSignature[6]-calculatedStandardSignature[7])<threeSigmaTolerence)
                {
                    generalResultsElement.SetAttribute(HardKeys.KEY_SENST, HardKeys.SIGMA_UNIT_STRING);
                    generalResultsElement.SetAttribute(HardKeys.KEY_RAWSENST, HardKeys.SIGMA_UNIT_STRING);
                }
                else
                {
                    generalResultsElement.SetAttribute(HardKeys.KEY_SENST, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[3]));
                    generalResultsElement.SetAttribute(HardKeys.KEY_RAWSENST, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[4]));
                }
                generalResultsElement.SetAttribute(HardKeys.KEY_HYST_FULLSCALE, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[0]));
                generalResultsElement.SetAttribute(HardKeys.KEY_RPEA_FULLSCALE, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[1]));
                generalResultsElement.SetAttribute(HardKeys.KEY_RAWRPEA_FULLSCALE, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[2]));

                generalResultsElement.SetAttribute(HardKeys.KEY_HYST_UNIT, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[5]));
                generalResultsElement.SetAttribute(HardKeys.KEY_RPEA_UNIT, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[6]));
                generalResultsElement.SetAttribute(HardKeys.KEY_RAWRPEA_UNIT, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[7]));
            }
            else
            {
                // Only the two sensitivity attributes are written here; the six hysteresis and
                // repeatability attributes keep whatever the element already held.
                generalResultsElement.SetAttribute(HardKeys.KEY_SENST, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[0]));
                generalResultsElement.SetAttribute(HardKeys.KEY_RAWSENST, string.Format(HardKeys.DOUBLE_FORMAT, calculatedStandardSignature[1]));
            }

            // The logged array holds the rescaled percentages at indices 0 to 2 when the
            // relative-unit conversion ran.
            logUtility.WriteLog(methodName, calculatedStandardSignature, HardKeys.lOG_RESULT);
        }
    }
}
