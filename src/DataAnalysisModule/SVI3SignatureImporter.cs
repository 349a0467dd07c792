namespace DataAnalysisModule
{
    /// <summary>
    /// Imports signatures of the SVI3 device family and calculates them with its calculator.
    /// </summary>
    public class SVI3SignatureImporter : XmlSignatureImporter
    {
        public SVI3SignatureImporter()
        {
            Calculator = new SVI3SignatureCalculator();
        }
    }
}
