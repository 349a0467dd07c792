namespace DataAnalysisModule
{
    /// <summary>
    /// Imports signatures of the SVI1K device family and calculates them with its calculator.
    /// </summary>
    public class SVI1KSignatureImporter : XmlSignatureImporter
    {
        public SVI1KSignatureImporter()
        {
            Calculator = new SVI1KSignatureCalculator();
        }
    }
}
