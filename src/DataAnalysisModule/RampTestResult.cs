using System.Collections.Generic;

namespace DataAnalysisModule
{
    /// <summary>
    /// Result of a ramp test. StepResults comes first and the nine values follow in the order of
    /// ReportConstants.RampTest_ResultProperties: CalSignResultClass walks the properties in
    /// declaration order and leaves out the 5th to 7th (the step errors, which it writes per step).
    /// </summary>
    public class RampTestResult : TestResult
    {
        private List<RampTestStepResult> _stepResults = new List<RampTestStepResult>();

        public List<RampTestStepResult> StepResults
        {
            get { return _stepResults; }
            set { _stepResults = value; }
        }

        public float? RampHysteresisMax { get; set; }
        public float? RampHysteresisMin { get; set; }
        public float? RampHysteresisAverage { get; set; }
        public float? StepMaxError { get; set; }
        public float? StepMinError { get; set; }
        public float? StepAverageError { get; set; }
        public float? RampLinearityMax { get; set; }
        public float? RampLinearityMin { get; set; }
        public float? RampLinearityAverage { get; set; }
    }
}
