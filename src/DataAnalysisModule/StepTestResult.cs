using System.Collections.Generic;

namespace DataAnalysisModule
{
    /// <summary>
    /// Result of a step test: one entry per step and the maximum, minimum and average over the
    /// steps. A timing statistic is null when no step has that timing.
    /// </summary>
    public class StepTestResult : TestResult
    {
        private List<StepTestStepResult> _stepResults = new List<StepTestStepResult>();

        public List<StepTestStepResult> StepResults
        {
            get { return _stepResults; }
            set { _stepResults = value; }
        }

        public float MaxOvershoot { get; set; }
        public float MinOvershoot { get; set; }
        public float AverageOvershoot { get; set; }

        public float MaxError { get; set; }
        public float MinError { get; set; }
        public float AverageError { get; set; }

        public float? MaxT86 { get; set; }
        public float? MinT86 { get; set; }
        public float? AverageT86 { get; set; }

        public float? MaxT63 { get; set; }
        public float? MinT63 { get; set; }
        public float? AverageT63 { get; set; }

        public float? MaxTd { get; set; }
        public float? MinTd { get; set; }
        public float? AverageTd { get; set; }
    }
}
