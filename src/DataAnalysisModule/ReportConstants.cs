/*
 * Ordered lists of property names for report output, grouped by test kind: step test summary and
 * detail, ramp test results and signature test results.
 */
namespace DataAnalysisModule
{
    public class ReportConstants
    {
        /// <summary>
        /// The fields are readonly but the arrays are not, so assigning an element changes the list
        /// for every reader.
        /// </summary>
        public static readonly string[] StepTest_ResultSummaryProperties = new string[]
		{
			"PointName",
			"TagName",
			"ProgID",
			"StepMaxError",
			"StepMinError",
			"StepAverageError",
			"TestDate",
			"TestTime",
			"Vs",
			"Ve",
			"Pss",
			"Pse",
			"Pline",
			"Te",
			"Ts"
		};

        public static readonly string[] StepTest_ResultDetailProperties = new string[]
		{
			"PointName",
			"StepAverageError",
			"PointAverageError",
			"Stage",
			"Time[1]",
			"Time[2]",
			"PointPosSet"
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
