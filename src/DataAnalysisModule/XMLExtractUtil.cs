using System.Xml;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// Reads numeric attributes ("." decimal separator).
    /// </summary>
    public static class XMLExtractUtil
    {
        /// <summary>
        /// The attribute's value, or 0 when the attribute is absent or not a number.
        /// </summary>
        public static float ExtractFloatValue(XmlNode node, string name)
        {
            return ExtractFloatObjectValue(node, name).GetValueOrDefault();
        }

        /// <summary>
        /// The attribute's value, or null when the attribute is absent, empty or not a number.
        /// </summary>
        public static float? ExtractFloatObjectValue(XmlNode node, string name)
        {
            XmlAttribute attribute = node == null || node.Attributes == null ? null : node.Attributes[name];
            float value;
            if (attribute == null || !ToolUtility.FloatCultureParse(attribute.Value, out value))
            {
                return null;
            }
            return value;
        }
    }
}
