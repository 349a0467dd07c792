/*
 * Holds one imported signature run ready for charting. The constructor parses the run's XML,
 * passes the data to a calculator, re-reads the XML, and then fills in the type, test results,
 * settings, point lines and colours from it. Point data comes from SignatureLineExtractUtil, while
 * the ChartDataSeries lists start empty and are only restyled here by the highlight methods.
 * Settings can be refreshed from the stored XML after they change, and a comparer orders entries
 * by serial number and then start time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using C1.Win.C1Chart;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;
using DataAnalysisInterface;
using SytaNix;
using System.Runtime.InteropServices;
using SytaNix.Signature;

namespace DataAnalysisModule
{
    /// <summary>
    /// SignatureResultEntry 類別用於對應匯入的Signature資料結構
    /// </summary>
    [ComVisible(true)]
    public class SignatureResultEntry
    {
        #region Constructors
        private Color defaultColor;
        private Color defaultSetPointColor;
        private List<ChartDataSeries> displayLines;
        private List<ChartDataSeries> setPointDisplayLines;
        private SignatureType signatureType;
        private string startTime;
        private DateTime startDateTime;
        private string type;
        private SignatureSource source;
        private List<PointF[]> lines;
        /// <summary>
        /// setPointLines and stepSetPointLines are only assigned for StepTest and stay null for
        /// other types.
        /// </summary>
        private List<PointF[]> setPointLines;
        private List<PointF[]> stepLines;
        private List<PointF[]> stepSetPointLines;
        private SignatureData signatureData;
        private TestResult results;
        /// <param name="data">來自DataAnalysisModule的SignatureData</param>
        /// <param name="iColorIndex">用於指定Line Color</param>
        public SignatureResultEntry(SignatureData data, int iColorIndex)
        {
            // The calculator is chosen by the data's manufacturer and device type IDs and is used
            // only for the recalculation step below.
            SignatureCalculatorManager manager = new SignatureCalculatorManager(data.ManufacturerID, data.DeviceTypeID);
            ISignatureCalculator calculator = manager.CreateCalculator();

            this.SignatureData = data;
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, XmlDocument does not fetch any external DTD or entity the
            // document refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(data.Data);

            this.Type = SignatureInformationExtractUtil.ExtractType(xmlDoc);
            // Must come after the Type assignment, because GetSignatureType compares Type against
            // known names.
            this.signatureType = GetSignatureType();

            //抽回壓力單位
            this.SignatureData.PressureUnit = SignatureInformationExtractUtil.ExtractPressUnit(xmlDoc.SelectSingleNode(ha.hm.eD()));
            // XmlStoredPressureUnitType is a static member of SignatureResultExtractUtil, so this
            // value is shared across entries rather than kept per entry.
            SignatureResultExtractUtil.XmlStoredPressureUnitType = SignatureData.PressureUnit;
            #region 使用VB計算演算法來重新計算圖資(為了因應使用則已有之檔案，一律顯示為同一策略造成的Signature Zone資料問題)
            List<SignatureData> tmpData = new List<SignatureData>();
            tmpData.Add(data);
            // The calculator gets the same SignatureData object in a one-element list. The XML is
            // then reloaded from data.Data, so every extraction below reads the data as it stands
            // after this call, while Type and the pressure unit were read before it.
            calculator.CalculationResult(tmpData);
            this.SignatureData = data;//重新調配資料…
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(data.Data);
            #endregion
            this.Results = SignatureResultExtractUtil.ExtractSignatureTestResults(xmlDoc, this.signatureType, SignatureData.PressureUnit);
            this.Source = ConversionUtil.ConvertFrom(data.ManufacturerID, data.DeviceTypeID, ha.hm.A());
            this.SettingList = SignatureInformationExtractUtil.ExtractSettings(xmlDoc);
            this.SettingList.Add(new Tuple<string, string>(SignatureInformationExtractUtil.TranslateString(ha.hm.Cr()), data.Comment));
            this.SettingListNoTranslation = SignatureInformationExtractUtil.ExtractNoTransSettings(xmlDoc);
            this.Lines = SignatureLineExtractUtil.ExtractSignatureLines(xmlDoc, this.signatureType, this.Source, SignatureData.PressureUnit);
            this.StepLines = SignatureLineExtractUtil.ExtractSignatureStepLines(xmlDoc, this.signatureType, this.Source);

            this.DisplayLines = new List<ChartDataSeries>();
            // Colours cycle by remainder over the seven entries, so index 8 gives Blue and
            // DarkBlue. The index must not be negative, because a negative remainder is not a
            // valid array index. Both arrays are field initializers, so they exist before this
            // body runs.
            this.DefaultColor = this.DefaultColors[iColorIndex % this.DefaultColors.Length];
            this.DefaultSetPointColor = this.DefaultSetPointColors[iColorIndex % this.DefaultColors.Length];
            this.StartDateTime = SignatureInformationExtractUtil.ExtractTime(xmlDoc);
            // StartTime is the DateTime's default string form, which follows the current culture,
            // and Label is built from it.
            this.StartTime = this.StartDateTime.ToString();

            this.SetPointDisplayLines = new List<ChartDataSeries>();
            // Only StepTest gets set point lines; for other types SetPointLines and
            // StepSetPointLines remain null, so callers must check before using them.
            if (this.signatureType == DataAnalysisModule.SignatureType.StepTest)
            {
                this.SetPointLines = SignatureLineExtractUtil.ExtractSetPointLines(xmlDoc, this.Source);
                this.StepSetPointLines = SignatureLineExtractUtil.ExtractSetPointStepLines(xmlDoc, this.Source);
            }
        }
        #endregion
        #region Properties
        private Color[] DefaultColors = new Color[] { Color.Red, Color.Blue, Color.Green,
                                             Color.Cyan, Color.Magenta, Color.Orange, Color.Gray };
        private Color[] DefaultSetPointColors = new Color[] { Color.DarkRed, Color.DarkBlue, Color.DarkGreen,
                                             Color.DarkCyan, Color.DarkMagenta, Color.DarkOrange, Color.DarkGray };
        public List<Tuple<string, string>> SettingList;
        public List<Tuple<string, string>> SettingListNoTranslation;
        public Color DefaultColor
        {
            get { return this.defaultColor; }
            set { this.defaultColor = value; }
        }
        public Color DefaultSetPointColor
        {
            get { return this.defaultSetPointColor; }
            set { this.defaultSetPointColor = value; }
        }
        public List<ChartDataSeries> DisplayLines
        {
            get { return this.displayLines; }
            set { this.displayLines = value; }
        }
        public List<ChartDataSeries> SetPointDisplayLines
        {
            get { return this.setPointDisplayLines; }
            set { this.setPointDisplayLines = value; }
        }
        public string Label
        {
            get { return this.SignatureData.Tag + " @" + this.StartTime; }
        }
        public string SheetName
        {
            // Serial number and type are each passed through FilterExcelSheetName on their own and
            // then joined with a space.
            get { return SignatureStringUtil.FilterExcelSheetName(this.SignatureData.SerialNumber) + " " + SignatureStringUtil.FilterExcelSheetName(this.Type); }
        }
        public SignatureType SignatureType
        {
            get { return this.signatureType; }
            set { this.signatureType = value; }
        }
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        public string ToolTip
        {
            get
            {
                // Rebuilt on every read from SettingList: the label, a ha.hm.FV() line, a Type
                // line with the mapped "UNCORRECTED" text (falling back to "Uncorrected"), and
                // then one line per setting.
                string result;
                if (!ViewDiagResult.m_TextMap.TryGetValue("UNCORRECTED", out result))
                {
                    result = "Uncorrected";
                }
                StringBuilder text = new StringBuilder();
                text.AppendFormat("{0}", this.Label);
                text.AppendLine(ha.hm.FV());
                text.AppendFormat("Type:{0}", result);
                foreach (var setting in this.SettingList)
                {
                    // Settings whose value is null, or contains "null" in any letter case, are
                    // left out; tabs become spaces so each setting stays on one line.
                    if ((setting.Item2 != null) && (setting.Item2.ToLower().IndexOf("null") < 0))
                    {
                        text.AppendFormat("\r\n{0}:{1} ", setting.Item1, setting.Item2.Replace('\t', ' '));
                    }
                }
                text.AppendLine(ha.hm.Fx());
                return text.ToString();
            }
        }
        public string StartTime
        {
            get { return this.startTime; }
            set { this.startTime = value; }
        }
        /// <summary>
        /// 增加用於SignaturePage一併移除相對應此StartTime的所有來源(比較型號，資收、接收值)。
        /// </summary>
        public DateTime StartDateTime
        {
            get { return this.startDateTime; }
            set { this.startDateTime = value; }
        }
        public SignatureSource Source
        {
            get { return this.source; }
            set { this.source = value; }
        }
        public List<PointF[]> Lines
        {
            get { return this.lines; }
            set { this.lines = value; }
        }
        public List<PointF[]> SetPointLines
        {
            get { return this.setPointLines; }
            set { this.setPointLines = value; }
        }
        public List<PointF[]> StepLines
        {
            get { return this.stepLines; }
            set { this.stepLines = value; }
        }
        public List<PointF[]> StepSetPointLines
        {
            get { return this.stepSetPointLines; }
            set { this.stepSetPointLines = value; }
        }
        public SignatureData SignatureData
        {
            get { return this.signatureData; }
            set { this.signatureData = value; }
        }
        public TestResult Results
        {
            get { return this.results; }
            set { this.results = value; }
        }
        #endregion

        #region Methods
        public void HighlightLines()
        {
            // Sets every display and set point series to thickness 4, and DeHighlightLines sets
            // them back to 2. The constructor creates both lists, so they are null only if a
            // caller assigns null through the setters.
            foreach (var seriesLine in DisplayLines)
            {
                seriesLine.LineStyle.Thickness = 4;
            }

            foreach (var setPointSeriesLine in SetPointDisplayLines)
            {
                setPointSeriesLine.LineStyle.Thickness = 4;
            }
        }

        public void DeHighlightLines()
        {
            foreach (var seriesLine in DisplayLines)
            {
                seriesLine.LineStyle.Thickness = 2;
            }

            foreach (var setPointSeriesLine in SetPointDisplayLines)
            {
                setPointSeriesLine.LineStyle.Thickness = 2;
            }
        }

        private SignatureType GetSignatureType()
        {
            // Any Type matching none of the three names, null included, falls back to
            // StandardSignatureTest.
            if(this.Type == ha.hm.Ck())
            {
                return SignatureType.StepTest;
            }
            if( this.Type == ha.hm.CL())
            {
                return SignatureType.RampTest;
            }
            if (this.Type == ha.hm.Cl())
            {
                return SignatureType.ExtendSignatureTest;
            }
            return SignatureType.StandardSignatureTest;
        }

        /// <summary>
        /// 變更Setting後重新整裡要顯示ToolTip中的資訊
        /// </summary>
        public void UpdateToopTipText()
        {
            // Re-reads SignatureData.Data and rebuilds SettingList with the comment entry
            // appended, as the constructor does; SettingListNoTranslation is not rebuilt. ToolTip
            // reads SettingList on each access, so its next read shows the new values.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(SignatureData.Data);
            this.SettingList = SignatureInformationExtractUtil.ExtractSettings(xmlDoc);
            this.SettingList.Add(new Tuple<string, string>(SignatureInformationExtractUtil.TranslateString(ha.hm.Cr()), SignatureData.Comment));
        }
        #endregion
    }
    /// <summary>
    /// EPS   主排Signature依Valve、日時排序
    /// </summary>
    public class SignatureResultEntryValveTimeComparer : IComparer<SignatureResultEntry>
    {
        #region IComparer<SignatureResultEntry> 成員

        public int Compare(SignatureResultEntry x, SignatureResultEntry y)
        {
            // String.Compare here is culture-sensitive and sorts a null serial number before any
            // string. Ties on serial number are broken by StartDateTime in ascending order, and
            // equal serial and time compare as 0.
            int valveComp = String.Compare(x.SignatureData.SerialNumber, y.SignatureData.SerialNumber);
            if (valveComp != 0)
            {
                return valveComp;
            }

            if (x.StartDateTime < y.StartDateTime)
            {
                return -1;
            }
            else if (x.StartDateTime == y.StartDateTime)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        #endregion
    }
}
