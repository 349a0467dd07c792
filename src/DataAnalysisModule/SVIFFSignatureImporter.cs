namespace DataAnalysisModule
{
    /// <summary>
    /// Imports signatures of the fieldbus device family and calculates them with its calculator.
    /// </summary>
    public class SVIFFSignatureImporter : XmlSignatureImporter
    {
        public SVIFFSignatureImporter()
        {
            Calculator = new SVIFFSignatureCalculator();
        }
    }
}
