using System.Collections.Generic;
using DataAnalysisInterface;
using SytaNix.Signature;
using System.ComponentModel.Design;

namespace DataAnalysisModule
{
    /// <summary>
    /// Represents the base signature importer.
    /// </summary>
    public abstract class BaseSignatureImporter : ISignatureImporterCtrl
    {
        protected IResourceService m_resourceService = null;

        /// <summary>
        /// Null until a subclass assigns it; CalculationResult calls through it, so both import
        /// overloads fail if it is never set.
        /// </summary>
        private ISignatureCalculator m_calculator = null;

        protected ISignatureCalculator Calculator
        {
            get { return m_calculator; }
            set { m_calculator = value; }
        }

        /// <summary>
        /// Imports the signatures from file.
        /// </summary>
        /// <param name="signatureDataFile">The signature file path.</param>
        /// <returns>The imported signatures.</returns>
        public List<SignatureData> ImportSignatureFrom(string signatureDataFile)
        {
            // Parse first, then compute results in place, so the returned list already carries the
            // calculated values.
            var signatureList = this.TransformFrom(signatureDataFile);
            this.CalculationResult(signatureList);
            return signatureList;
        }

        /// <summary>
        /// Imports the signatures from manually selected XMLfile and readline.
        /// </summary>
        /// <param name="signatureDataFileName">Name of the signature file.</param>
        /// <param name="signatureContent">Content of the signature file.</param>
        /// <returns>The imported signatures.</returns>
        public List<SignatureData> ImportSignatureFrom(string signatureDataFileName, string signatureContent)
        {
            // Same order as the file-path overload, but the content comes from the caller instead
            // of being read from disk.
            var signatureList = this.TransformFrom(signatureDataFileName, signatureContent);
            this.CalculationResult(signatureList);
            return signatureList;
        }

        /// <summary>
        /// Transforms the signature file into data.
        /// </summary>
        /// <param name="signatureDataFile">The signature data file.</param>
        /// <returns>
        /// The transformed signatures.
        /// </returns>
        protected abstract List<SignatureData> TransformFrom(string signatureDataFile);

        /// <summary>
        /// Transforms the signature file into data.
        /// </summary>
        /// <param name="signatureDataFileName">Name of the signature data file.</param>
        /// <param name="signatureContent">Content of the signature data file.</param>
        /// <returns>
        /// The transformed signatures.
        /// </returns>
        protected abstract List<SignatureData> TransformFrom(string signatureDataFileName, string signatureContent);

        /// <summary>
        /// Assign the IP device manufacturerId, deviceTypeId and serialNumber to the corresponding signatures analyzed from IP device.
        /// </summary>
        /// <param name="signatureList">Signatures analyzed from integral pressure device</param>
        /// <param name="manufacturerId"> The IP device manufacturerId</param>
        /// <param name="deviceTypeId"> The IP device deviceTypeId</param>
        /// <param name="serialNumber"> The IP device serialNumber</param>
        public void AssignPositionerAndValveInformation(List<SignatureData> signatureList, string manufacturerId, string deviceTypeId, string serialNumber)
        {
            // Overwrites the identity fields on every entry, whatever they held after parsing; an
            // empty list leaves nothing changed.
            foreach (SignatureData signatureData in signatureList)
            {
                signatureData.ManufacturerID = manufacturerId;
                signatureData.DeviceTypeID = deviceTypeId;
                signatureData.SerialNumber = serialNumber;
            }
        }

        /// <summary>
        /// Calculation the result.
        /// </summary>
        /// <param name="signatureList">The signature list.</param>
        public void CalculationResult(List<SignatureData> signatureList)
        {
            // Results are written onto the same list objects, so the caller's list is updated and
            // nothing new is returned.
            Calculator.CalculationResult(signatureList);
        }
    }
}
