/*
 * Works out test results inside stored signature XML and converts pressure data in place.
 * CalculationResult parses each signature's Data, reads its type, gathers the trend,
 * general-results and settings nodes, and hands them to the abstract method for that type. It then
 * writes the changed document back into Data. TransformPressUnit and GetPressFactor rescale
 * pressure values to MPA. GetNAConditions and SetResultForNA let subclasses detect a low signature
 * pressure and clear the affected result attributes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.ComponentModel.Design;
using SytaNix.Signature;
using DataAnalysisInterface;
using SytaNix;

namespace DataAnalysisModule
{
    public abstract class BaseSignatureCalculator : ISignatureCalculator
    {
        protected IResourceService m_resourceService;

        public void CalculationResult(List<SignatureData> signatureList)
        {
            // Each signature is handled on its own. An exception for one leaves its Data as it
            // was, and the loop goes on to the next.
            for (int j = 0; j < signatureList.Count; j++)
            {
                SignatureData signature = signatureList[j];
                try
                {
                    XmlDocument signatureDoc = new XmlDocument();

                    // With no resolver, external entities and DTDs named in the signature text are
                    // not fetched while it loads.
                    signatureDoc.XmlResolver = null;
                    signatureDoc.LoadXml(signature.Data);

                    SignatureType type = ConversionUtil.ConvertFromType(SignatureInformationExtractUtil.ExtractType(signatureDoc));
                    XmlNodeList trendNodes = signatureDoc.SelectNodes(TagValue.TREND_DATA_SET_ELEMENT);
                    List<XmlElement> stepNodes = new List<XmlElement>();
                    // The 'as' cast puts null in the list for any selected node that is not an
                    // element, so the list stays the same length as the selection.
                    foreach (XmlNode step in trendNodes)
                    {
                        stepNodes.Add(step as XmlElement);
                    }

                    XmlElement generalResultsNode = signatureDoc.SelectSingleNode(TagValue.GENERAL_RESULTS_ELEMENT) as System.Xml.XmlElement;

                    System.Xml.XmlNode settingNode = signatureDoc.SelectSingleNode(DictionaryTag.SETTINGS_PROPERTIES_ELEMENT);
                    // Only the ramp branch gets this element form. The standard and extended
                    // branches take the raw node.
                    XmlElement settingElement = settingNode as XmlElement;

                    switch (type)
                    {
                        case SignatureType.StepTest:
                            CalculateStepTestResult(stepNodes);
                            break;
                        case SignatureType.RampTest:
                            {
                                CalculateRampTestResult(settingElement, generalResultsNode, stepNodes);
                            }
                            break;
                        case SignatureType.StandardSignatureTest:
                            CalculateStandardSigTestResult(settingNode, generalResultsNode, stepNodes);
                            break;
                        case SignatureType.ExtendSignatureTest:
                            CalculateExtendedSigTestResult(settingNode, generalResultsNode, stepNodes);
                            break;
                        // Types outside these four still reach the write-back below, so their Data
                        // is re-serialized unchanged.
                        default:
                            break;
                    }
                    // Subclasses edit the DOM in place. Serializing here is what stores their
                    // results in the signature.
                    signature.Data = signatureDoc.OuterXml;
                }
                catch (System.Exception ex)
                {
                }
            }
        }

        protected abstract void CalculateStepTestResult(List<XmlElement> stepNodes);

        protected abstract void CalculateRampTestResult(XmlElement settingNode, XmlElement generalResultsNode,
                                       List<XmlElement> stepNodes);

        protected abstract void CalculateStandardSigTestResult(System.Xml.XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes);

        protected abstract void CalculateExtendedSigTestResult(System.Xml.XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes);

        protected virtual void TransformPressUnit(System.Xml.XmlDocument xmlDoc, SignatureType signatureType)
        {
            // Step and ramp documents keep their original units. Other types are converted only
            // when the unit attribute exists and is not already MPA, ignoring case.
            if (signatureType == SignatureType.StepTest || signatureType == SignatureType.RampTest)
            {
                return;
            }
            System.Xml.XmlNode pressUnitNode = xmlDoc.SelectSingleNode(DictionaryTag.PRESSURE_UNIT_ATTRIBUTE);
            if (pressUnitNode != null && !pressUnitNode.Value.Equals(MetricUnit.MPA, System.StringComparison.CurrentCultureIgnoreCase))
            {
                float factorValue = GetPressFactor(pressUnitNode.Value);

                // Transform series data
                foreach (System.Xml.XmlNode trendDataNode in xmlDoc.SelectNodes(DictionaryTag.TRENDS_DATA_ELEMENT))
                {
                    // A trailing comma is trimmed and empty entries are dropped. The rest are read
                    // as x,y pairs, so the entry count is expected to be even.
                    string[] trendDatas = trendDataNode.InnerText.TrimEnd(new char[] { ',' }).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    List<string> list = new System.Collections.Generic.List<string>();
                    for (int i = 0; i < trendDatas.Length; i += 2)
                    {
                        // Only the x value of each pair is divided. With psi, "145.03774,5"
                        // becomes "1,5".
                        float xVal = SytaNix.ToolUtility.FloatCultureParse(trendDatas[i]) / factorValue;
                        // Written with "." whatever the machine's culture, as the file's numbers are.
                        list.Add( xVal.ToString(CultureInfo.InvariantCulture));
                        float yVal = SytaNix.ToolUtility.FloatCultureParse(trendDatas[i + 1]);
                        list.Add( yVal.ToString(CultureInfo.InvariantCulture));
                    }
                    trendDataNode.InnerText = string.Join(DictionaryTag.COMMA, list.ToArray());
                }

                // Transform limit value
                System.Xml.XmlNode edLimitNode = xmlDoc.SelectSingleNode(DictionaryTag.EDLIMIT_ATTRIBUTE);
                if (edLimitNode != null)
                {
                    string edLimitStr = edLimitNode.Value;
                    // The limit is divided by the same factor as the x values, so it stays on the
                    // same scale as the converted series.
                    float edLimitValue = SytaNix.ToolUtility.FloatCultureParse(edLimitStr) / factorValue;
                    edLimitNode.Value = edLimitValue.ToString(CultureInfo.InvariantCulture);
                }

                // The unit is set last, so a document already in MPA is never divided a second
                // time.
                pressUnitNode.Value = MetricUnit.MPA;
            }
        }

        /// <summary>
        /// Returns the divisor that takes pressure values to MPA; matching ignores case. Example: 100
        /// psi with a factor of 145.03774 becomes about 0.6895 MPA. Unknown units give 1, leaving
        /// values unchanged.
        /// </summary>
        protected float GetPressFactor(string pressUnit)
        {
            float factorValue = 1f;
            if (string.Compare(pressUnit, MetricUnit.PSI, true) == 0)
            {
                factorValue = 145.03774f;
            }
            else if (string.Compare(pressUnit, MetricUnit.BAR, true) == 0)
            {
                factorValue = 10f;
            }
            return factorValue;
        }

        protected bool GetNAConditions(System.Xml.XmlNode settingNode, System.Xml.XmlNode generalResultsNode)
        {
            bool isNA = false;
            // The result is true only when averaging is set to NO, the signature-pressure
            // attribute exists and parses, and its value is below SIG_PRESION. settingNode must
            // not be null.
            System.Xml.XmlAttribute averageDataAttri = settingNode.Attributes[DictionaryTag.AVGDATA_ATTRIBUTE];
            if (averageDataAttri != null && averageDataAttri.Value ==DictionaryValue.NO)
            {
                float sigpressureValue = 0;

                averageDataAttri = settingNode.Attributes[DictionaryTag.SIGPRESSURE_ATTRIBUTE];
                if (averageDataAttri == null || !SytaNix.ToolUtility.FloatCultureParse(averageDataAttri.Value, out sigpressureValue))
                {
                    // A missing or unparsable pressure attribute counts as not N/A.
                    return isNA;
                }

                if (sigpressureValue < SignatureTestResultCalculatorUtil.SIG_PRESION)
                {
                    isNA = true;
                }
            }
            return isNA;
        }

        protected void SetResultForNA(XmlElement generalResultsElement)
        {
            if (generalResultsElement == null)
            {
                return;
            }
            // The three attributes are set to empty rather than removed, so they are still present
            // with no value.
            generalResultsElement.SetAttribute(DictionaryTag.SLIPSTICK_ATTRIBUTE, string.Empty);
            generalResultsElement.SetAttribute(DictionaryTag.PACKING_FRICTION_ATTRIBUTE, string.Empty);
            generalResultsElement.SetAttribute(DictionaryTag.LEAKAGE_CLASS_ATTRIBUTE, string.Empty);
        }
    }
}
