/*
 * Binds the four signature test kinds to their calculators for FVP data. Each override of
 * BaseSignatureCalculator forwards its arguments unchanged to a static calculator, tagged with
 * SignatureSource.FVP; when and in which order the overrides run is decided by the base class.
 */
using System.Collections.Generic;
using System.Xml;

namespace DataAnalysisModule
{
    public class FVPSignatureCalculator : BaseSignatureCalculator
    {
        protected override void CalculateStepTestResult(List<XmlElement> stepNodes)
	    {
            StepTestResultCalculator.CalculateTestResult(stepNodes, SignatureSource.FVP);
	    }

        protected override void CalculateRampTestResult(XmlElement settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
	    {
        // The ramp calculator also receives AppConst.RampTestTestType as its test type.
        RampTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.FVP, AppConst.RampTestTestType);
	    }

        protected override void CalculateStandardSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
	    {
            StandardSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.FVP);
	    }

        protected override void CalculateExtendedSigTestResult(XmlNode settingNode, XmlElement generalResultsNode, List<XmlElement> stepNodes)
	    {
            // Reaches the FVP branch of ExtendedSignatureTestResultCalculator, which uses Compute
            // and needs exactly two step elements.
            ExtendedSignatureTestResultCalculator.CalculateTestResult(settingNode, generalResultsNode, stepNodes, SignatureSource.FVP);
	    }
    }
}
