using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SytaNix;
using SytaNix.Signature;
using WelteRel;

namespace DataAnalysisModule
{
    /// <summary>
    /// Imports signatures of the FVP device family, which includes external baseline files, and
    /// calculates them with the FVP calculator.
    /// </summary>
    public class FVPSignatureImporter : XmlSignatureImporter
    {
        private static readonly string[] SignatureFields = { SR.Strings.SignatureType, SR.Strings.SignatureTag, SR.Strings.SerialNumber, SR.Strings.CreateTime };

        public FVPSignatureImporter()
        {
            Calculator = new FVPSignatureCalculator();
        }

        /// <summary>
        /// Reads an XML file, or the spreadsheet kind of external baseline file (comma separated
        /// values with the SR extension, in any case): "name,value" rows give the signature fields
        /// (Type, Tag, SerialNumber, CreateTime) and the settings, "line,x,y" rows the points of
        /// each line, and other rows, such as column headers, are skipped.
        /// </summary>
        protected override List<SignatureData> TransformFrom(string signatureDataFile)
        {
            if (string.Compare(Path.GetExtension(signatureDataFile), SR.Strings.DataAnalysisChtFilter_PressureMasterNETExternalBaselineFile_Extension, true) != 0)
            {
                return base.TransformFrom(signatureDataFile);
            }
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(TagValue.DATA_ELEMENT);
            doc.AppendChild(root);
            XmlElement settings = doc.CreateElement(TagValue.SETTINGS_NAME);
            root.AppendChild(settings);
            root.AppendChild(doc.CreateElement(TagValue.GENERAL_RESULTS_NAME));
            Dictionary<string, XmlElement> lines = new Dictionary<string, XmlElement>();
            foreach (string row in File.ReadAllLines(signatureDataFile))
            {
                string[] cells = row.Split(',').Select(cell => cell.Trim()).ToArray();
                float x, y;
                if (cells.Length >= 3 && ToolUtility.FloatCultureParse(cells[1], out x) && ToolUtility.FloatCultureParse(cells[2], out y))
                {
                    XmlElement points;
                    if (!lines.TryGetValue(cells[0], out points))
                    {
                        XmlElement line = doc.CreateElement(TagValue.TREND_DATA_SET_NAME);
                        root.AppendChild(line);
                        points = doc.CreateElement(AppConst.APSignatureNodePointsNodeName);
                        line.AppendChild(points);
                        lines.Add(cells[0], points);
                    }
                    points.InnerText += (points.InnerText.Length > 0 ? DictionaryTag.COMMA : string.Empty) + cells[1] + DictionaryTag.COMMA + cells[2];
                }
                else if (cells.Length == 2 && cells[0].Length > 0)
                {
                    (SignatureFields.Contains(cells[0]) ? root : settings).SetAttribute(cells[0], cells[1]);
                }
            }
            return TransformFrom(signatureDataFile, doc);
        }
    }
}
