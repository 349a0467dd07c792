using System.Collections.Generic;
using System.Xml;

namespace DataAnalysisModule
{
    /// <summary>
    /// Routes each test type of the SVI1K device family to the shared calculators with the SVI1K
    /// source. The extended signature calculator has no SVI1K path; SVI1K extended signatures hold
    /// two lines like AP data and go to the AP path.
    /// </summary>
    public class SVI1KSignatureCalculator : BaseSignatureCalculator
    {
        protected override void CalculateStepTestResult(List<XmlElement> stepNodes)
        {
            StepTestResultCalculator.CalculateTestResult(stepNodes, SignatureSource.SVI1K);
        }

        protected override void CalculateRampTestResult(XmlElement settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            RampTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.SVI1K, AppConst.RampTestTestType);
        }

        protected override void CalculateStandardSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            StandardSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.SVI1K);
        }

        protected override void CalculateExtendedSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            ExtendedSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.AP);
        }
    }
}
