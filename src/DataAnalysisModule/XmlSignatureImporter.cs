using System.Collections.Generic;
using System.IO;
using System.Xml;
using SytaNix.Signature;

namespace DataAnalysisModule
{
    /// <summary>
    /// Reads device data in the signature XML format: either one signature document (a Data
    /// root) or any document holding Signature elements, each with its Data document, as
    /// data-manager files do. Device importers derive from it and set their calculator.
    /// </summary>
    public abstract class XmlSignatureImporter : BaseSignatureImporter
    {
        /// <summary>
        /// Reads the file at the path.
        /// </summary>
        protected override List<SignatureData> TransformFrom(string signatureDataFile)
        {
            return TransformFrom(signatureDataFile, File.ReadAllText(signatureDataFile));
        }

        /// <summary>
        /// Reads the XML content. Signatures without a tag take the tag of the device the host is
        /// connected to, and the name is kept as their file name.
        /// </summary>
        protected override List<SignatureData> TransformFrom(string signatureDataFileName, string signatureContent)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(signatureContent);
            return TransformFrom(signatureDataFileName, doc);
        }

        protected static List<SignatureData> TransformFrom(string signatureDataFileName, XmlDocument doc)
        {
            List<SignatureData> signatures = new List<SignatureData>();
            foreach (XmlNode dataNode in doc.SelectNodes("//" + TagValue.DATA_ELEMENT))
            {
                XmlNode node = dataNode.ParentNode is XmlElement ? dataNode.ParentNode : dataNode;
                SignatureData signature = SignatureInformationExtractUtil.SignatureFromXML(node);
                if (signature.Tag == null)
                {
                    signature.Tag = WelteRel.DataAnalysisCommonWebSvc.GetDeviceTagByCookie();
                }
                if (signature.Filename == null)
                {
                    signature.Filename = signatureDataFileName;
                }
                signatures.Add(signature);
            }
            return signatures;
        }
    }
}
