namespace DataAnalysisModule
{
    /// <summary>
    /// Attribute or column names used for reports. The strings must match the XML attribute names
    /// written by the calculator.
    /// </summary>
    public class ReportConstants
    {
        public static readonly string[] StepTest_ResultSummaryProperties = new string[]
		{
			"MaxOvershoot",
			"MinOvershoot",
			"AverageOvershoot",
			"MaxError",
			"MinError",
			"AverageError",
			"MaxT86",
			"MinT86",
			"AverageT86",
			"MaxT63",
			"MinT63",
			"AverageT63",
			"MaxTd",
			"MinTd",
			"AverageTd"
		};

        public static readonly string[] StepTest_ResultDetailProperties = new string[]
		{
			"Start",
			"End",
			"MaxOvershoot",
			"AverageError",
			"T86",
			"T63",
			"Td"
		};

        public static readonly string[] RampTest_ResultProperties = new string[]
		{
			"RampHysteresisMax",
			"RampHysteresisMin",
			"RampHysteresisAverage",
			"StepMaxError",
			"StepMinError",
			"StepAverageError",
			"RampLinearityMax",
			"RampLinearityMin",
			"RampLinearityAverage"
		};

        public static readonly string[] SigTest_ResultProperties = new string[]
		{
			"HighSpringRange",
			"LowSpringRange",
			"MaxFrictionPress",
			"MaxFriction",
			"MinFrictionPress",
			"MinFriction",
			"AverageFrictionPress",
			"AverageFriction"
		};
    }
}
