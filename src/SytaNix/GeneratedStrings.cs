/*
 * Holds string constants only, with no code or state, so nothing here depends on call order. Other
 * code reaches them in three ways: TestType and EventType alias the short text-map keys,
 * RampTestResultForm translates the step and direction labels, and ScaleSetup titles itself with
 * the change-scale tag and falls back to that item's text. Because C# copies a const value into
 * each place that uses it, a changed value reaches another assembly only after that assembly is
 * rebuilt.
 */
namespace SytaNix
{
    /// <summary>
    /// Plain table of the strings DiagCtrl and the chart dialogs use; each member's name says what
    /// it holds. Menu items carry two ids: the Name (the designer field name, matched by
    /// SetMenuItemState) and the Tag (a short key, matched by DisableRightClickMenu and looked up in
    /// ViewDiagResult.m_TextMap by UpdateCtrlTexts). The *_Text members are the texts shown while the
    /// text map has no entry for the tag.
    /// </summary>
    public static class GeneratedStrings
    {
        /// <summary>Empty string: no sub-item, no value, no serial number.</summary>
        public const string m_ = "";

        #region Menu item names, tags and texts
        /// <summary>
        /// The strip and the three separators have only a name constant, with no tag or text, so
        /// nothing in this table gives them a translatable label.
        /// </summary>
        public const string m_chartContextMenuStrip = "chartContextMenuStrip";
        public const string m_toolStripSeparator1 = "toolStripSeparator1";
        public const string m_toolStripSeparator2 = "toolStripSeparator2";
        public const string m_toolStripSeparator3 = "toolStripSeparator3";

        /// <summary>
        /// Each item follows the same three-constant pattern of name, tag and text, so a new item
        /// needs all three. Its tag should differ from every other tag, because items sharing a tag
        /// would be given the same translated text.
        /// </summary>
        public const string m_printToolStripMenuItem = "printToolStripMenuItem";
        public const string m_printToolStripMenuItem_Tag = "print";
        public const string m_printToolStripMenuItem_Text = "Print";

        /// <summary>
        /// ScaleSetup passes this tag as the key and the text below as the fallback for its window
        /// title. The title therefore reads "Change Scale" whenever the text map has no
        /// "change_scale" entry.
        /// </summary>
        public const string m_changeScaleToolStripMenuItem = "changeScaleToolStripMenuItem";
        public const string m_changeScaleToolStripMenuItem_Tag = "change_scale";
        public const string m_changeScaleToolStripMenuItem_Text = "Change Scale";

        public const string m_legendToolStripMenuItem = "legendToolStripMenuItem";
        public const string m_legendToolStripMenuItem_Tag = "legend";
        public const string m_legendToolStripMenuItem_Text = "Legend";

        public const string m_make_it_fitToolStripMenuItem = "make_it_fitToolStripMenuItem";
        public const string m_make_it_fitToolStripMenuItem_Tag = "make_it_fit";
        public const string m_make_it_fitToolStripMenuItem_Text = "Make It Fit";

        public const string m_pointsToSetPointsToolStripMenuItem = "pointsToSetPointsToolStripMenuItem";
        public const string m_pointsToSetPointsToolStripMenuItem_Tag = "points_to_set_points";
        public const string m_pointsToSetPointsToolStripMenuItem_Text = "Points to Set Points";

        public const string m_lineAttributesToolStripMenuItem = "lineAttributesToolStripMenuItem";
        public const string m_lineAttributesToolStripMenuItem_Tag = "line_attributes";
        public const string m_lineAttributesToolStripMenuItem_Text = "Line Attributes";

        public const string m_minorGridLinesToolStripMenuItem = "minorGridLinesToolStripMenuItem";
        public const string m_minorGridLinesToolStripMenuItem_Tag = "minor_grid_lines";
        public const string m_minorGridLinesToolStripMenuItem_Text = "Minor Grid Lines";

