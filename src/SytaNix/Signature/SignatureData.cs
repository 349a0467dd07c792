using System;
using DataAnalysisModule;

namespace SytaNix.Signature
{
    /// <summary>
    /// SignatureData Class
    /// </summary>
    [Serializable]
    public class SignatureData
    {
        #region Field Info
        /// <summary>
        /// Plain backing fields behind properties. The class is Serializable, so every field is
        /// part of the serialized form.
        /// </summary>
        private long id;

        /// <summary>
        /// ID belongs to the .Net Entities design, don't remove it
        /// </summary>
        public virtual long ID
        {
            get { return id; }
            set { id = value; }
        }

        private string serialNumber;

        /// <summary>
        /// Device serial number
        /// </summary>
        public virtual string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        private string type;

        /// <summary>
        /// Signature type
        /// </summary>
        public virtual string Type
        {
            get { return type; }
            set { type = value; }
        }

        private string manufacturerID;

        /// <summary>
        /// Manufacturer ID
        /// </summary>
        public virtual string ManufacturerID
        {
            get { return manufacturerID; }
            set { manufacturerID = value; }
        }

        private string deviceTypeID;

        /// <summary>
        /// Stores model number
        /// </summary>
        public virtual string DeviceTypeID
        {
            get { return deviceTypeID; }
            set { deviceTypeID = value; }
        }

        private string deviceID;

        /// <summary>
        /// Device name like PM620, PM620T and so on
        /// </summary>
        public virtual string DeviceID
        {
            get { return deviceID; }
            set { deviceID = value; }
        }

        private string filename;

        /// <summary>
        /// Baseline/signature data file name
        ///</summary>
        public virtual string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// PressureUnit, unlike most members, is not virtual.
        /// </summary>
        private EPressureUnitType pressureUnit;
        /// <summary>
        /// Pressure unit type
        /// </summary>
        public EPressureUnitType PressureUnit
        {
            get { return pressureUnit; }
            set { pressureUnit = value; }
        }

        private DateTime createTime;

        /// <summary>
        /// Field tracks when the signature file is generated
        /// </summary>
        public virtual DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        /// <summary>
        /// Holds XML text, which tryUpdateCtrlDataBySignatureAttribute parses and rewrites in
        /// place.
        /// </summary>
        private string data;

        /// <summary>
        /// Xml formate data
        /// </summary>
        public virtual string Data
        {
            get { return data; }
            set { data = value; }
        }

        private long? sequencerTaskExecutionID;

        /// <summary>
        /// Related sequencer task id
        /// </summary>
        public virtual long? SequencerTaskExecutionID
        {
            get { return sequencerTaskExecutionID; }
            set { sequencerTaskExecutionID = value; }
        }

        private string userName;

        /// <summary>
        /// operator name getting from Windows login name
        /// </summary>
        public virtual string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private string tag;
        /// <summary>
        /// Tag belongs to the .Net Entities design, don't remove it
        /// </summary>
        public virtual string Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// Filled on import from a cached comment's Notes when its test guid matches Guid.
        /// </summary>
        private string comment;
        /// <summary>
        /// we need to display comments on the graph
        /// </summary>
        public virtual string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// Used as the key that matches imported comments to signatures. It is compared by exact
        /// string equality.
        /// </summary>
        private string guid;
        /// <summary>
        /// Signature guid
        /// </summary>
        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        #endregion
    }

    /// <summary>
    /// All database fields contained in 
    /// <see cref="SignatureData"/>
    /// </summary>
    public sealed class SignatureDataField
    {
        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public SignatureDataField() { }

        /// <summary>
        /// ID belongs to the .Net Entities design, don't remove it
        /// </summary>
        public static readonly string ID = WelteRel.SR.Strings.ID;

        /// <summary>
        /// Device serial number
        /// </summary>
        public static readonly string SerialNumber = WelteRel.SR.Strings.SerialNumber;

        /// <summary>
        /// Signature type
        /// </summary>
        public static readonly string Type = WelteRel.SR.Strings.SignatureType;

        /// <summary>
        /// Manufacturer ID
        /// </summary>
        public static readonly string ManufacturerID = WelteRel.SR.Strings.ManufacturerID;

        /// <summary>
        /// Stores model number
        /// </summary>
        public static readonly string DeviceTypeID = WelteRel.SR.Strings.DeviceTypeID;

        /// <summary>
        /// Device name like PM620, PM620T and so on
        /// </summary>
        public static readonly string DeviceID = WelteRel.SR.Strings.DeviceID;

        /// <summary>
        /// Baseline/signature data file name
        ///</summary>
        public static readonly string Filename = WelteRel.SR.Strings.Filename;

        /// <summary>
        /// Field tracks when the signature file is generated
        /// </summary>
        public static readonly string CreateTime = WelteRel.SR.Strings.CreateTime;

        /// <summary>
        /// Xml formate data
        /// </summary>
        public static readonly string Data = WelteRel.SR.Strings.Data;

        /// <summary>
        /// Related sequencer task id
        /// </summary>
        public static readonly string SequencerTaskExecutionID = WelteRel.SR.Strings.SequencerTaskExecutionID;

        /// <summary>
        /// operator name getting from Windows login name
        /// </summary>
        public static readonly string UserName = WelteRel.SR.Strings.UserName;

        /// <summary>
        /// Tag belongs to the .Net Entities design, don't remove it
        /// </summary>
        public static readonly string Tag = WelteRel.SR.Strings.SignatureTag;
    }

}
