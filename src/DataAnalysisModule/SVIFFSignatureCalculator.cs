using System.Collections.Generic;
using System.Xml;

namespace DataAnalysisModule
{
    /// <summary>
    /// Routes each test type of the fieldbus device family to the shared calculators. Its ramp
    /// data holds up/down pairs of steps (SIG source) and its extended signature one loop (SVI2
    /// source); signature pressures recorded in a metric unit are converted first.
    /// </summary>
    public class SVIFFSignatureCalculator : BaseSignatureCalculator
    {
        protected override void CalculateStepTestResult(List<XmlElement> stepNodes)
        {
            StepTestResultCalculator.CalculateTestResult(stepNodes, SignatureSource.SVIFF);
        }

        protected override void CalculateRampTestResult(XmlElement settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            RampTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.SIG, AppConst.RampTestTestType);
        }

        protected override void CalculateStandardSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            TransformPressUnit(settingNode.OwnerDocument, SignatureType.StandardSignatureTest);
            StandardSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.SVIFF);
        }

        protected override void CalculateExtendedSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            TransformPressUnit(settingNode.OwnerDocument, SignatureType.ExtendSignatureTest);
            ExtendedSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.SVI2);
        }
    }
}