        public const string m_majorGridLinesToolStripMenuItem = "majorGridLinesToolStripMenuItem";
        public const string m_majorGridLinesToolStripMenuItem_Tag = "major_grid_lines";
        public const string m_majorGridLinesToolStripMenuItem_Text = "Major Grid Lines";

        public const string m_noGridLinesToolStripMenuItem = "noGridLinesToolStripMenuItem";
        public const string m_noGridLinesToolStripMenuItem_Tag = "no_grid_lines";
        public const string m_noGridLinesToolStripMenuItem_Text = "No Grid Lines";

        public const string m_viewSummaryStatiscToolStripMenuItem = "viewSummaryStatiscToolStripMenuItem";
        public const string m_viewSummaryStatiscToolStripMenuItem_Tag = "view_summary_statistics";
        public const string m_viewSummaryStatiscToolStripMenuItem_Text = "View Summary Statistics";

        public const string m_manageSignatureToolStripMenuItem = "manageSignatureToolStripMenuItem";
        public const string m_manageSignatureToolStripMenuItem_Tag = "manage_signature";
        public const string m_manageSignatureToolStripMenuItem_Text = "Manage Signature";

        /// <summary>
        /// The S1 and S2 items differ only in their suffix, and their tags and texts keep that
        /// suffix, so each stays a separate key.
        /// </summary>
        public const string m_baselineSetupS1ToolStripMenuItem = "baselineSetupS1ToolStripMenuItem";
        public const string m_baselineSetupS1ToolStripMenuItem_Tag = "baseline_setup_s1";
        public const string m_baselineSetupS1ToolStripMenuItem_Text = "Baseline Setup S1";

        public const string m_baselineSetupS2ToolStripMenuItem = "baselineSetupS2ToolStripMenuItem";
        public const string m_baselineSetupS2ToolStripMenuItem_Tag = "baseline_setup_s2";
        public const string m_baselineSetupS2ToolStripMenuItem_Text = "Baseline Setup S2";

        public const string m_lastSignatureToolStripMenuItem = "lastSignatureToolStripMenuItem";
        public const string m_lastSignatureToolStripMenuItem_Tag = "last_signature";
        public const string m_lastSignatureToolStripMenuItem_Text = "Last Signature";

        public const string m_internalDataRepositoryToolStripMenuItem = "internalDataRepositoryToolStripMenuItem";
        public const string m_internalDataRepositoryToolStripMenuItem_Tag = "internal_data_repository";
        public const string m_internalDataRepositoryToolStripMenuItem_Text = "Internal Data Repository";

        public const string m_ruleBasedDataImporterToolStripMenuItem = "ruleBasedDataImporterToolStripMenuItem";
        public const string m_ruleBasedDataImporterToolStripMenuItem_Tag = "rule_based_data_importer";
        public const string m_ruleBasedDataImporterToolStripMenuItem_Text = "Rule-Based Data Importer";

        /// <summary>
        /// The tag and text hold only the hide wording; this table has no show counterpart for
        /// them.
        /// </summary>
        public const string m_hideShowToolStripMenuItem = "hideShowToolStripMenuItem";
        public const string m_hideShowToolStripMenuItem_Tag = "hide";
        public const string m_hideShowToolStripMenuItem_Text = "Hide";

        /// <summary>The show-only item's tag and text change with its state (see DiagCtrl).</summary>
        public const string m_showOnlyThisSignatureToolStripMenuItem = "showOnlyThisSignatureToolStripMenuItem";
        /// <summary>
        /// Unlike the other items, this name has no fixed _Tag or _Text partner. The two tags here
        /// and the two texts below them are the candidates, and nothing in this table ties a tag to
        /// a text.
        /// </summary>
        public const string m_show_only_signature = "show_only_signature";
        public const string m_show_all = "show_all";
        public const string m_Show_All = "Show All";
        public const string m_Show_All_Signature = "Show All Signature";

