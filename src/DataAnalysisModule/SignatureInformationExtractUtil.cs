using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using SytaNix;
using SytaNix.Signature;
using WelteRel;

namespace DataAnalysisModule
{
    /// <summary>
    /// Reads the descriptive parts of a signature document (type, time, unit, settings) and turns
    /// Signature and Comment elements of data-manager and external files into objects.
    /// </summary>
    public static class SignatureInformationExtractUtil
    {
        /// <summary>
        /// The signature type (ConversionUtil.SigType_*), or null when the document has none.
        /// </summary>
        public static string ExtractType(XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.SelectSingleNode(DictionaryTag.TYPE_ATTRIBUTE);
            return node == null ? null : node.Value;
        }

        /// <summary>
        /// The creation time of the document, or DateTime.MinValue when it has none.
        /// </summary>
        public static DateTime ExtractTime(XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.SelectSingleNode(DictionaryTag.TIME_ATTRIBUTE);
            return node == null ? DateTime.MinValue : ParseTime(node.Value);
        }

        private static DateTime ParseTime(string text)
        {
            DateTime time;
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
            return time;
        }

        /// <summary>
        /// The unit named by the node's value (any case); psi when the node is missing or names
        /// another unit.
        /// </summary>
        public static EPressureUnitType ExtractPressUnit(XmlNode node)
        {
            EPressureUnitType unit;
            if (node == null || !Enum.TryParse(node.Value, true, out unit) || unit == EPressureUnitType.NotSupportTpye)
            {
                return EPressureUnitType.psi;
            }
            return unit;
        }

        /// <summary>
        /// The settings as (name translated through the text map, value).
        /// </summary>
        public static List<Tuple<string, string>> ExtractSettings(XmlDocument xmlDoc)
        {
            List<Tuple<string, string>> settings = ExtractNoTransSettings(xmlDoc);
            for (int i = 0; i < settings.Count; i++)
            {
                settings[i] = new Tuple<string, string>(TranslateString(settings[i].Item1), settings[i].Item2);
            }
            return settings;
        }

        /// <summary>
        /// The settings as (attribute name, value), in document order.
        /// </summary>
        public static List<Tuple<string, string>> ExtractNoTransSettings(XmlDocument xmlDoc)
        {
            List<Tuple<string, string>> settings = new List<Tuple<string, string>>();
            XmlNode settingNode = xmlDoc.SelectSingleNode(DictionaryTag.SETTINGS_PROPERTIES_ELEMENT);
            if (settingNode != null)
            {
                foreach (XmlAttribute attribute in settingNode.Attributes)
                {
                    settings.Add(new Tuple<string, string>(attribute.Name, attribute.Value));
                }
            }
            return settings;
        }

        /// <summary>
        /// The sample interval (s) of a trend data set; 0 when it has none.
        /// </summary>
        public static float ExtractInterval(XmlNode node)
        {
            return XMLExtractUtil.ExtractFloatValue(node, DictionaryTag.INTERVAL_ATTRIBUTE);
        }

        /// <summary>
        /// The text map's text for the key, or the key itself when the map has none.
        /// </summary>
        public static string TranslateString(string key)
        {
            string text;
            return key != null && ViewDiagResult.m_TextMap.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// A Signature element (fields as attributes or child elements, the document as its Data
        /// child) or a bare Data element (fields as its own attributes) as SignatureData. Type,
        /// time and pressure unit fall back to the document's own; a missing guid gets a new one.
        /// Returns null when there is no Data element.
        /// </summary>
        public static SignatureData SignatureFromXML(XmlNode node)
        {
            XmlNode dataNode = node.Name == SR.Strings.Data ? node : node.SelectSingleNode(SR.Strings.Data);
            if (dataNode == null)
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(dataNode.OuterXml);

            SignatureData data = new SignatureData();
            data.Data = doc.OuterXml;
            data.Guid = Field(node, nameof(SignatureData.Guid)) ?? Guid.NewGuid().ToString();
            data.Type = Field(node, SignatureDataField.Type) ?? ExtractType(doc);
            data.Tag = Field(node, SignatureDataField.Tag);
            data.SerialNumber = Field(node, SignatureDataField.SerialNumber);
            data.ManufacturerID = Field(node, SignatureDataField.ManufacturerID);
            data.DeviceTypeID = Field(node, SignatureDataField.DeviceTypeID);
            data.DeviceID = Field(node, SignatureDataField.DeviceID);
            data.Filename = Field(node, SignatureDataField.Filename);
            data.UserName = Field(node, SignatureDataField.UserName);
            string time = Field(node, SignatureDataField.CreateTime);
            data.CreateTime = time == null ? ExtractTime(doc) : ParseTime(time);
            long number;
            if (long.TryParse(Field(node, SignatureDataField.ID), out number))
            {
                data.ID = number;
            }
            if (long.TryParse(Field(node, SignatureDataField.SequencerTaskExecutionID), out number))
            {
                data.SequencerTaskExecutionID = number;
            }
            data.PressureUnit = ExtractPressUnit(doc.SelectSingleNode(DictionaryTag.PRESSURE_UNIT));
            return data;
        }

        /// <summary>
        /// A Comment element (fields as attributes, or Notes as its text) as Comment.
        /// </summary>
        public static Comment CommentFromXML(XmlNode node)
        {
            Comment comment = new Comment();
            comment.Guid = Field(node, nameof(Comment.Guid));
            comment.TestGuid = Field(node, nameof(Comment.TestGuid));
            comment.TimeStamp = Field(node, nameof(Comment.TimeStamp));
            comment.User = Field(node, nameof(Comment.User));
            comment.Type = Field(node, nameof(Comment.Type));
            comment.Notes = Field(node, nameof(Comment.Notes)) ?? node.InnerText;
            return comment;
        }

        /// <summary>
        /// The named attribute, else the text of the named child element, else null.
        /// </summary>
        private static string Field(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes[name];
            if (attribute != null)
            {
                return attribute.Value;
            }
            XmlNode child = node.SelectSingleNode(name);
            return child == null || child.Name == SR.Strings.Data ? null : child.InnerText;
        }
    }
}
