/*
 * Declares a contract for importing signature lists from a file path or from a file name plus
 * content, receiving calculation results, and tagging signatures with manufacturer, device type
 * and serial number.
 */
using System.Collections.Generic;

using SytaNix.Signature;

namespace DataAnalysisInterface
{
    public interface ISignatureImporterCtrl
    {
        List<SignatureData> ImportSignatureFrom(string signatureDataFile);

        List<SignatureData> ImportSignatureFrom(string signatureDataFileName, string signatureContent);

        void CalculationResult(List<SignatureData> signatureList);

        void AssignPositionerAndValveInformation(List<SignatureData> signatureList, string manufacturerId, string deviceTypeId, string serialNumber);
    }
}