        public const string m_returnToChangeScaleToolStripMenuItem = "returnToChangeScaleToolStripMenuItem";
        public const string m_returnToChangeScaleToolStripMenuItem_Tag = "return_to_change_scale";
        public const string m_returnToChangeScaleToolStripMenuItem_Text = "Return to Change Scale";

        public const string m_deleteSignatureToolStripMenuItem = "deleteSignatureToolStripMenuItem";
        public const string m_deleteSignatureToolStripMenuItem_Tag = "delete_signature";
        public const string m_deleteSignatureToolStripMenuItem_Text = "Delete Signature";

        /// <summary>
        /// The name and the tag differ in wording here. The item is matched by the
        /// export-to-picture name but keyed and labelled by the Excel tag and text, so renaming one
        /// id leaves the other unchanged.
        /// </summary>
        public const string m_exportGraphToPictureToolStripMenuItem = "exportGraphToPictureToolStripMenuItem";
        public const string m_exportGraphToPictureToolStripMenuItem_Tag = "export_to_excel";
        public const string m_exportGraphToPictureToolStripMenuItem_Text = "Export to Excel";
        #endregion

        #region Control names, fonts and the chart resource
        /// <summary>
        /// m_chart_PropBag repeats this control name as its prefix, so renaming the chart control
        /// means changing both constants.
        /// </summary>
        public const string m_chart = "chart";
        public const string m_DiagCtrl = "DiagCtrl";
        /// <summary>Key of the chart's saved settings in DiagCtrl.resx.</summary>
        public const string m_chart_PropBag = "chart.PropBag";
        /// <summary>
        /// These are font family names only. They carry no size or style, which the code that
        /// creates the fonts has to supply.
        /// </summary>
        public const string m_chartToolTip_FontName = "Tahoma";
        public const string m_Times_New_Roman = "Times New Roman";
        #endregion

        #region Text-map keys and the texts used while a key is absent
        /// <summary>
        /// TestType.Step, Ramp, XSig and Signature and EventType.Default are defined as m_step,
        /// m_ramp, m_ex, m_st and m_und. Changing a value here changes the key under which each of
        /// those types is looked up, and the values must stay distinct for the types to get
        /// distinct texts.
        /// </summary>
        public const string m_st = "st";
        public const string m_ex = "ex";
        public const string m_step = "step";
        public const string m_ramp = "ramp";
        public const string m_und = "und";
        /// <summary>
        /// These keys have no alias in TestType or EventType and are used under their own names.
        /// </summary>
        public const string m_pr = "pr";
        public const string m_valu = "valu";
        public const string m_po_2 = "po";
        public const string m_co = "co";
        public const string m_sig = "sig";

        public const string m_Step_Response = "Step Response";
        public const string m_Ramp = "Ramp";
        public const string m_Standard_Signature = "Standard Signature";
        public const string m_Extended_Signature = "Extended Signature";
        public const string m_Undefined = "Undefined";
        public const string m_Pressure = "Pressure";
        /// <summary>Pressure unit appended to the pressure axis title; {0} is the unit.</summary>
        public const string m__25_s = " ({0})";
        /// <summary>
        /// The valve, input and command texts hold their unit inside the text, so they take no unit
        /// format.
        /// </summary>
        public const string m_Valve_Output_ = "Valve Output %";
        public const string m_Positioner_Input__mA_ = "Positioner Input (mA)";
        public const string m_Command__ = "Command %";
        #endregion

