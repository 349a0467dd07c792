using System.Collections.Generic;
using System.Xml;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// Routes each test type of the SVI3 device family to the shared calculators with the SVI3
    /// source. Extended signature data that carries a firmware version takes the travel window
    /// from its first line and goes through the firmware version path.
    /// </summary>
    public class SVI3SignatureCalculator : BaseSignatureCalculator
    {
        protected override void CalculateStepTestResult(List<XmlElement> stepNodes)
        {
            StepTestResultCalculator.CalculateTestResult(stepNodes, SignatureSource.SVI3);
        }

        protected override void CalculateRampTestResult(XmlElement settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            RampTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.SVI3, AppConst.RampTestTestType);
        }

        protected override void CalculateStandardSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            StandardSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.SVI3);
        }

        protected override void CalculateExtendedSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
        {
            float? firmware = XMLExtractUtil.ExtractFloatObjectValue(settingNode, AppConst.FirmwareVersionAttribute);
            if (firmware.HasValue && stepNodes.Count > 0)
            {
                float start = XMLExtractUtil.ExtractFloatValue(stepNodes[0], AppConst.ExSigSettingNodeStartPressureAttrName);
                float end = XMLExtractUtil.ExtractFloatObjectValue(stepNodes[0], AppConst.ExSigSettingNodeEndPressureAttrName) ?? 100f;
                ExtendedSignatureTestResultCalculator.CalculateTestResultWithFirmwareVersion(settingNode, generalResultsNode, stepNodes, start, end, (int)firmware.Value);
            }
            else
            {
                ExtendedSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.SVI3);
            }
        }
    }
}
