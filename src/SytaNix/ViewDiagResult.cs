/*
 * Hosts a group of signature graph controls in one user control that COM clients drive through
 * IDiagCtrl. Imported signatures are kept in id_signaturedatas, keyed by the upper-cased name of
 * the file they came from. Imports from the device, from data-manager XML and from external files
 * all end in Assign or FillSignature1, and the view is then redrawn by Refresh_ViewMode. That
 * method flattens the store into m_Signatures and hands it to each DiagCtrl that matches
 * signatureType. The controls that end up holding data are laid out in a one- or two-column table,
 * with mDiagnosticsCtrl as the fallback. Child controls raise hide, show, remove and load requests
 * through events wired in the constructor, and load requests go back to the host through the
 * IDiagCtrlEvent given to RegisterEvent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using SytaNix.Signature;
using System.Xml;
using DataAnalysisModule;
using System.Runtime.InteropServices;
using DataAnalysisInterface;
using System.IO;
using Microsoft.Win32;
using System.Reflection;

namespace SytaNix
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// control only through the interfaces it implements, such as IDiagCtrl.
    /// </summary>
    [ComVisible(true)]
    [ProgId("SytaNix.ViewDiagResult")]
    [Guid("D4C45044-958A-4BBC-9783-DD50217509EA")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ViewDiagResult : UserControl, IDiagCtrl
    {
        /// <summary>
        /// DTM Setting PressureUnit
        /// </summary>
        public static EPressureUnitType DTMSettingPressureUnitType { get; set; }

        /// <summary>
        /// Static, so one text map is shared by every instance in the process; each UpdateCtrlTexts
        /// overload replaces it and then asks all five child controls to reread their texts.
        /// </summary>
        public static Dictionary<string, string> m_TextMap = new Dictionary<string, string>();

        /// <summary>
        /// When false, ImportData keeps only signatures of the current test type; the value is also
        /// passed to every child control and to each SignatureList dialog.
        /// </summary>
        bool _enableHideAll;
        /// <summary>
        /// Host callback for load requests. It stays null until RegisterEvent, and while it is null
        /// the load handlers do nothing.
        /// </summary>
        IDiagCtrlEvent diagCtrlEvent;

        /// <summary>
        /// Field initializers have already created the five DiagCtrl instances before this body
        /// runs, so they can be wired here; InitializeComponent must come first because
        /// Refresh_ViewMode fills m_tlp_RootPanel.
        /// </summary>
        public ViewDiagResult()
        {
            InitializeComponent();
            // The pressure unit is static, so constructing a second instance resets it to psi for
            // every instance.
            DTMSettingPressureUnitType = EPressureUnitType.psi;
            // Only the four test-specific controls go into mDiagCtrls, so show-all and show-only
            // never change mDiagnosticsCtrl.
            mDiagCtrls.Add(mStepSignatureCtrl);
            mDiagCtrls.Add(mRampSignatureCtrl);
            mDiagCtrls.Add(mStandardSignatureCtrl);
            mDiagCtrls.Add(mextendSignatureCtrl);
            mStepSignatureCtrl.HideEvent += new HideEventHandler(DiagCtrlHideEvent);
            mStepSignatureCtrl.ShowOnlyEvent += new ShowOnlyEventHandler(DiagCtrlShowOnlyEvent);
            mStepSignatureCtrl.ShowAllEvent += new ShowAllEventHandler(DiagCtrlShowAllEvent);

            mRampSignatureCtrl.HideEvent += new HideEventHandler(DiagCtrlHideEvent);
            mRampSignatureCtrl.ShowOnlyEvent += new ShowOnlyEventHandler(DiagCtrlShowOnlyEvent);
            mRampSignatureCtrl.ShowAllEvent += new ShowAllEventHandler(DiagCtrlShowAllEvent);

            mStandardSignatureCtrl.HideEvent += new HideEventHandler(DiagCtrlHideEvent);
            mStandardSignatureCtrl.ShowOnlyEvent += new ShowOnlyEventHandler(DiagCtrlShowOnlyEvent);
            mStandardSignatureCtrl.ShowAllEvent += new ShowAllEventHandler(DiagCtrlShowAllEvent);

            mextendSignatureCtrl.HideEvent += new HideEventHandler(DiagCtrlHideEvent);
            mextendSignatureCtrl.ShowOnlyEvent += new ShowOnlyEventHandler(DiagCtrlShowOnlyEvent);
            mextendSignatureCtrl.ShowAllEvent += new ShowAllEventHandler(DiagCtrlShowAllEvent);

            mStepSignatureCtrl.RemoveSignatureEvent += new RemoveSignatureEventHandler(DiagCtrlRemoveSelectedEvent);
            mRampSignatureCtrl.RemoveSignatureEvent += new RemoveSignatureEventHandler(DiagCtrlRemoveSelectedEvent);
            mStandardSignatureCtrl.RemoveSignatureEvent += new RemoveSignatureEventHandler(DiagCtrlRemoveSelectedEvent);
            mextendSignatureCtrl.RemoveSignatureEvent += new RemoveSignatureEventHandler(DiagCtrlRemoveSelectedEvent);

            mStepSignatureCtrl.EmptySignatureEvent += new EmptySignatureEventHandler(DiagCtrlEmptyEvent);
            mRampSignatureCtrl.EmptySignatureEvent += new EmptySignatureEventHandler(DiagCtrlEmptyEvent);
            mStandardSignatureCtrl.EmptySignatureEvent += new EmptySignatureEventHandler(DiagCtrlEmptyEvent);
            mextendSignatureCtrl.EmptySignatureEvent += new EmptySignatureEventHandler(DiagCtrlEmptyEvent);

            mStepSignatureCtrl.LoadSignatureEvent += new LoadSignatureEventHandler(DiagCtrlLoadSignatureEvent);
            mRampSignatureCtrl.LoadSignatureEvent += new LoadSignatureEventHandler(DiagCtrlLoadSignatureEvent);
            mStandardSignatureCtrl.LoadSignatureEvent += new LoadSignatureEventHandler(DiagCtrlLoadSignatureEvent);
            mextendSignatureCtrl.LoadSignatureEvent += new LoadSignatureEventHandler(DiagCtrlLoadSignatureEvent);
            // mDiagnosticsCtrl shares the three load events with the other controls, but not the
            // hide, show, remove or empty events.
            mDiagnosticsCtrl.LoadSignatureEvent += new LoadSignatureEventHandler(DiagCtrlLoadSignatureEvent);

            mStepSignatureCtrl.LoadInternalDataEvent += new LoadInternalDataEventHandler(LoadDataManger);
            mRampSignatureCtrl.LoadInternalDataEvent += new LoadInternalDataEventHandler(LoadDataManger);
            mStandardSignatureCtrl.LoadInternalDataEvent += new LoadInternalDataEventHandler(LoadDataManger);
            mextendSignatureCtrl.LoadInternalDataEvent += new LoadInternalDataEventHandler(LoadDataManger);
            mDiagnosticsCtrl.LoadInternalDataEvent += new LoadInternalDataEventHandler(LoadDataManger);

            mStepSignatureCtrl.LoadExternalFileDataEventHandler += new LoadExternalFileDataEventHandler(LoadExternalFileData);
            mRampSignatureCtrl.LoadExternalFileDataEventHandler += new LoadExternalFileDataEventHandler(LoadExternalFileData);
            mStandardSignatureCtrl.LoadExternalFileDataEventHandler += new LoadExternalFileDataEventHandler(LoadExternalFileData);
            mextendSignatureCtrl.LoadExternalFileDataEventHandler += new LoadExternalFileDataEventHandler(LoadExternalFileData);
            mDiagnosticsCtrl.LoadExternalFileDataEventHandler += new LoadExternalFileDataEventHandler(LoadExternalFileData);

            // At this point signatureType is still ErrorTest and the store is empty, so the first
            // layout shows only mDiagnosticsCtrl.
            Refresh_ViewMode();
        }

        /// <summary>
        /// refresh graph with given pressure unit
        /// </summary>
        /// <param name="pressureUnitType"></param>
        void IDiagCtrl.RefreshGraphicsByPressureUnit(EPressureUnitType pressureUnitType)
        {
            // Only the shared unit changes; the redraw reloads all current signatures so the
            // graphs pick up the new unit.
            DTMSettingPressureUnitType = pressureUnitType;
            Refresh_ViewMode();
        }

        void IDiagCtrl.SetThresholdForExtSig(string threshold)
        {
            DataAnalysisConfig dataconfig = new DataAnalysisConfig();
            // The configured threshold seeds percent; text that is no number keeps it.
            int percent = (int)ToolUtility.FloatCultureParse(dataconfig.getThreshold());
            // The parameter wins only when it is a whole number. For example, "80" sets the
            // percentage to 80, while "7.5" or null keeps the configured value with any fraction
            // cut off by the int cast.
            int parsed;
            if (int.TryParse(threshold, out parsed))
            {
                percent = parsed;
            }
            // This is a static field on the calculator, so the threshold applies process-wide and
            // not only to this control.
            ExtendedSignatureTestResultCalculator.THRESHOLDPERCENTAGE = percent;
        }

        void IDiagCtrl.SetMenuItemState(string tag, string subMenu, bool bEnable)
        {
            // The call goes to all five child controls, so one tag and submenu pair is switched
            // the same way everywhere.
            mStandardSignatureCtrl.SetMenuItemState(tag, subMenu, bEnable);
            mextendSignatureCtrl.SetMenuItemState(tag, subMenu, bEnable);
            mStepSignatureCtrl.SetMenuItemState(tag, subMenu, bEnable);
            mRampSignatureCtrl.SetMenuItemState(tag, subMenu, bEnable);
            mDiagnosticsCtrl.SetMenuItemState(tag, subMenu, bEnable);
        }

        void IDiagCtrl.Initialize(SignatureType type, EPressureUnitType pressureUnitType, bool enableHideAll)
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            // signatureType selects which of the four signature controls Refresh_ViewMode may
            // show. The default ErrorTest matches none of them.
            signatureType = type;
            DTMSettingPressureUnitType = pressureUnitType;
            _enableHideAll = enableHideAll;
            mStandardSignatureCtrl.Initialize(enableHideAll);
            mextendSignatureCtrl.Initialize(enableHideAll);
            mStepSignatureCtrl.Initialize(enableHideAll);
            mRampSignatureCtrl.Initialize(enableHideAll);
            mDiagnosticsCtrl.Initialize(enableHideAll);
            // mDiagnosticsCtrl is shaped for the requested type because it is the control shown
            // whenever no signature control has data.
            mDiagnosticsCtrl.MakeDefaultUI(signatureType);
            // This subscription is added on every call, unlike the constructor wiring, which runs
            // once.
            mDiagnosticsCtrl.ShowAllGraphDelegate += new ShowAllGraphEventHandler(DiagCtrlShowAllEvent);
            Refresh_ViewMode();
        }

        /// <summary>
        /// UpdateCtrlTexts
        /// </summary>
        /// <param name="textMap">Text map</param>
        void IDiagCtrl.UpdateCtrlTexts(string textMap)
        {
            // The host sends the texts as one compressed string. ToolUtility.DecompressionString
            // turns it into the shared dictionary before the children refresh.
            m_TextMap = ToolUtility.DecompressionString(textMap);
            RefreshTexts();
        }

        /// <summary>
        /// GetSignatureType
        /// </summary>
        /// <returns>Signature Type</returns>
        SignatureType IDiagCtrl.GetSignatureType()
        {
            // Returns the type last set by Initialize or DisplayDataManagementTest, or ErrorTest
            // if neither has run.
            return signatureType;
        }

        /// <summary>
        /// ImportBaselineData
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="manufacturerID">manufacturer ID</param>
        /// <param name="deviceTypeID">device type ID</param>
        /// <param name="serialNumber">serial number</param>
        /// <param name="pressureUnitType">pressure unit</param>
        void IDiagCtrl.ImportBaselineData(string fileName, string manufacturerID, string deviceTypeID, string serialNumber, string pressureUnitType)
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            //check what kind of data formatted comes
            ImporterManager imoManager = new ImporterManager(manufacturerID, deviceTypeID);

            // The importer is chosen from the manufacturer and device type. When none is available
            // nothing is stored, but the view is still refreshed.
            ISignatureImporterCtrl importer = imoManager.CreateImporter();
            if (importer != null)
            {
                // The device tag comes from the common web service and the serial number is passed
                // through. An empty or null result returns early, without a redraw.
                List<SignatureData> signatureDatas = importer.ImportSignatureFrom(WelteRel.DataAnalysisCommonWebSvc.GetDeviceTagByCookie(), serialNumber);
                if (signatureDatas == null || signatureDatas.Count == 0)
                {
                    return;
                }
                foreach (var item in signatureDatas)
                {
                    // Each imported item is stamped with the caller's manufacturer and device
                    // type, and a missing serial number is filled with the device name.
                    item.ManufacturerID = manufacturerID;
                    item.DeviceTypeID = deviceTypeID;
                    if (item.SerialNumber == null)
                    {
                        item.SerialNumber= WelteRel.DataAnalysisCommonWebSvc.GetDeviceName();
                    }
                }
                // FillSignature1 merges these with anything already stored under the same file
                // name instead of replacing it.
                FillSignature1(fileName, signatureDatas);
            }
            Refresh_ViewMode();
        }

        /// <summary>
        /// ImportData
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="manufacturerID">manufacturer id</param>
        /// <param name="deviceTypeID">device type id</param>
        /// <param name="pressureUnitType">pressure unit type</param>
        void IDiagCtrl.ImportData(string fileName, string manufacturerID, string deviceTypeID, string pressureUnitType)
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            //check what kind of data formatted comes
            ImporterManager imoManager = new ImporterManager(manufacturerID, deviceTypeID);

            ISignatureImporterCtrl importer = imoManager.CreateImporter();
            if (importer != null)
            {
                // Same flow as ImportBaselineData, except that the third argument passed to the
                // importer is the pressure unit string.
                List<SignatureData> signatureDatas = importer.ImportSignatureFrom(WelteRel.DataAnalysisCommonWebSvc.GetDeviceTagByCookie(), pressureUnitType);
                if (signatureDatas == null || signatureDatas.Count == 0)
                {
                    return;
                }
                if (!_enableHideAll)
                {
                    // Signatures whose Type string differs from the current signatureType are
                    // dropped. For example, with StepTest active, a ramp signature in the same
                    // import is discarded.
                    string testType = ConversionUtil.ConvertToTestTypeString(signatureType);
                    signatureDatas.RemoveAll(delegate(SignatureData item)
                    {
                        return item.Type != testType;
                    });
                }
                foreach (var item in signatureDatas)
                {
                    item.ManufacturerID = manufacturerID;
                    item.DeviceTypeID = deviceTypeID;
                    if (item.SerialNumber == null)
                    {
                        item.SerialNumber = WelteRel.DataAnalysisCommonWebSvc.GetDeviceName();
                    }
                }
                FillSignature1(fileName, signatureDatas);
            }
            Refresh_ViewMode();
        }

        /// <summary>
        /// Clear Data
        /// </summary>
        void IDiagCtrl.ClearData()
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            // Every file's entry is dropped, so the following redraw falls back to the single
            // mDiagnosticsCtrl panel.
            id_signaturedatas.Clear();
            Refresh_ViewMode();
        }

        void IDiagCtrl.RegisterEvent(IDiagCtrlEvent diagCtrlEvent)
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            // Replaces any earlier handler; only the latest one receives load requests.
            this.diagCtrlEvent = diagCtrlEvent;
        }

        void IDiagCtrl.SetComment(string comment)
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            try
            {
                // m_Signatures is the flat list built at the last redraw, so the comment lands on
                // its first entry. With no signatures the call does nothing.
                if (m_Signatures != null && m_Signatures.Count > 0)
                {
                    m_Signatures[0].Comment = comment;
                    Refresh_ViewMode();
                }
            }
            catch (Exception)
            {
                // Any exception while setting the comment or redrawing ends here as a message box;
                // nothing is rethrown to the caller.
                MessageBox.Show(WelteRel.SR.Strings.DataAnalysisChtMessageBox_AddCommentFailed);
                return;
            }
        }

        void IDiagCtrl.SetDataManagerFile(string fileName)
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            try
            {
                List<SignatureData> importedSignatures = new List<SignatureData>();

                Dictionary<string, Comment> commentCache = new Dictionary<string, Comment>();

                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops XmlDocument from fetching external DTDs or entities
                // while loading the file.
                doc.XmlResolver = null;
                doc.Load(fileName); 
                XmlNodeList signaturesNodeList = doc.SelectNodes(SignatureCommonData.XmlPath_Signature);
                XmlNodeList commentNodeList = doc.SelectNodes(SignatureCommonData.XmlPath_Comment);
                foreach (XmlNode commentNode in commentNodeList)
                {
                    Comment comment = SignatureInformationExtractUtil.CommentFromXML(commentNode);
                    // Comments without a test guid, or carrying the default guid, are not attached
                    // to any signature. A second comment with the same guid makes Dictionary.Add
                    // throw, which ends in the open-failed message.
                    if (comment.TestGuid != null && !comment.TestGuid.Equals(WelteRel.DataAnalysisCommonWebSvc.DefaultGuid))
                    {
                        commentCache.Add(comment.TestGuid, comment);
                    }
                }
    
                foreach (XmlNode node in signaturesNodeList)
                {
                    SignatureData signatureData = SignatureInformationExtractUtil.SignatureFromXML(node);
                    // Comments are matched to signatures by guid. A signature with a null Guid
                    // makes ContainsKey throw, which is also caught below.
                    if (commentCache.ContainsKey(signatureData.Guid))
                    {
                        signatureData.Comment = commentCache[signatureData.Guid].Notes;
                    }
                    importedSignatures.Add(signatureData);
                }
                // The dialog sees both the newly read signatures and those already stored for this
                // file name. Cancelling leaves the store unchanged.
                List<SignatureData> currentSignatures = GetSignaturesByManufactDeviceName(fileName);
                SignatureList signatureList = new SignatureList(importedSignatures, currentSignatures, _enableHideAll,signatureType);
                if (signatureList.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // Assign replaces, not merges, this file's entry with the imported list as it
                // stands after the dialog closes.
                Assign(fileName, importedSignatures);
                Refresh_ViewMode();
            }
            catch (Exception)
            {
                MessageBox.Show(WelteRel.SR.Strings.DataAnalysisChtMessageBox_OpenDataMangerFileFailed);
                return;
            }
        }
        #region ActiveX register functions
        #region ActiveXComfunction
        [ComRegisterFunction()]
        public static new void RegisterClass(string key)
        {
            StringBuilder sb = new StringBuilder(key);
            // The registration key arrives as a full path; removing the HKEY_CLASSES_ROOT\ prefix
            // makes it relative to Registry.ClassesRoot.
            sb.Replace(@"HKEY_CLASSES_ROOT\", @"");
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);


            // A Control subkey under the class key is the usual COM marker that the class is an
            // ActiveX control. It is created, then reopened for writing.
            RegistryKey subKey = rk.CreateSubKey("Control");
            subKey.Close();


            RegistryKey ctrl = rk.OpenSubKey("Control",true);
            // CodeBase records where the executing assembly was loaded from.
            ctrl.SetValue("CodeBase", System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            ctrl.Close();


            rk.Close();
        }

        [ComUnregisterFunction()]
        public static new void UnregisterClass(string key)
        {
            // Builds the same relative key as RegisterClass so that the entries it added can be
            // removed.
            StringBuilder sb = new StringBuilder(key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", @"");
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // The false argument means a missing Control subkey does not throw.
            rk.DeleteSubKey("Control", false);
            rk.OpenSubKey("Control", true);
            rk.DeleteSubKey("CodeBase", false);

            rk.Close();
        }
        #endregion
        #region Users methods
        /// <summary>
        /// Managed counterpart of IDiagCtrl.UpdateCtrlTexts that takes an already built map instead
        /// of a compressed string.
        /// </summary>
        public void UpdateCtrlTexts(Dictionary<string, string> textMap)
        {
            m_TextMap = textMap;
            RefreshTexts();
        }

        /// <summary>
        /// RefreshTexts
        /// </summary>
        private void RefreshTexts()
        {
            CommonHelper.SetCurrentThreadCultureInfo();

            mDiagnosticsCtrl.UpdateCtrlTexts();
            mStepSignatureCtrl.UpdateCtrlTexts();
            mRampSignatureCtrl.UpdateCtrlTexts();
            mStandardSignatureCtrl.UpdateCtrlTexts();
            mextendSignatureCtrl.UpdateCtrlTexts();
        }

        private bool tryUpdateCtrlDataBySignatureAttribute(SignatureData data, string attribute)
        {
            // The attribute string alternates names and values separated by '('. For example,
            // "a(1(b(2" splits into four parts and gives the attributes a="1" and b="2".
            string[] parameters = attribute.Split(new char[] { '(' });
            // An odd number of parts would leave a name without a value, so the data is left
            // untouched and false is returned.
            if (parameters.Count() % 2 != 0)
            {
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(data.Data);
            XmlNode parentNode = doc.SelectSingleNode(SignatureCommonData.XPath_Signature);
            // The old attribute element is removed and a new, empty one is appended, so any
            // attributes not named in the string are lost.
            parentNode.RemoveChild(parentNode.SelectSingleNode(SignatureCommonData.XPath_SignatureAttribute));
            XmlElement attributeEle = doc.CreateElement(SignatureCommonData.XPath_SignatureAttribute);
            parentNode.AppendChild(attributeEle);
            for (int i = 0; i < parameters.Count(); i+=2 )
            {
                attributeEle.SetAttribute(parameters[i], parameters[i + 1]);
            }
            // The rewritten XML is stored back into the same SignatureData object, so every list
            // that holds it sees the change.
            data.Data = doc.InnerXml;
            return true;
        }
        public void DisableRightClickMenu(List<string> itemsTag)
        {
            // The same tag list is disabled in all five child controls.
            mDiagnosticsCtrl.DisableRightClickMenu(itemsTag);
            mStepSignatureCtrl.DisableRightClickMenu(itemsTag);
            mRampSignatureCtrl.DisableRightClickMenu(itemsTag);
            mStandardSignatureCtrl.DisableRightClickMenu(itemsTag);
            mextendSignatureCtrl.DisableRightClickMenu(itemsTag);
        }
        #endregion
        #endregion
        #region Event handler
        /// <summary>
        /// Diagnostic graph and data DiagCtrlHideEvent
        /// </summary>
        private void DiagCtrlHideEvent()
        {
            // The hiding control has already raised the event; the redraw rebuilds the layout from
            // each control's current state.
            Refresh_ViewMode();
        }

        /// <summary>
        /// DiagCtrlShowAllEvent
        /// </summary>
        private void DiagCtrlShowAllEvent()
        {
            foreach (var item in mDiagCtrls)
            {
                // Turns display back on for all four signature controls before the redraw.
                item.DisplaySignature = true;
            }
            Refresh_ViewMode();
        }

        /// <summary>
        /// DiagCtrlShowOnlyEvent
        /// </summary>
        private void DiagCtrlShowOnlyEvent(DiagCtrl diagCtrl)
        {
            foreach (var item in mDiagCtrls)
            {
                // Controls are compared by reference, so only the control that raised the event
                // keeps displaying its signatures.
                if (item == diagCtrl)
                {
                    item.DisplaySignature = true;
                }
                else
                {
                    item.DisplaySignature = false;
                }
            }
            Refresh_ViewMode();
        }

        /// <summary>
        /// Refresh ViewMode
        /// </summary>
        private void Refresh_ViewMode()
        {
            // The layout is rebuilt from scratch on every call. Both the list of shown controls
            // and the table's children are cleared first.
            m_Ctrls.Clear();
            this.m_tlp_RootPanel.Controls.Clear();
            // A fresh flat copy of every stored list, so m_Signatures never shares a list object
            // with the store after a redraw.
            m_Signatures = GetCurrentAppSignatureList();
            if (m_Signatures.Count > 0)
            {
                // ViewDiagResDiagnostics enables all four controls, while
                // ViewDiagResEntryLevelDiagnostics enables only step and ramp. The order here also
                // sets the order of the panels.
                if (signatureType == SignatureType.StandardSignatureTest ||
                    signatureType == SignatureType.ViewDiagResDiagnostics)
                {
                    mStandardSignatureCtrl.LoadData(m_Signatures);
                    // A control is laid out only if LoadData found signatures it can draw, so a
                    // type with no matching data takes no space.
                    if (mStandardSignatureCtrl.ContainsSignature)
                    {
                        m_Ctrls.Add(mStandardSignatureCtrl);
                        mStandardSignatureCtrl.UpdateAxisXYTextByCurDisplaySignatureType();
                    }

                }

                if (signatureType == SignatureType.ExtendSignatureTest ||
                    signatureType == SignatureType.ViewDiagResDiagnostics)
                {
                    mextendSignatureCtrl.LoadData(m_Signatures);
                    if (mextendSignatureCtrl.ContainsSignature)
                    {
                        m_Ctrls.Add(mextendSignatureCtrl);
                        mextendSignatureCtrl.UpdateAxisXYTextByCurDisplaySignatureType();
                    }
                }

                if (signatureType == SignatureType.StepTest ||
                    signatureType == SignatureType.ViewDiagResDiagnostics ||
                    signatureType == SignatureType.ViewDiagResEntryLevelDiagnostics)
                {
                    mStepSignatureCtrl.LoadData(m_Signatures);
                    if (mStepSignatureCtrl.ContainsSignature)
                    {
                        m_Ctrls.Add(mStepSignatureCtrl);
                        mStepSignatureCtrl.UpdateAxisXYTextByCurDisplaySignatureType();
                    }
                }

                if (signatureType == SignatureType.RampTest ||
                    signatureType == SignatureType.ViewDiagResDiagnostics ||
                    signatureType == SignatureType.ViewDiagResEntryLevelDiagnostics)
                {
                    mRampSignatureCtrl.LoadData(m_Signatures);
                    if (mRampSignatureCtrl.ContainsSignature)
                    {
                        m_Ctrls.Add(mRampSignatureCtrl);
                        mRampSignatureCtrl.UpdateAxisXYTextByCurDisplaySignatureType();
                    }
                }
            }

            // With nothing to draw, for example after ClearData or before any import,
            // mDiagnosticsCtrl fills the whole view.
            if (m_Ctrls.Count == 0)
            {
                mDiagnosticsCtrl.UpdateAxisXYTextByCurDisplaySignatureType();
                m_Ctrls.Add(mDiagnosticsCtrl);
            }

            // At most four controls can be added, so the count is 1 to 4. An odd count uses one
            // column and an even count uses two: 1 gives 1x1, 3 gives three rows, 2 gives 2x1 and
            // 4 gives 2x2.
            if (m_Ctrls.Count % 2 == 1)
            {
                this.m_tlp_RootPanel.ColumnCount = 1;
                this.m_tlp_RootPanel.ColumnStyles.Clear();
                this.m_tlp_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                if (m_Ctrls.Count == 1)
                {
                    this.m_tlp_RootPanel.RowCount = 1;
                    this.m_tlp_RootPanel.RowStyles.Clear();
                    this.m_tlp_RootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));                    
                }
                else
                {
                    this.m_tlp_RootPanel.RowCount = 3;
                    this.m_tlp_RootPanel.RowStyles.Clear();
                    this.m_tlp_RootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
                    this.m_tlp_RootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 43F));
                    this.m_tlp_RootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
                }
            }
            else
            {
                this.m_tlp_RootPanel.ColumnCount = 2;
                this.m_tlp_RootPanel.ColumnStyles.Clear();
                this.m_tlp_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                this.m_tlp_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                if (m_Ctrls.Count == 2)
                {
                    this.m_tlp_RootPanel.RowCount = 1;
                    this.m_tlp_RootPanel.RowStyles.Clear();
                    this.m_tlp_RootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                }
                else
                {
                    this.m_tlp_RootPanel.RowCount = 2;
                    this.m_tlp_RootPanel.RowStyles.Clear();
                    this.m_tlp_RootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                    this.m_tlp_RootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                }
            }
            // Controls go in left to right and then down. With four controls the cells are (0,0),
            // (1,0), (0,1), (1,1); with one column each control takes the next row.
            int row = 0;
            int column = 0;
            foreach (var item in m_Ctrls)
            {
                item.Dock = DockStyle.Fill;
                this.m_tlp_RootPanel.Controls.Add(item, column, row);
                if (m_tlp_RootPanel.ColumnCount == 2)
                {
                    if (column == 0)
                    {
                        column++;
                    }
                    else 
                    {
                        row++;
                        column = 0;
                    }
                }
                else
                {
                    row++;
                }
            }
        }

        /// <summary>
        /// DiagCtrlEmptyEvent
        /// </summary>
        private void DiagCtrlEmptyEvent()
        {
            Refresh_ViewMode();
        }

        /// <summary>
        /// DiagCtrlRemoveSelectedEvent
        /// </summary>
        /// <param name="result"></param>
        private void DiagCtrlRemoveSelectedEvent(SignatureResultEntry result)
        {
            // The signature is removed from the store before the redraw, so it is gone from the
            // rebuilt m_Signatures.
            RemoveSignatureResult(result);
            Refresh_ViewMode();
        }

        /// <summary>
        /// Load signature EventHandler
        /// </summary>
        /// <param name="type">signature type<see cref="LoadSignatureType"/></param>
        void DiagCtrlLoadSignatureEvent(LoadSignatureType type)
        {
            // The load itself is left to the host; without a registered handler the request is
            // silently ignored.
            if (diagCtrlEvent != null)
            {
                diagCtrlEvent.LoadFromDevice(type);
            }
        }

        /// <summary>
        /// LoadDataManger
        /// </summary>
        private void LoadDataManger()
        {
            // Reading a data-manager file is done by the host, which is expected to call back into
            // SetDataManagerFile.
            if (diagCtrlEvent != null)
            {
                diagCtrlEvent.LoadDataManagerFile();
            }
        }

        /// <summary>
        /// Load from external data file
        /// </summary>
        private void LoadExternalFileData()
        {
            CommonHelper.SetCurrentThreadCultureInfo();

            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = WelteRel.SR.Strings.DataAnalysisChtFilter_PressureMasterNETExternalBaselineFiles;
            openFileDlg.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            openFileDlg.RestoreDirectory = true;
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = openFileDlg.FileName;

                string extention = System.IO.Path.GetExtension(fileName);
                List<SignatureData> signatureDatas;

                // The extension test ignores case. Any extension other than the configured one goes
                // through the XML importer.
                if (string.Compare(extention, WelteRel.SR.Strings.DataAnalysisChtFilter_PressureMasterNETExternalBaselineFile_Extension, true) == 0)
                {
                    // A null result means a failed import or a cancelled selection dialog; the
                    // method then returns without a redraw.
                    signatureDatas = TryImportDataFromExcel(fileName);
                }
                else
                {
                    // Unlike the other branch, XML errors are not caught here and escape from this
                    // event handler.
                    signatureDatas = TryImportDataFromXml(fileName);
                }

                if (signatureDatas == null)
                {
                    return;
                }
                foreach (var item in signatureDatas)
                {
                    // These items are the same objects just stored by Assign, so the stamped
                    // manufacturer, device type and serial number show in the store.
                    item.ManufacturerID = WelteRel.SR.Strings.DataAnalysisChtManufacture;
                    // The extension test is repeated: files with the configured extension get one
                    // device type and all other files get the other.
                    item.DeviceTypeID = string.Compare(extention, WelteRel.SR.Strings.DataAnalysisChtFilter_PressureMasterNETExternalBaselineFile_Extension, true) == 0 ?
                        WelteRel.SR.Strings.DataAnalysisChtDeviceType_PM620 :
                        WelteRel.SR.Strings.DataAnalysisChtDeviceType_PM620T;
                    if (item.SerialNumber == null)
                    {
                        item.SerialNumber= WelteRel.DataAnalysisCommonWebSvc.GetDeviceName();
                    }
                }
                Refresh_ViewMode();
            }
        }

        /// <summary>
        /// Try import data from excel
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private List<SignatureData> TryImportDataFromExcel(string fileName)
        {
            // Every failure, including a failing importer or dialog, is swallowed and reported as
            // null, so the caller does nothing.
            try
            {
                List<SignatureData> datas = null;
                ImporterManager manager = new ImporterManager(WelteRel.SR.Strings.DataAnalysisChtManufacture,
                    WelteRel.SR.Strings.DataAnalysisChtDeviceType_PM620);
                ISignatureImporterCtrl importer = manager.CreateImporter();
                if (importer != null)
                {
                    // datas stays null when no importer is available for the fixed manufacturer
                    // and device type.
                    datas = importer.ImportSignatureFrom(fileName);
                }
                //get current signatures
                List<SignatureData> currentSignatures = GetSignaturesByManufactDeviceName(fileName);
                // The selection dialog compares the file's signatures with those already stored
                // under the same file name; anything but OK discards the import.
                SignatureList signatureList = new SignatureList(datas, currentSignatures, _enableHideAll, signatureType);
                if (signatureList.ShowDialog(this) != DialogResult.OK)
                {
                    return null;
                }
                Assign(fileName, datas);
                return datas;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Try import data from xml
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private List<SignatureData> TryImportDataFromXml(string fileName)
        {
            List<SignatureData> importedSignatures = new List<SignatureData>();
            
            Dictionary<string, Comment> commentCache = new Dictionary<string, Comment>();

            XmlDocument doc = new XmlDocument();
            // External entities and DTDs are not resolved while loading this file.
            doc.XmlResolver = null;
            doc.Load(fileName);
            // External files use their own signature XPath, but comments are read with the same
            // path as data-manager files.
            XmlNodeList signaturesNodeList = doc.SelectNodes(SignatureCommonData.XmlPath_ExternalSignature);
            XmlNodeList commentNodeList = doc.SelectNodes(SignatureCommonData.XmlPath_Comment);
            if (commentNodeList.Count > 0)
            {
                foreach (XmlNode commentNode in commentNodeList)
                {
                    Comment comment = SignatureInformationExtractUtil.CommentFromXML(commentNode);
                    // Null comments, comments without a guid and comments with the default guid
                    // are skipped. A duplicate guid makes Dictionary.Add throw out of this method.
                    if (comment != null && comment.TestGuid != null && !comment.TestGuid.Equals(WelteRel.DataAnalysisCommonWebSvc.DefaultGuid))
                    {
                        commentCache.Add(comment.TestGuid, comment);
                    }
                }
            }
            if (signaturesNodeList.Count > 0)
            {
                foreach (XmlNode node in signaturesNodeList)
                {
                    SignatureData signatureData = SignatureInformationExtractUtil.SignatureFromXML(node);
                    // Nodes that SignatureFromXML cannot turn into a signature are skipped instead
                    // of failing the whole file.
                    if (signatureData != null)
                    {
                        if (commentCache.ContainsKey(signatureData.Guid))
                        {
                            signatureData.Comment = commentCache[signatureData.Guid].Notes;
                        }
                        importedSignatures.Add(signatureData);
                    }
                }
            }
            List<SignatureData> currentSignatures = GetSignaturesByManufactDeviceName(fileName);
            SignatureList signatureList = new SignatureList(importedSignatures, currentSignatures, _enableHideAll,  signatureType);
            if (signatureList.ShowDialog(this) != DialogResult.OK)
            {
                return null;
            }
            // On OK the file's entry is replaced by the imported list, and that same list object
            // is returned to the caller.
            Assign(fileName, importedSignatures);
            return importedSignatures;
        }

        /// <summary>
        /// Fill signature1
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="datas"></param>
        private void FillSignature1(string fileName, List<SignatureData> datas)
        {
            // A null list leaves the store unchanged.
            if (datas == null)
            {
                return;
            }
            // Already stored signatures for this file are appended after the new ones. For
            // example, stored [A, B] plus imported [C] becomes [C, A, B].
            if (GetSignaturesByManufactDeviceName(fileName) != null)
            {
                datas.AddRange(GetSignaturesByManufactDeviceName(fileName));
            }
            // The merged list, which is the caller's own list object, becomes the file's entry.
            // Upper-casing makes file names that differ only in case share one entry.
            id_signaturedatas[fileName.ToUpper()] = datas;
        }

        /// <summary>
        /// Assign
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="datas"></param>
        private void Assign(string fileName, List<SignatureData> datas)
        {
            // Replaces any earlier list for this file without merging; compare FillSignature1.
            id_signaturedatas[fileName.ToUpper()] = datas;
        }

        /// <summary>
        /// Get Signatures By Manufacturer And DeviceName
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private List<SignatureData> GetSignaturesByManufactDeviceName(string fileName)
        {
            List<SignatureData> datas;
            // A missing key leaves datas null, so callers get null rather than an empty list for
            // unknown files.
            id_signaturedatas.TryGetValue(fileName.ToUpper(), out datas);
            return datas;
        }

        /// <summary>
        /// Get Current AppSignature List
        /// </summary>
        /// <returns></returns>
        private List<SignatureData> GetCurrentAppSignatureList()
        {
            // Entries with a null list are skipped; the result is always a new list, empty when
            // nothing is stored.
            List<SignatureData> returnSigs = new List<SignatureData>();
            foreach (var item in id_signaturedatas)
            {
                if (item.Value != null)
                {
                    returnSigs.AddRange(item.Value);
                }
            }
            return returnSigs;
        }

        /// <summary>
        /// only for data management 
        /// </summary>
        /// <param name="pressureUnitType"></param>
        /// <param name="test"></param>
        public void DisplayDataManagementTest(EPressureUnitType pressureUnitType, SignatureData test)
        {
            // The pressure unit is static, so this also changes the unit used by every other
            // instance.
            DTMSettingPressureUnitType = pressureUnitType;
            // The test's own Type decides signatureType, and so decides which panel can show it.
            signatureType = ConversionUtil.ConvertFromType(test.Type);
            m_Signatures = new List<SignatureData>();
            m_Signatures.Add(test);
            // The single test is stored under a fixed data-manager key and replaces any earlier
            // test there, while other files' entries stay.
            Assign(WelteRel.SR.Strings.DataAnalysisChtDataManagerDataFile, m_Signatures);
            Refresh_ViewMode();
        }

        /// <summary>
        /// SignatureData does not override Equals, so List.Remove matches the entry's exact object,
        /// not an equal copy.
        /// </summary>
        private void RemoveSignatureResult(SignatureResultEntry entry)
        {
            string key = null;
            foreach (KeyValuePair<string, List<SignatureData>> item in id_signaturedatas)
            {
                // The entry leaves the first list that holds it. When that list becomes empty, its
                // key is removed from the dictionary.
                if (item.Value != null && item.Value.Remove(entry.SignatureData))
                {
                    if (item.Value.Count == 0)
                    {
                        key = item.Key;
                        break;
                    }
                    break;
                }

            }
            // The key is removed only after the loop ends, because changing a Dictionary while
            // enumerating it throws InvalidOperationException.
            if (key != null)
            {
                id_signaturedatas.Remove(key);
            }
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not from a
            // finalizer; the base call disposes the control itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tlp_RootPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // m_tlp_RootPanel
            // 
            this.m_tlp_RootPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_tlp_RootPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_tlp_RootPanel.ColumnCount = 1;
            this.m_tlp_RootPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp_RootPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlp_RootPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlp_RootPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tlp_RootPanel.Name = "m_tlp_RootPanel";
            this.m_tlp_RootPanel.RowCount = 1;
            this.m_tlp_RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp_RootPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlp_RootPanel.Size = new System.Drawing.Size(600, 600);
            this.m_tlp_RootPanel.TabIndex = 0;
            // 
            // ViewDiagResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_tlp_RootPanel);
            this.Name = "ViewDiagResult";
            this.Size = new System.Drawing.Size(600, 600);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Flat snapshot of all stored signatures, rebuilt by each redraw; SetComment edits its
        /// first entry.
        /// </summary>
        private List<SignatureData> m_Signatures = new List<SignatureData>();
        
        /// <summary>
        /// Upper-cased file name to the signatures loaded from that file. Null values are tolerated
        /// by every reader in this class.
        /// </summary>
        private Dictionary<string, List<SignatureData>> id_signaturedatas = new Dictionary<string, List<SignatureData>>();
        
        /// <summary>
        /// The four test-specific controls that show-all and show-only toggle.
        /// </summary>
        private List<DiagCtrl> mDiagCtrls = new List<DiagCtrl>();
        
        /// <summary>
        /// The controls placed in the table by the last redraw, in panel order.
        /// </summary>
        private List<DiagCtrl> m_Ctrls = new List<DiagCtrl>();

        DiagCtrl mStepSignatureCtrl = new DiagCtrl(SignatureType.StepTest);

        DiagCtrl mRampSignatureCtrl = new DiagCtrl(SignatureType.RampTest);
        
        DiagCtrl mStandardSignatureCtrl = new DiagCtrl(SignatureType.StandardSignatureTest);
        
        DiagCtrl mextendSignatureCtrl = new DiagCtrl(SignatureType.ExtendSignatureTest);

        /// <summary>
        /// Fallback panel, shown whenever none of the four signature controls has data to draw.
        /// </summary>
        DiagCtrl mDiagnosticsCtrl = new DiagCtrl(SignatureType.ViewDiagResDiagnostics);
        
        /// <summary>
        /// ErrorTest matches none of the four layout branches, so only mDiagnosticsCtrl shows until
        /// a real type is set.
        /// </summary>
        private SignatureType signatureType = SignatureType.ErrorTest;

        System.ComponentModel.IContainer components;

        System.Windows.Forms.TableLayoutPanel m_tlp_RootPanel;
    }

}