        #region Excel export: file dialog, messages, labels and number format
        /// <summary>
        /// This is a file-dialog filter: the part before the "|" is what the dialog lists, and the
        /// part after is the pattern it matches. Adding another format means appending one more
        /// "description|pattern" pair, joined by its own "|".
        /// </summary>
        public const string m_Excel_Files = "Excel Files (*.xlsx)|*.xlsx";
        /// <summary>
        /// The extension without its dot matches the "*.xlsx" pattern of the filter above, so the
        /// two change together.
        /// </summary>
        public const string EXPATTACH_XLSX = "xlsx";
        /// <summary>
        /// These message and caption texts are shown as they stand, with no text-map key of their
        /// own in this table.
        /// </summary>
        public const string m_Excel_Programm_failed = "The saved workbook could not be opened with the Excel program.";
        public const string m_Export_to_Excel_Error = "Export to Excel Error";
        /// <summary>Spreadsheet number format of the result cells; also formats the timings.</summary>
        public const string m_0_00 = "0.00";
        /// <summary>Name the importer gets for data handed over as content rather than a file.</summary>
        public const string m_file_path = "file_path";

        /// <summary>
        /// These labels have no {0} placeholder, so passing them through String.Format leaves them
        /// unchanged.
        /// </summary>
        public const string m_Result = "Result";
        public const string m_Signature_Type = "Signature Type";
        public const string m_SignatureData = "SignatureData";
        public const string m_Tag = "Tag";
        public const string m_Device_Information = "Device Information";
        public const string m_Manufacturer_ID = "Manufacturer ID";
        public const string m_DeviceType_ID = "DeviceType ID";
        public const string m_DeviceID = "DeviceID";
        public const string m_StartTime = "StartTime";
        public const string m_Settings = "Settings";
        public const string m_Results = "Results";
        public const string m_Statistics = "Statistics";
        public const string m_Variance = "Variance";
        public const string m_Line = "Line";
        public const string m_Lines = "Lines";
        public const string m_Setpoints = "Setpoints";
        public const string m_Percency = "Percent";

        /// <summary>Signature sheet headers; {0} is the pressure unit.</summary>
        public const string m_Peak_P1 = "Peak P1";
        /// <summary>
        /// String.Format(m_Average_Error, "kPa") gives "Average Error (kPa)". m_Peak_P1,
        /// m_Hysteresis, m_Dead_Band and m_RMS_Integrated_Error have no {0}, so they come out
        /// unchanged whatever unit is passed.
        /// </summary>
        public const string m_Average_Error = "Average Error ({0})";
        public const string m_Standard_Deviation = "Standard Deviation ({0})";
        public const string m_Hysteresis = "Hysteresis";
        public const string m_Average_Deviation = "Average Deviation ({0})";
        public const string m_Dead_Band = "Dead Band";
        public const string m_Resolution = "Resolution ({0})";
        public const string m_RMS_Integrated_Error = "RMS Integrated Error";
        public const string m_Average_AvgError = "Average AvgError ({0})";

        /// <summary>
        /// RampTestResultForm translates this text as the header of its second column.
        /// </summary>
        public const string m_Step = "Step";
        public const string m_AvgError = "AvgError";
        public const string m_StDev = "StDev";
        public const string m_Max_LPV = "Max LPV";
        public const string m_Min_LPV = "Min LPV";
        /// <summary>
        /// RampTestResultForm writes the translation of m_Up in that second column when a step's
        /// IsUp is true, and the translation of m_Dn otherwise.
        /// </summary>
        public const string m_Up = "Up";
        public const string m_Dn = "Dn";
        public const string m_Average_Max = "Average Max";

        /// <summary>Step sheet headers. m__ (also the separator after a header) and m_10 are the
        /// text-map key suffixes ToolUtility.TranslateString tries first.</summary>
        public const string m_Overshoot = "Overshoot";
        /// <summary>
        /// T86, T63 and Td match, letter for letter, the nullable timing properties of
        /// StepTestStepResult.
        /// </summary>
        public const string m_T86 = "T86";
        public const string m_T63 = "T63";
        public const string m_Td = "Td";
        public const string m_Avg_Error = "Avg Error";
        public const string m__ = " ";
        public const string m_10 = "10";
        /// <summary>
        /// These statistic labels have no placeholder, so String.Format leaves them unchanged.
        /// </summary>
        public const string m_Max = "Max";
        public const string m_Min = "Min";
        public const string m_Averge = "Average";
        #endregion
    }
}
