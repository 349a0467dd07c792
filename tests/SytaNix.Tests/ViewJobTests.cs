/*
 * Exercises ViewDiagResult one job at a time, mostly through its IDiagCtrl interface and sometimes
 * through the view itself, inside the Host.Run harness. Sample files come in through the Data
 * helpers and reach the control through import, baseline, data manager and rule-based importer
 * paths. The tests read the outcome back through the Charts helpers, and Ui.Answering fills in any
 * dialogs the control opens. Static state shared across tests is restored in finally blocks so
 * later tests start clean: the text map, the extended-signature threshold, and temporary files and
 * registry keys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using DataAnalysisModule;
using Microsoft.Win32;
using SytaNix.Signature;
using Xunit;
using static DataAnalysisModule.EPressureUnitType;
using static DataAnalysisModule.SignatureType;
using static SytaNix.GeneratedStrings;
using static SytaNix.HardCoding;

namespace SytaNix.Tests
{
    /// <summary>One test per job of ViewDiagResult as a host drives it through IDiagCtrl.</summary>
    public class ViewJobTests
    {
        /// <summary>The (x, y) pairs of each Points element of a sample file.</summary>
        static List<PointF[]> FileLines(string file)
        {
            // Splits each Points element on commas and pairs consecutive values, so "1,2,3,4"
            // yields (1,2) and (3,4); integer division by two drops an odd trailing value.
            return XDocument.Parse(Data.Text(file)).Descendants("Points").Select(p =>
            {
                float[] v = p.Value.Split(',').Select(ToolUtility.FloatCultureParse).ToArray();
                return Enumerable.Range(0, v.Length / 2).Select(i => new PointF(v[2 * i], v[2 * i + 1])).ToArray();
            }).ToList();
        }

        [Fact]
        public void Initialize_SetsTypeUnitAndSingleMode()
        {
            Host.Run(ExtendSignatureTest, h =>
            {
                // The extended chart is read by field name even though only the placeholder is
                // shown, because its menu items must already be disabled after Initialize with
                // false.
                DiagCtrl placeholder = h.Shown.Single(), extended = h.Field("mextendSignatureCtrl");
                Assert.Equal(ExtendSignatureTest, Charts.Type(placeholder));
                Assert.Equal("Pressure (kPa)", Charts.Chart(placeholder).ChartArea.AxisX.Text);
                Assert.False(Charts.Item(extended, m_hideShowToolStripMenuItem).Enabled);
                Assert.False(Charts.Item(extended, m_showOnlyThisSignatureToolStripMenuItem).Enabled);
            }, kPa, false);
        }

        [Fact]
        public void ImportData_ChartsTheDeviceFileLinesOnTheChartOfThatType()
        {
            Host.Run(StepTest, h =>
            {
                h.Import("ap_step.xml");
                DiagCtrl chart = h.Shown.Single();
                Assert.Equal(StepTest, Charts.Type(chart));
                // All Points lines of the step file are flattened and compared with one series, so
                // the step chart draws the whole file as a single line.
                Assert.Equal(FileLines("ap_step.xml").SelectMany(l => l), Charts.Points(Charts.Series(chart).Single()));
                // The sample step file is expected to yield three step results.
                Assert.Equal(3, ((StepTestResult)Charts.Results(chart)[0].Results).StepResults.Count);
            });
        }

        [Fact]
        public void ImportBaselineData_ChartsEachLineOfTheBaseline()
        {
            Host.Run(StandardSignatureTest, h =>
            {
                // Unlike the step import, each Points element of the baseline must come out as its
                // own series, in file order.
                h.Ctrl.ImportBaselineData("baseline", FisherId, DvcAP, Data.Text("ap_standard.xml"), "psi");
                Assert.Equal(FileLines("ap_standard.xml"), Charts.Series(h.Chart(StandardSignatureTest)).Select(Charts.Points));
            });
        }

        [Fact]
        public void SetDataManagerFile_StoresThePickedSignaturesWithTheirComments()
        {
            Host.Run(ViewDiagResDiagnostics, h =>
            {
                // Ui.Answering runs the call, hands each dialog it opens to the callback and
                // returns the dialogs seen; the grid lists four signatures.
                List<Form> dialogs = Ui.Answering(() => h.Ctrl.SetDataManagerFile(Data.File("datamanager.xml")), f =>
                {
                    DataGridView grid = Ui.All(f).OfType<DataGridView>().Single();
                    Assert.Equal(4, grid.Rows.Count);
                    grid.Rows[3].Cells[0].Value = false; // the ramp test stays out
                    Ui.Ok(f);
                });
                // Only the standard and extended signatures stay checked, so only those two charts
                // are shown, and the extended chart holds two entries whose comments are in file
                // order.
                Assert.IsType<SignatureList>(dialogs.Single());
                Assert.Equal("StandardSignatureTest ExtendSignatureTest", string.Join(" ", h.Shown.Select(Charts.Type)));
                Assert.Equal(new[] { "Baseline at commissioning", "After packing adjustment" },
                    Charts.Results(h.Chart(ExtendSignatureTest)).Select(r => r.SignatureData.Comment));
            });
        }

        [Fact]
        public void ClearData_LeavesOnlyTheEmptyPlaceholder()
        {
            Host.Run(StepTest, h =>
            {
                h.Import("ap_step.xml");
                h.Ctrl.ClearData();
                // After clearing, only the diagnostics control stays shown and it holds no series.
                Assert.Same(h.Field("mDiagnosticsCtrl"), h.Shown.Single());
                Assert.Empty(Charts.Series(h.Shown[0]));
            });
        }

        [Fact]
        public void SetComment_GoesIntoTheFirstSignaturesTooltip()
        {
            Host.Run(ExtendSignatureTest, h =>
            {
                h.Import("ap_extended.xml");
                // The comment lands on the single imported signature and also appears in its
                // tooltip as the comment setting name, a colon, then the text.
                h.Ctrl.SetComment("packing checked");
                SignatureResultEntry entry = Charts.Results(h.Chart(ExtendSignatureTest)).Single();
                Assert.Equal("packing checked", entry.SignatureData.Comment);
                Assert.Contains(AppConst.CommentSettingName + ":packing checked", entry.ToolTip);
            });
        }

        [Fact]
        public void UpdateCtrlTexts_RelabelsMenusAndTitlesFromCompressedAndPlainMaps()
        {
            // m_TextMap is static, so it is saved here and restored in finally to keep the German
            // and French labels out of other tests.
            Dictionary<string, string> saved = ViewDiagResult.m_TextMap;
            try
            {
                Host.Run(StepTest, h =>
                {
                    // The map is tab-separated key and value pairs, one per line, gzip-compressed
                    // and then Base64-encoded for the string overload.
                    byte[] text = Encoding.UTF8.GetBytes("print\tDrucken\nstep\tSprungantwort\n");
                    var buffer = new MemoryStream();
                    // The GZipStream must be disposed before buffer.ToArray, or the compressed
                    // bytes would be incomplete.
                    using (var zip = new GZipStream(buffer, CompressionMode.Compress))
                    {
                        zip.Write(text, 0, text.Length);
                    }
                    h.Ctrl.UpdateCtrlTexts(Convert.ToBase64String(buffer.ToArray()));
                    DiagCtrl chart = h.Shown.Single();
                    Assert.Equal("Drucken", Charts.Item(chart, m_printToolStripMenuItem).Text);
                    Assert.Equal("Sprungantwort", Charts.Chart(chart).Header.Text);

                    // The dictionary overload on the view relabels the same item again without
                    // recompressing anything.
                    h.View.UpdateCtrlTexts(new Dictionary<string, string> { { "print", "Imprimer" } });
                    Assert.Equal("Imprimer", Charts.Item(chart, m_printToolStripMenuItem).Text);
                });
            }
            finally
            {
                ViewDiagResult.m_TextMap = saved;
            }
        }

        [Fact]
        public void RefreshGraphicsByPressureUnit_RedrawsPressuresInTheNewUnit()
        {
            Host.Run(StandardSignatureTest, h =>
            {
                h.Import("ap_standard.xml");
                h.Ctrl.RefreshGraphicsByPressureUnit(bar);
                DiagCtrl chart = h.Chart(StandardSignatureTest);
                // The sixth point of the first file line is in psi; after refreshing in bar its X
                // must equal X times 0.0689476 to four decimals, so 10 psi gives 0.689476, and Y
                // stays unchanged.
                PointF inPsi = FileLines("ap_standard.xml")[0][5], inBar = Charts.Points(Charts.Series(chart)[0])[5];
                Assert.Equal(inPsi.X * 0.0689476, inBar.X, 4);
                Assert.Equal(inPsi.Y, inBar.Y);
                Assert.Equal("Pressure (bar)", Charts.Chart(chart).ChartArea.AxisX.Text);
            });
        }

        /// <summary>
        /// The host's threshold decides whether the flat foot of the opening line enters the fit
        /// (as the settings file's does in AnalysisJobTests); text that is no number keeps the settings file's.
        /// </summary>
        [Fact]
        public void SetThresholdForExtSig_ReachesTheExtendedResult()
        {
            // THRESHOLDPERCENTAGE is static, so finally resets it to null whatever the outcome.
            try
            {
                Host.Run(ExtendSignatureTest, h =>
                {
                    // Each call sets the host threshold, clears the chart and reimports a
                    // signature whose opening line starts with three points at zero, then returns
                    // the high spring range of the result.
                    float High(string threshold)
                    {
                        h.Ctrl.SetThresholdForExtSig(threshold);
                        h.Ctrl.ClearData();
                        h.Ctrl.ImportData("foot", FisherId, DvcAP, Data.Signature(ConversionUtil.SigType_Ext, open: "0,0,1,0,2,0," + Data.Open));
                        return ((ExtSigTestResult)Charts.Results(h.Chart(ExtendSignatureTest)).Single().Results).HighSpringRange.Value;
                    }
                    // The settings file says 0 and the host says 10; the host value wins.
                    Data.Settings("0");
                    Assert.Equal(13f, High("10"), 3);
                    // Here the settings file says 10 and the host text is not a number, so both
                    // cases run with a threshold of 10 and expect the same 13.
                    Data.Settings("10");
                    Assert.Equal(13f, High("abc"), 3);
                });
            }
            finally
            {
                ExtendedSignatureTestResultCalculator.THRESHOLDPERCENTAGE = null;
            }
        }

        [Fact]
        public void SetMenuItemStateAndDisableRightClickMenu_ReachEveryChart()
        {
            Host.Run(ViewDiagResDiagnostics, h =>
            {
                // Disables the legend item by passing null and false, and removes picture export
                // by its tag.
                h.Ctrl.SetMenuItemState(m_legendToolStripMenuItem, null, false);
                h.View.DisableRightClickMenu(new List<string> { m_exportGraphToPictureToolStripMenuItem_Tag });
                // All five chart fields are checked, including hidden ones, so the change must
                // reach every chart and not only the visible one.
                foreach (string field in new[] { "mStepSignatureCtrl", "mRampSignatureCtrl", "mStandardSignatureCtrl", "mextendSignatureCtrl", "mDiagnosticsCtrl" })
                {
                    Assert.False(Charts.Item(h.Field(field), m_legendToolStripMenuItem).Enabled);
                    Assert.False(Charts.Item(h.Field(field), m_exportGraphToPictureToolStripMenuItem).Enabled);
                }
            });
        }

        /// <summary>
        /// Records each request as a string, using the enum name from ToString for device loads, so
        /// the InlineData strings must match those names.
        /// </summary>
        sealed class Sink : IDiagCtrlEvent
        {
            public readonly List<string> Calls = new List<string>();

            public void LoadFromDevice(LoadSignatureType loadType)
            {
                Calls.Add(loadType.ToString());
            }

            public void LoadDataManagerFile()
            {
                Calls.Add("DataManager");
            }
        }

        [Theory]
        [InlineData(m_baselineSetupS1ToolStripMenuItem, "Baseline1")]
        [InlineData(m_baselineSetupS2ToolStripMenuItem, "Baseline2")]
        [InlineData(m_lastSignatureToolStripMenuItem, "Last")]
        [InlineData(m_internalDataRepositoryToolStripMenuItem, "DataManager")]
        public void RegisterEvent_MenuLoadRequestsReachTheSink(string item, string call)
        {
            Host.Run(StandardSignatureTest, h =>
            {
                var sink = new Sink();
                h.Ctrl.RegisterEvent(sink);
                h.Import("ap_standard.xml");
                Charts.Item(h.Chart(StandardSignatureTest), item).PerformClick();
                // One click must produce exactly one request of the expected kind.
                Assert.Equal(new[] { call }, sink.Calls);
            });
        }

        /// <summary>The file's kind goes by its extension in any case.</summary>
        [Theory]
        [InlineData("baseline_external.csv", "PV-311", DvcFVPH)]
        [InlineData("baseline_external.xml", "PV-310", DvcFVP)]
        [InlineData("baseline_external.CSV", "PV-311", DvcFVPH)]
        public void RuleBasedImporter_ChartsTheChosenExternalBaseline(string file, string tag, string deviceType)
        {
            // The temporary name keeps the file's own case so the upper-case .CSV row is tested,
            // while the source sample is fetched lower-cased.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + file);
            File.Copy(Data.File(file.ToLowerInvariant()), path);
            try
            {
                Host.Run(ExtendSignatureTest, h =>
                {
                    // The first dialog is answered with the temporary path and the next with Ok,
                    // and the last dialog seen must be the signature list.
                    List<Form> dialogs = Ui.Answering(() => Charts.Item(h.Shown.Single(), m_ruleBasedDataImporterToolStripMenuItem).PerformClick(),
                        Ui.File(path), Ui.Ok);
                    Assert.IsType<SignatureList>(dialogs.Last());
                    SignatureData baseline = Charts.Results(h.Chart(ExtendSignatureTest)).Single().SignatureData;
                    // Tag, manufacturer and device type must all come from the chosen file; the
                    // csv and xml samples differ in tag and device type.
                    Assert.Equal(new[] { tag, ShangHaiId, deviceType }, new[] { baseline.Tag, baseline.ManufacturerID, baseline.DeviceTypeID });
                });
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DisplayDataManagementTest_ShowsTheTestInItsOwnType()
        {
            Host.Run(StepTest, h =>
            {
                var doc = new XmlDocument();
                doc.Load(Data.File("datamanager.xml"));
                // Reads the first signature node of the data manager file, which is expected to be
                // an extended signature test.
                SignatureData test = SignatureInformationExtractUtil.SignatureFromXML(doc.SelectSingleNode(SignatureCommonData.XmlPath_Signature));
                // A StepTest host must switch to the test's own type, show that very object and
                // record bar in the static data management unit.
                h.View.DisplayDataManagementTest(bar, test);
                Assert.Equal(ExtendSignatureTest, h.Ctrl.GetSignatureType());
                Assert.Same(test, Charts.Results(h.Shown.Single()).Single().SignatureData);
                Assert.Equal(bar, ViewDiagResult.DTMSettingPressureUnitType);
            });
        }

        [Fact]
        public void GetSignatureType_ReturnsTheInitializedType()
        {
            // Ui.Sta runs the body on a single-threaded apartment thread as WinForms requires;
            // before Initialize the type reads ErrorTest.
            Ui.Sta(() =>
            {
                using (var view = new ViewDiagResult())
                {
                    IDiagCtrl ctrl = view;
                    Assert.Equal(ErrorTest, ctrl.GetSignatureType());
                    ctrl.Initialize(RampTest, psi, true);
                    Assert.Equal(RampTest, ctrl.GetSignatureType());
                }
            });
        }

        [Fact]
        public void ComRegistration_AddsAndRemovesTheControlKey()
        {
            // A fresh random CLSID key under HKEY_CLASSES_ROOT keeps the test apart from real
            // registrations, but writing there needs suitable registry rights.
            string key = @"CLSID\{" + Guid.NewGuid() + "}";
            Registry.ClassesRoot.CreateSubKey(key).Close();
            try
            {
                // RegisterClass gets the full hive-prefixed path and must create a Control subkey
                // whose CodeBase is this assembly's location; UnregisterClass must remove it
                // again.
                ViewDiagResult.RegisterClass(@"HKEY_CLASSES_ROOT\" + key);
                using (RegistryKey control = Registry.ClassesRoot.OpenSubKey(key + @"\Control"))
                {
                    Assert.Equal(typeof(ViewDiagResult).Assembly.CodeBase, control.GetValue("CodeBase"));
                }
                ViewDiagResult.UnregisterClass(@"HKEY_CLASSES_ROOT\" + key);
                Assert.Null(Registry.ClassesRoot.OpenSubKey(key + @"\Control"));
            }
            finally
            {
                // Passing false stops DeleteSubKeyTree from throwing if the key is already gone.
                Registry.ClassesRoot.DeleteSubKeyTree(key, false);
            }
        }
    }
}
