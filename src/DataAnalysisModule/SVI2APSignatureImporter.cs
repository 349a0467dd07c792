namespace DataAnalysisModule
{
    /// <summary>
    /// Imports signatures of the AP device family and calculates them with its calculator.
    /// </summary>
    public class SVI2APSignatureImporter : XmlSignatureImporter
    {
        public SVI2APSignatureImporter()
        {
            Calculator = new SVI2APSignatureCalculator();
        }
    }
}
