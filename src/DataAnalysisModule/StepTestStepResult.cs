namespace DataAnalysisModule
{
    /// <summary>
    /// Result of one step of a step test. A timing the response never reached stays null.
    /// </summary>
    public class StepTestStepResult
    {
        /// <summary>Set point (%) the step starts from.</summary>
        public float Start { get; set; }

        /// <summary>Set point (%) the step ends at.</summary>
        public float End { get; set; }

        /// <summary>Overshoot past the end set point, in percent of the step size.</summary>
        public float MaxOvershoot { get; set; }

        /// <summary>Average position error (%) once the step has settled.</summary>
        public float AverageError { get; set; }

        /// <summary>Time (s) to reach 86% of the step.</summary>
        public float? T86 { get; set; }

        /// <summary>Time (s) to reach 63% of the step.</summary>
        public float? T63 { get; set; }

        /// <summary>Dead time (s) before the position starts to move.</summary>
        public float? Td { get; set; }
    }
}
