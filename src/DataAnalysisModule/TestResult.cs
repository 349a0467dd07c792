namespace DataAnalysisModule
{
    /// <summary>
    /// Base of the result holders that SignatureResultExtractUtil builds from the attributes the
    /// calculators write into a signature.
    /// </summary>
    public class TestResult
    {
    }
}
