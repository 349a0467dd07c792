using System.Collections.Generic;
using System.Xml;

namespace DataAnalysisModule
{
    /// <summary>
    /// Routes each test type of the AP device family to the shared calculators with the AP source.
    /// An extended signature recorded as one loop (SVI2 data) goes to the SVI2 path, and its
    /// friction results are blanked when the test ran without averaging and without supply
    /// pressure.
    /// </summary>
    public class SVI2APSignatureCalculator : BaseSignatureCalculator
    {
        protected override void CalculateStepTestResult(List<XmlElement> stepNodes)
        {
            StepTestResultCalculator.CalculateTestResult(stepNodes, SignatureSource.AP);
        }

        protected override void CalculateRampTestResult(XmlElement settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            RampTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.AP, AppConst.RampTestTestType);
        }

        protected override void CalculateStandardSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            StandardSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.AP);
        }

        protected override void CalculateExtendedSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            SignatureSource source = stepNodes.Count == 1 ? SignatureSource.SVI2 : SignatureSource.AP;
            ExtendedSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, source);
            if (GetNAConditions(settingNode, generalResultsNode))
            {
                SetResultForNA(generalResultsNode);
            }
        }
    }
}
