/*
 * Backs a settings dialog for data analysis whose values live in an XML file in a fixed
 * configuration directory. On construction, UpLoadParameterToUI makes sure the file exists. It
 * then calls one getter per setting: each getter loads the file, adds and saves any missing node
 * with its default, and returns the node's text. If the directory is absent, each getter returns
 * the default instead. Confirm runs setxmlParameter, which checks the fields in a fixed order and
 * saves only if all pass. Reset changes the controls and an in-memory copy of the file, and Cancel
 * closes without writing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Reflection;
using C1.Win.C1Ribbon;

namespace DataAnalysisModule
{
    public partial class DataAnalysisConfig : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Every read and write first checks that this directory exists. The file itself is located
        /// through PATHIFSXML.
        /// </summary>
        private const string ConfigPathIFS = "C://ProgramData//Melrarex//WelteRel";
        /// <summary>
        /// These fields hold the last value loaded, confirmed or reset for each setting. The
        /// cropExtLoopPoint value is written back to the file on confirm.
        /// </summary>
        private string averagingSize;
        private string cropExtLoopPoint;
        private string isLivetuning;
        private string logShowCheckStatus;
        private string noiseThresholdValue;
        private string smooth;

        /// <summary>
        /// These hold the last threshold and diagnostic text that was loaded, accepted or reset.
        /// </summary>
        private string oldDiagnosticValue;
        private string oldThresholdValue;
        public DataAnalysisConfig()
        {
            InitializeComponent();
            this.VisualStyleHolder = VisualStyle.Metro;
            UpLoadParameterToUI();
        }

        public void UpLoadParameterToUI()
        {
            // This must run before the getters below. They load the file without checking that it
            // exists, and this call creates it when the directory or file is missing.
            LoadXmlFile();

            string version = ConfigStringUtil.VERSIONBLACK;
            // The fallback constant is shown when the assembly has no file-version attribute.
            object[] array = (Assembly.GetExecutingAssembly()).GetCustomAttributes(
                typeof(AssemblyFileVersionAttribute), false);
            if (array.Length > 0)
            {
                version = ((AssemblyFileVersionAttribute)array[0]).Version;
            }

            labelRev.Text = ConfigStringUtil.REVISIONLEVEL + version;

            textBoxSigThreshold.Text = getThreshold();
            textBoxDiagDist.Text = getDiagnosticDistanc();

            string smooth = getSmooth();
            // A stored "1" selects index 1, and any other value selects index 0. Setting the index
            // also fires comboBoxSmooth_SelectedIndexChanged, which sets whether the averages box
            // is enabled.
            if (ConfigStringUtil.ONE == smooth)
            {
                comboBoxSmooth.SelectedIndex = 1;
            }
            else
            {
                comboBoxSmooth.SelectedIndex = 0;
            }

            string livetuning = getIsLivetuning();

            string logShowCheck = getLogShowCheckStatus();
            if (ConfigStringUtil.ONE == logShowCheck)
            {
                checkBoxLogShow.Checked = true;
            }
            else
            {
                checkBoxLogShow.Checked = false;
            }
            string noiseThreshold = this.getNoise();
            this.textBoxNoiseThreshold.Text = noiseThreshold;
            this.noiseThresholdValue = this.textBoxNoiseThreshold.Text;


            this.textBoxAveragesCount.Text = getAveragingSize();

            oldThresholdValue = textBoxSigThreshold.Text;
            oldDiagnosticValue = textBoxDiagDist.Text;
            averagingSize = textBoxAveragesCount.Text;
            cropExtLoopPoint = getCropExtLoopPoint();
        }

        public void LoadXmlFile()
        {
            // When the file is missing it is created before the load. The two nodes selected
            // afterward are not used in this method.
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (!File.Exists(CommonStringUtil.PATHIFSXML))
                {
                    createxmlFile();
                }
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                XmlNode xmlNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG_CHILD_THRESHOLD);
                XmlNode xmlNodeDiagnosticDistance = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_DIAGNOSTIC);
            }
            else
            {
                createxmlFile();
            }
        }

        public string getLogShowCheckStatus()
        {
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                XmlNode xmlNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_LOGSHOWCHECK);
                // A missing node is added under the config root with a default of "0".
                // CreateConfigChildNode saves the file at once, so the default is kept even if the
                // dialog is cancelled.
                if (xmlNode == null)
                {
                    XmlNode childConfig = xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);
                    CreateConfigChildNode(xmlDoc, childConfig, CommonStringUtil.NODENAME_LOGSHOWCHECK,
                                    CommonStringUtil.ZERO);
                    xmlNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_LOGSHOWCHECK);
                }
                return xmlNode.InnerText;
            }
            else
            {
                return ConfigStringUtil.ZERO;
            }
        }

        /// <summary>
        /// Works the same way as getLogShowCheckStatus, using the threshold node and its toolbar
        /// default.
        /// </summary>
        public string getThreshold()
        {
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                XmlNode xmlNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG_CHILD_THRESHOLD);
                if (xmlNode == null)
                {
                    XmlNode childConfig = xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);
                    CreateConfigChildNode(xmlDoc, childConfig, CommonStringUtil.NODENAME_THRESHOLD,
                                    SignatureDataAnalysisConfigToolbar.DEFAULT_THRESHOLD);
                    xmlNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG_CHILD_THRESHOLD);
                }
                return xmlNode.InnerText;
            }
            else
            {
                return SignatureDataAnalysisConfigToolbar.DEFAULT_THRESHOLD;
            }
        }

        public string getAveragingSize() 
        {
            if(Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                
                //Averaging Size
                XmlNode averagingSizeNode = 
                    xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_AVERAGINGSIZE);
                if (averagingSizeNode == null)
                {
                    //Averaging Size
                    XmlNode childConfig =
                        xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);
                    CreateConfigChildNode(xmlDoc, childConfig, CommonStringUtil.NODENAME_AVERAGINGSIZE,
                        SignatureDataAnalysisConfigToolbar.DEFAULT_AVERAGINGSIZE);
                    averagingSizeNode =
                                       xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_AVERAGINGSIZE);
                }

                return averagingSizeNode.InnerText;
            }

            return SignatureDataAnalysisConfigToolbar.DEFAULT_AVERAGINGSIZE;
        }

        public string getSmooth()
        {
            string smoothStr = CommonStringUtil.EMPTY;
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                // Smooth (No > Yes)
                XmlNode smoothNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_SMOOTH);
                if (smoothNode == null)
                {
                    // Smooth (No > Yes)
                    XmlNode childConfig =
                        xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);
                    CreateConfigChildNode(xmlDoc, childConfig, CommonStringUtil.NODENAME_SMOOTH,
                        ConfigStringUtil.ONE);
                    smoothNode =
                                       xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_SMOOTH);
                }
                smoothStr = smoothNode.InnerText;
                // Older files may store TRUE/FALSE. These are mapped to ONE/ZERO, and any other
                // text is returned as stored.
                if (ConfigStringUtil.TRUE == smoothStr)
                {
                    return ConfigStringUtil.ONE;
                }
                else if (ConfigStringUtil.FALSE == smoothStr)
                {
                    return ConfigStringUtil.ZERO;
                }

                return smoothStr;
            }
            else
            {
                return ConfigStringUtil.ONE;
            }
        }

        public string getIsLivetuning()
        {
            string isLivetuningStr = CommonStringUtil.EMPTY;
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                // IsLivetuning (No > Yes)
                XmlNode IsLivetuningNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_LIVETUNING);
                if (IsLivetuningNode == null)
                {
                    XmlNode childConfig =
                        xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);
                    CreateConfigChildNode(xmlDoc, childConfig, CommonStringUtil.NODENAME_LIVETUNING,
                        ConfigStringUtil.ONE);
                    IsLivetuningNode =
                                       xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_LIVETUNING);
                }
                isLivetuningStr = IsLivetuningNode.InnerText;
                // Uses the same TRUE/FALSE mapping as getSmooth. A missing node defaults to ONE.
                if (ConfigStringUtil.TRUE == isLivetuningStr)
                {
                    return ConfigStringUtil.ONE;
                }
                else if (ConfigStringUtil.FALSE == isLivetuningStr)
                {
                    return ConfigStringUtil.ZERO;
                }

                return isLivetuningStr;
            }
            else
            {
                return ConfigStringUtil.ONE;
            }
        }

        /// <summary>
        /// Get CropExtLoopPoint status from xml
        /// </summary>
        /// <returns></returns>
        public string getCropExtLoopPoint()
        {
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                XmlNode xmlNode = xmlDoc.SelectSingleNode(
                    CommonStringUtil.NODECONFIG_PATHCHILD_CROPEXTLOOP);
                if (xmlNode == null)
                {
                    XmlNode childConfig =
                        xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);
                    CreateConfigChildNode(xmlDoc, childConfig, CommonStringUtil.NODENAME_CROPEXTLOOP,
                        ConfigStringUtil.ONE);
                    xmlNode = xmlDoc.SelectSingleNode(
                        CommonStringUtil.NODECONFIG_PATHCHILD_CROPEXTLOOP);
                }
                return xmlNode.InnerText;
            }
            else
            {
                return ConfigStringUtil.ONE;
            }
        }

        public string getDiagnosticDistanc()
        {
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                XmlNode xmlNode = xmlDoc.SelectSingleNode(
                    CommonStringUtil.NODECONFIG_PATHCHILD_DIAGNOSTIC);
                if (xmlNode == null)
                {
                    XmlNode childConfig =
                        xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);
                    CreateConfigChildNode(xmlDoc, childConfig, CommonStringUtil.NODENAME_DIAGNOSTIC,
                        SignatureDataAnalysisConfigToolbar.DEFAULT_DIAGNOSTIC);
                    xmlNode = xmlDoc.SelectSingleNode(
                        CommonStringUtil.NODECONFIG_PATHCHILD_DIAGNOSTIC);
                }
                return xmlNode.InnerText;
            }
            else
            {
                return SignatureDataAnalysisConfigToolbar.DEFAULT_DIAGNOSTIC;
            }
        }

        public string getNoise()
        {
            if(Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(CommonStringUtil.PATHIFSXML);
                XmlNode xmlNode = xmlDocument.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_NOISETHRESHOLD);
                if (xmlNode == null)
                {
                    XmlNode childConfig = xmlDocument.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);
                    CreateConfigChildNode(xmlDocument, childConfig, CommonStringUtil.NODENAME_NOISETHRESHOLD,
                                    SignatureDataAnalysisConfigToolbar.DEFAULT_NOISETHRESHOLD);
                    xmlNode = xmlDocument.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_NOISETHRESHOLD);
                }
                return xmlNode.InnerText;
            }

            return SignatureDataAnalysisConfigToolbar.DEFAULT_NOISETHRESHOLD;
        }

        /// <summary>
        /// Checks the fields in this order: diagnostic distance, noise threshold, signature
        /// threshold, then averages count. The first failure shows a warning and returns false
        /// without saving, so the dialog stays open. Checks that passed before the failure have
        /// already updated their nodes in the in-memory document and their fields. The nodes
        /// selected here exist because the getters run at construction add any that are missing.
        /// </summary>
        public bool setxmlParameter()
        {
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                XmlNode xmlNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG_CHILD_THRESHOLD);
                //Diagnostic distance
                XmlNode xmlNodeDiagnosticDistance = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_DIAGNOSTIC);
                XmlNode averagingSizeNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_AVERAGINGSIZE);            
                // Crop Ext Loop Point (Yes > No)
                XmlNode cropExtLoopPointNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_CROPEXTLOOP);
                // IsLivetuning (No > Yes)
                XmlNode IsLivetuningNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_LIVETUNING);
                // Smooth (No > Yes)
                XmlNode smoothNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_SMOOTH);
                //logShowCheck
                XmlNode logShowNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_LOGSHOWCHECK);
                XmlNode noiseThresholdNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_NOISETHRESHOLD);
                
                //Diagnostic distance value
                float diagnosticDistanceValue = SytaNix.ToolUtility.FloatCultureParse(textBoxDiagDist.Text);
                // The small tolerance above 100 lets a parsed value that lands just over 100 still
                // pass.
                if (diagnosticDistanceValue >= 0f && diagnosticDistanceValue <= 100.000001)
                {
                    xmlNodeDiagnosticDistance.InnerText = textBoxDiagDist.Text;
                    oldDiagnosticValue = textBoxDiagDist.Text;
                }
                else
                {
                    MessageBox.Show(ConfigStringUtil.DIAGNOSTIC_RANGE_ERROR, ConfigStringUtil.WARNING_CAPTION, MessageBoxButtons.OK);
                    // An out-of-range value is replaced in the box: a negative one with ZERO, and
                    // one over 100 with HUNDRED.
                    if (diagnosticDistanceValue <= 0f)
                    {
                        textBoxDiagDist.Text = ConfigStringUtil.ZERO;
                    }
                    else if (diagnosticDistanceValue > 100f)
                    {
                        textBoxDiagDist.Text = ConfigStringUtil.HUNDRED;
                    }
                    return false;
                }

                // Noise threshold value
                float noiseValue = SytaNix.ToolUtility.FloatCultureParse(textBoxNoiseThreshold.Text);
                if (noiseValue >= 0f && noiseValue <= 100.00001)
                {
                    // Noise must be strictly below the diagnostic distance. With a distance of 50,
                    // a noise of 50 or 60 is rejected.
                    if (noiseValue >= diagnosticDistanceValue)
                    {
                        MessageBox.Show(ConfigStringUtil.NOISE_NOT_BELOW_DIAGNOSTIC_ERROR, ConfigStringUtil.WARNING_CAPTION, MessageBoxButtons.OK);
                        return false;
                    }
                    noiseThresholdNode.InnerText = textBoxNoiseThreshold.Text;
                    noiseThresholdValue = textBoxNoiseThreshold.Text;
                }
                else
                {
                    MessageBox.Show(ConfigStringUtil.NOISE_RANGE_ERROR, ConfigStringUtil.WARNING_CAPTION, MessageBoxButtons.OK);
                    if (noiseValue < 0f)
                    {
                        textBoxNoiseThreshold.Text = ConfigStringUtil.ZERO;
                    }
                    else if (noiseValue > 100f)
                    {
                        textBoxNoiseThreshold.Text = ConfigStringUtil.HUNDRED;
                    }
                    return false;
                }

                // SigThresholdValue
                float thresholdValue = SytaNix.ToolUtility.FloatCultureParse(textBoxSigThreshold.Text);
                // Accepted range is 0 to 30; a rejected value is clamped to the bound it broke.
                if (thresholdValue >= 0f && thresholdValue <= 30f)
                {
                    xmlNode.InnerText = textBoxSigThreshold.Text;
                    oldThresholdValue = textBoxSigThreshold.Text;
                }
                else
                {
                    MessageBox.Show(ConfigStringUtil.THRESHOLD_RANGE_ERROR, ConfigStringUtil.WARNING_CAPTION, MessageBoxButtons.OK);
                    if (thresholdValue < 0f)
                    {
                        textBoxSigThreshold.Text = ConfigStringUtil.ZERO;
                    }
                    else if (thresholdValue > 30f)
                    {
                        textBoxSigThreshold.Text = ConfigStringUtil.MAX_THRESHOLD;
                    }
                    return false;
                }

                int smoothIndex = comboBoxSmooth.SelectedIndex;
                // Index 1 sets smooth to ONE and index 0 sets it to ZERO. Live tuning below
                // follows the same index, so the two nodes always match after a confirm.
                if (1 == smoothIndex)
                {
                    smoothNode.InnerText = ConfigStringUtil.ONE;
                }
                else
                {
                    smoothNode.InnerText = ConfigStringUtil.ZERO;
                }
                smooth = smoothNode.InnerText;

                if (checkBoxLogShow.Checked)
                {
                    logShowNode.InnerText = ConfigStringUtil.ONE;
                }
                else
                {
                    logShowNode.InnerText = ConfigStringUtil.ZERO;
                }
                logShowCheckStatus = logShowNode.InnerText;

                if (1 == smoothIndex)
                {
                    IsLivetuningNode.InnerText = ConfigStringUtil.ONE;
                }
                else
                {
                    IsLivetuningNode.InnerText = ConfigStringUtil.ZERO;
                }
                isLivetuning = IsLivetuningNode.InnerText;

                // Crop Ext Loop Point as loaded, or as a reset set it
                cropExtLoopPointNode.InnerText = cropExtLoopPoint;

                // Averages count
                float averagesCount = SytaNix.ToolUtility.FloatCultureParse(textBoxAveragesCount.Text);
                // The averages count is a whole number of points, so a fractional entry such as 2.5
                // is rejected.
                if (averagesCount >= 2f && averagesCount <= 6f && averagesCount == (int)averagesCount)
                {
                    averagingSizeNode.InnerText = textBoxAveragesCount.Text;
                    averagingSize = textBoxAveragesCount.Text;
                }
                else
                {
                    MessageBox.Show(ConfigStringUtil.AVERAGINGSIZE_RANGE_ERROR, ConfigStringUtil.WARNING_CAPTION, MessageBoxButtons.OK);
                    // Out of range, 1 becomes MIN_AVERAGINGSIZE and 7 becomes MAX_AVERAGINGSIZE.
                    // An in-range fraction such as 2.5 shows the warning but keeps its text.
                    if (averagesCount < 2f)
                    {
                        textBoxAveragesCount.Text = ConfigStringUtil.MIN_AVERAGINGSIZE;
                    }
                    else if (averagesCount > 6f)
                    {
                        textBoxAveragesCount.Text = ConfigStringUtil.MAX_AVERAGINGSIZE;
                    }
                    return false;
                }

                // A file that could not be written returns false, so the dialog stays open.
                try
                {
                    xmlDoc.Save(CommonStringUtil.PATHIFSXML);
                }
                catch
                { 
                    return false;
                }
            }
            else
            {
                // With no directory, a defaults file is written and true is returned, so the
                // values typed in the dialog are not saved.
                createxmlFile();
                return true;
            }

            return true;
        }

        public void createxmlFile()
        {
            // Create does nothing if the directory already exists, so this is also called when
            // only the file is missing.
            DirectoryInfo di = new DirectoryInfo(ConfigPathIFS);
            di.Create();
            XmlDocument xmlDoc = new XmlDocument();

            // The root and the eight child nodes created below match the nodes the getters read.
            // Each one starts at the default a getter would add.
            XmlNode node = xmlDoc.CreateXmlDeclaration(CommonStringUtil.ONE, CommonStringUtil.UTF8, CommonStringUtil.EMPTY);
            xmlDoc.AppendChild(node);
            XmlNode parentConfigNode = xmlDoc.CreateElement(CommonStringUtil.NODE_PATHCONFIG);
            xmlDoc.AppendChild(parentConfigNode);
            CreateNode(xmlDoc, parentConfigNode, CommonStringUtil.NODENAME_THRESHOLD,
                                    SignatureDataAnalysisConfigToolbar.DEFAULT_THRESHOLD);
            CreateNode(xmlDoc, parentConfigNode, CommonStringUtil.NODENAME_SMOOTH, ConfigStringUtil.ONE);
            CreateNode(xmlDoc, parentConfigNode, CommonStringUtil.NODENAME_AVERAGINGSIZE,
                                    SignatureDataAnalysisConfigToolbar.DEFAULT_AVERAGINGSIZE);
            CreateNode(xmlDoc, parentConfigNode, CommonStringUtil.NODENAME_CROPEXTLOOP,
                                    ConfigStringUtil.ONE);
            CreateNode(xmlDoc, parentConfigNode, CommonStringUtil.NODENAME_LIVETUNING,
                                    ConfigStringUtil.ONE);
            CreateNode(xmlDoc, parentConfigNode, CommonStringUtil.NODENAME_DIAGNOSTIC,
                                    SignatureDataAnalysisConfigToolbar.DEFAULT_DIAGNOSTIC);
            CreateNode(xmlDoc, parentConfigNode, CommonStringUtil.NODENAME_LOGSHOWCHECK,
                                    CommonStringUtil.ZERO);
            CreateNode(xmlDoc, parentConfigNode, CommonStringUtil.NODENAME_NOISETHRESHOLD,
                                    SignatureDataAnalysisConfigToolbar.DEFAULT_NOISETHRESHOLD);
            // A failed save is ignored, so the file may still be absent after this returns.
            try
            {
                xmlDoc.Save(CommonStringUtil.PATHIFSXML);
            }
            catch
            { 
            }
        }

        public void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string name, string value)
        {
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, name, null);
            node.InnerText = value;
            parentNode.AppendChild(node);
        }

        public void CreateConfigChildNode(XmlDocument doc, XmlNode parentNode, string name, string value)
        {
            // The node is appended under the config root found by path. The document is then saved
            // so the added default persists.
            XmlNode configNode = doc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG);  
            CreateNode(doc, configNode, name, value);
            doc.Save(CommonStringUtil.PATHIFSXML);
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Save parameters to XML
            if (setxmlParameter())
            {
                this.Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {         
            // Nothing is written on cancel. Defaults added by the getters at load time have
            // already been saved.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void comboBoxSmooth_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // The averages count can be edited only while smoothing is set to index 1.
            if (cb.SelectedIndex == 1)
            {
                textBoxAveragesCount.Enabled = true;
            }
            else
            {
                textBoxAveragesCount.Enabled = false;
            }
        }

        /// <summary>
        /// Resets controls and the in-memory document to defaults, but the document is never saved
        /// here; the file changes only when a later confirm passes validation, which writes the
        /// reset crop-loop value too.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
         
            if (Directory.Exists(ConfigPathIFS))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(CommonStringUtil.PATHIFSXML);
                XmlNode xmlNodeThreshold = xmlDoc.SelectSingleNode(CommonStringUtil.NODE_PATHCONFIG_CHILD_THRESHOLD);
                // Diagnostic Distance
                XmlNode xmlNodeDiagDist = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_DIAGNOSTIC);
                XmlNode xmlNodeAveragingSize = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_AVERAGINGSIZE);
                // Crop Ext Loop Point (Yes > No)
                XmlNode xmlNodeCropExtLoop = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_CROPEXTLOOP);
                // IsLivetuning (No > Yes)
                XmlNode xmlNodeIsLivetuning = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_LIVETUNING);
                // Smooth (No > Yes)
                XmlNode xmlNodeSmooth = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_SMOOTH);
                XmlNode xmlNodeLogShow = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_LOGSHOWCHECK);
                XmlNode noiseThresholdNode = xmlDoc.SelectSingleNode(CommonStringUtil.NODECONFIG_PATHCHILD_NOISETHRESHOLD);

                // The log-show flag and the noise threshold go back to their defaults, in the
                // controls and in the in-memory document.
                logShowCheckStatus = ConfigStringUtil.ZERO;
                xmlNodeLogShow.InnerText = logShowCheckStatus;
                checkBoxLogShow.Checked = false;
                noiseThresholdValue = SignatureDataAnalysisConfigToolbar.DEFAULT_NOISETHRESHOLD;
                noiseThresholdNode.InnerText = noiseThresholdValue;
                this.textBoxNoiseThreshold.Text = this.noiseThresholdValue;

                //SigThresholdValue
                oldThresholdValue = SignatureDataAnalysisConfigToolbar.DEFAULT_THRESHOLD;
                xmlNodeThreshold.InnerText = oldThresholdValue;
                textBoxSigThreshold.Text = oldThresholdValue;

                //Smooth (No > Yes)
                smooth = ConfigStringUtil.ONE;
                // Setting the index fires the smoothing handler, so the averages box is enabled
                // again.
                comboBoxSmooth.SelectedIndex = 1;
                xmlNodeSmooth.InnerText = smooth;
                xmlNodeIsLivetuning.InnerText = averagingSize;
                isLivetuning = xmlNodeIsLivetuning.InnerText;
                //Averages count
                averagingSize = SignatureDataAnalysisConfigToolbar.DEFAULT_AVERAGINGSIZE;
                xmlNodeAveragingSize.InnerText = averagingSize;
                textBoxAveragesCount.Text = averagingSize;

                //Crop Ext Loop Point (Yes > No)
                cropExtLoopPoint = ConfigStringUtil.ONE;
                xmlNodeCropExtLoop.InnerText = cropExtLoopPoint;


                //Diagnostic Distance
                oldDiagnosticValue = SignatureDataAnalysisConfigToolbar.DEFAULT_DIAGNOSTIC;
                xmlNodeDiagDist.InnerText = oldDiagnosticValue;
                textBoxDiagDist.Text = oldDiagnosticValue;
            }
            else
            {
                // With no directory, the defaults are written straight to a new file, while the
                // controls keep their current values.
                createxmlFile();
            }
        }

        private void checkBoxLogShow_CheckedChanged(object sender, EventArgs e)
        {
            // This updates only the field. The file changes on a confirm, which reads the checkbox
            // itself.
            if (checkBoxLogShow.Checked)
            {
                logShowCheckStatus = ConfigStringUtil.ONE;
            }
            else
            {
                logShowCheckStatus = ConfigStringUtil.ZERO;
            }
        }
    }
}
