/*
 * Carries the nullable results of an extended signature test, adding spring ranges and friction
 * values with their pressures to what TestResult holds; null marks a value that was not produced.
 */
namespace DataAnalysisModule
{
    public class ExtSigTestResult : TestResult
    {
        /// <summary>
        /// Sets the six friction values to null explicitly; the two spring ranges start as null
        /// because that is the default for float?.
        /// </summary>
        public ExtSigTestResult()
        {
            MinFrictionPress = null ;
            MaxFriction = AverageFriction = MinFriction = MaxFrictionPress = AverageFrictionPress = null;
        }
        public float? HighSpringRange
        {
            get;
            set;
        }

        public float? LowSpringRange
        {
            get;
            set;
        }

        public float? MaxFrictionPress
        {
            get;
            set;
        }

        public float? MaxFriction
        {
            get;
            set;
        }

        public float? MinFrictionPress
        {
            get;
            set;
        }

        public float? MinFriction
        {
            get;
            set;
        }

        public float? AverageFrictionPress
        {
            get;
            set;
        }

        public float? AverageFriction
        {
            get;
            set;
        }
    }
}
