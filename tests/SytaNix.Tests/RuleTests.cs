/*
 * Checks the rules the chart jobs rest on by calling the library directly. These cover which
 * importer and calculator a manufacturer and device pick, the conversions between type texts,
 * enums, titles and times, and the extraction of ramp, signature and set-point lines from
 * documents built with Data.Doc and Data.Trend. Further tests cover pressure unit factors, linear
 * fits, friction results, sheet-name filtering, DiagCtrl loading and menu matching. Tests that
 * swap static state, the text map or the display pressure unit, restore it in finally blocks.
 * Those that parse numbers set the thread culture first, and those that build controls run on an
 * STA thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Xml;
using DataAnalysisModule;
using SytaNix.Signature;
using Xunit;
using static DataAnalysisModule.ConversionUtil;
using static DataAnalysisModule.EPressureUnitType;
using static DataAnalysisModule.SignatureLineExtractUtil;
using static DataAnalysisModule.SignatureSource;
using static DataAnalysisModule.SignatureType;
using static SytaNix.GeneratedStrings;
using static SytaNix.HardCoding;

namespace SytaNix.Tests
{
    /// <summary>The rules the jobs rest on: device selection, conversions, line extraction, units, fits, friction, names, chart filtering and menu matching.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Each row gives the ids, the expected importer type (null when no importer is made) and
        /// the calculator; unmatched pairs fall back to the SVI3 calculator.
        /// </summary>
        [Theory]
        [InlineData(FisherId, DvcAP, typeof(SVI2APSignatureImporter), typeof(SVI2APSignatureCalculator))]
        [InlineData(FisherId, DvcSVI1412T, typeof(SVI1KSignatureImporter), typeof(SVI1KSignatureCalculator))]
        [InlineData(FisherId, DvcDVC6200, typeof(SVI3SignatureImporter), typeof(SVI3SignatureCalculator))]
        [InlineData(EmersonId, DvcSVIFF, typeof(SVIFFSignatureImporter), typeof(SVIFFSignatureCalculator))]
        [InlineData(ShangHaiId, DvcFVPH, typeof(FVPSignatureImporter), typeof(FVPSignatureCalculator))]
        [InlineData(FisherId, DvcSVIFF, null, typeof(SVI3SignatureCalculator))]
        [InlineData("0x00", "0x00", null, typeof(SVI3SignatureCalculator))]
        public void Managers_PickImporterAndCalculatorByIds(string manufacturer, string device, Type importer, Type calculator)
        {
            // The null-conditional call lets a missing importer compare equal to the null expected
            // type.
            Assert.Equal(importer, new ImporterManager(manufacturer, device).CreateImporter()?.GetType());
            Assert.Equal(calculator, new SignatureCalculatorManager(manufacturer, device).CreateCalculator().GetType());
        }

        [Theory]
        [InlineData(EmersonId, DvcAP, InstrumentNo.progID, SVIFF)]
        [InlineData(FisherId, DvcAPL, InstrumentNo.progID, AP)]
        [InlineData(FisherId, DvcSVI1412T, "0x7F02", AP)]
        [InlineData(FisherId, DvcSVI1412T, InstrumentNo.progID, SVI1K)]
        [InlineData(FisherId, DvcSVI1000, "0x7F02", SVI3)]
        [InlineData(FisherId, DvcDVC6200, InstrumentNo.progID, SVI3)]
        [InlineData(ShangHaiId, DvcFVP, InstrumentNo.progID, FVP)]
        public void ConvertFrom_SortsDevicesIntoSources(string manufacturer, string device, string progId, SignatureSource source)
        {
            // The program id can change the source for the same device: DvcSVI1412T gives AP with
            // "0x7F02" and SVI1K with InstrumentNo.progID.
            Assert.Equal(source, ConvertFrom(manufacturer, device, progId));
        }

        [Theory]
        [InlineData(SigType_Step, StepTest, TestType.Step)]
        [InlineData(SigType_Ramp, RampTest, TestType.Ramp)]
        [InlineData(SigType_Stand, StandardSignatureTest, TestType.Signature)]
        [InlineData(SigType_Ext, ExtendSignatureTest, TestType.XSig)]
        [InlineData("SIG-X", StandardSignatureTest, EventType.Default)]
        public void ConvertType_MapsTypeTextsEnumsAndTitles(string text, SignatureType type, string titleKey)
        {
            Dictionary<string, string> saved = ViewDiagResult.m_TextMap;
            // Each title key maps to itself plus " title", so the title ConvertFromTestType
            // returns can be predicted; the shared map is put back in the finally block.
            ViewDiagResult.m_TextMap = new[] { TestType.Step, TestType.Ramp, TestType.Signature, TestType.XSig, EventType.Default }.ToDictionary(k => k, k => k + " title");
            try
            {
                Assert.Equal(titleKey + " title", ConvertFromTestType(text));
            }
            finally
            {
                ViewDiagResult.m_TextMap = saved;
            }
            Assert.Equal(type, ConvertFromType(text));
            // An unknown text such as "SIG-X" reads as a standard signature, so it is written back
            // as SigType_Stand.
            string back = text == "SIG-X" ? SigType_Stand : text;
            Assert.Equal(back, ConvertToTestType(type.ToString()));
            Assert.Equal(back, ConvertToTestTypeString(type));
            if (text == "SIG-X")
            {
                Assert.Equal(StepTest, ConvertFromType(ConvertToTestTypeString(ErrorTest))); // an unlisted type is written as a step
            }
        }

        [Fact]
        public void ConvertTime_CountsSecondsSince1970()
        {
            // 86401 is one day of 86400 seconds plus one; the 900 milliseconds are dropped rather
            // than rounded up.
            Assert.Equal(86401, ConvertFromDateTime(new DateTime(1970, 1, 2, 0, 0, 1, 900)));
            // ConvertFromTime's result is compared after ToUniversalTime against a UTC value.
            Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 1, DateTimeKind.Utc), ConvertFromTime(86401).ToUniversalTime());
        }

        static XmlDocument Doc(string type, params string[] trends)
        {
            var xml = new XmlDocument();
            xml.LoadXml(Data.Doc(type, "unit=\"psi\"", trends));
            return xml;
        }

        static string Flat(IEnumerable<PointF> points)
        {
            // Points are flattened to "x,y,x,y" text so whole lines compare as one string.
            return string.Join(",", points.Select(p => p.X + "," + p.Y));
        }

        /// <summary>
        /// Ramp lines of AP data are turned from mA into percent the way the valve acts, judged from the line's ends whichever way the signal runs,
        /// unless the signal is beyond 150 %. A group without a whole pair is skipped.
        /// </summary>
        [Theory]
        [InlineData(AP, "4,0,12,45,20,100", "0,0,50,45,100,100")]
        [InlineData(AP, "4,100,12,55,20,0", "100,100,50,55,0,0")]
        [InlineData(AP, "20,100,12,55,4,0", "100,100,50,55,0,0")]
        [InlineData(AP, "40,0,100,100", "40,0,100,100")]
        [InlineData(SVI3, "4,0,20,100", "4,0,20,100")]
        public void RampLines_ConvertSignalsByAirAction(SignatureSource source, string points, string expected)
        {
            // The culture is set first because the extraction parses number text from the
            // document.
            CommonHelper.SetCurrentThreadCultureInfo();
            // Only the first trend is a full ramp line. Example: with 4 to 20 mA mapped to 0 to
            // 100 %, 12 mA becomes (12 − 4) / 16 × 100 = 50; a falling line maps 4 mA to 100 %.
            List<PointF[]> lines = ExtractSignatureLines(Doc(SigType_Ramp, Data.Trend("", points), Data.Trend("", "5"), Data.Trend("", "")), RampTest, source);
            Assert.Equal(expected, Flat(lines.Single()));
        }

        /// <summary>
        /// SVI1K set points are drawn from each step's signals: held nine intervals before the
        /// change, then held to one interval short of the step's time; the next step follows on.
        /// AP set points are the recorded ones, all steps on one line or one line per step.
        /// </summary>
        [Fact]
        public void SetPointLines_FromSignalsOrRecordedPoints()
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            // Both steps have an interval of 2 and a total time of 30; the second step's signals
            // start where the first ends.
            XmlDocument svi1k = Doc(SigType_Step, Data.Trend("Interval=\"2\" TotalTime=\"30\" StartSignal=\"25\" EndSignal=\"75\"", "1,2"),
                Data.Trend("Interval=\"2\" TotalTime=\"30\" StartSignal=\"75\" EndSignal=\"50\"", "1,2"));
            // Trace: nine intervals of 2 put the start at −18 at 25 %, with the change to 75 % at
            // 0; the second change sits at 30, so its line runs from 30 − 18 = 12 to 40.
            Assert.Equal("-18,25,0,25,0,75,10,75,12,75,30,75,30,50,40,50", Flat(ExtractSetPointLines(svi1k, SVI1K).Single()));
            Assert.Equal(new[] { "-18,25,0,25,0,75,10,75", "12,75,30,75,30,50,40,50" }, ExtractSetPointStepLines(svi1k, SVI1K).Select(Flat));

            // Here the set points are recorded in the document's SetPoints, separate from the
            // one-pair Points.
            XmlDocument ap = Doc(SigType_Step, Data.Trend("", "0,1", "0,10,1,10,1,20"), Data.Trend("", "2,1", "2,20,3,30"));
            Assert.Equal("0,10,1,10,1,20,2,20,3,30", Flat(ExtractSetPointLines(ap, AP).Single()));
            // Asked with SVI3, the per-step lines are also the recorded set points, one line per
            // trend.
            Assert.Equal(new[] { "0,10,1,10,1,20", "2,20,3,30" }, ExtractSetPointStepLines(ap, SVI3).Select(Flat));
        }

        /// <summary>Signature pressures are drawn in the display unit; a signature already in it is left alone.</summary>
        [Theory]
        [InlineData(psi, bar, "0.68948,0,1.37895,100")]
        [InlineData(kPa, kPa, "10,0,20,100")]
        public void SignatureLines_ConvertPressuresToTheDisplayUnit(EPressureUnitType stored, EPressureUnitType display, string expected)
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            // The display unit is static and shared, so it is reset to psi in the finally block.
            ViewDiagResult.DTMSettingPressureUnitType = display;
            try
            {
                List<PointF[]> lines = ExtractSignatureLines(Doc(SigType_Stand, Data.Trend("", "10,0,20,100")),
                    StandardSignatureTest, AP, stored);
                // Example: 10 psi × 0.0689476 gives 0.689476 bar, rounded to 0.68948; the
                // percentages on Y stay as they are.
                Assert.Equal(expected, string.Join(",", lines.Single().SelectMany(p => new[] { p.X, p.Y }).Select(v => Math.Round(v, 5))));
            }
            finally
            {
                ViewDiagResult.DTMSettingPressureUnitType = psi;
            }
        }

        [Theory]
        [InlineData(psi, bar, 0.0689476)]
        [InlineData(kPa, bar, 0.01)]
        public void PressureSwitch_FactorsBetweenUnits(EPressureUnitType from, EPressureUnitType to, double factor)
        {
            // The factor is compared to five decimals.
            Assert.Equal(factor, PressureSwitch.GetFactor(from, to), 5);
            PointF[] converted;
            Assert.True(PressureSwitch.PressureDataSwitch(from, new[] { new PointF(10, 40) }, to, out converted));
            // Only X is scaled: (10, 40) becomes (10 × factor, 40), within Near's 0.001.
            Assert.Equal(new[] { 10 * factor, 40 }, new double[] { converted[0].X, converted[0].Y }, Near.Float);
        }

        /// <summary>Least squares and correlation fits agree on real data; they part where x does not vary.</summary>
        [Theory]
        [InlineData("0,1,1,3,2,5", true, 2, 1)]
        [InlineData("0,0,1,1,2,1,3,3", false, 0.9, -0.1)]
        [InlineData("2,1,2,3", false, 0, 2)]
        [InlineData("2,1,2,3", true, double.NaN, double.NaN)]
        [InlineData("", true, 0, 0)]
        public void LinearRegression_SlopeAndIntercept(string xy, bool leastSquares, double slope, double intercept)
        {
            // An empty string gives no points, for which both fits report 0 and 0.
            float[] v = xy.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(ToolUtility.FloatCultureParse).ToArray();
            var points = Enumerable.Range(0, v.Length / 2).Select(i => new PointF(v[2 * i], v[2 * i + 1])).ToList();
            Type type = typeof(ConversionUtil).Assembly.GetType("DataAnalysisModule.LinearRegression");
            // LinearRegression is reached by name through reflection, and its public constructor
            // takes the points and the least squares flag.
            object fit = Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.Instance, null, new object[] { points, leastSquares }, null);
            var args = new object[2];
            // The two out parameters fill args, slope first and intercept second.
            type.GetMethod("GetSlopeAndIntercept").Invoke(fit, args);
            Assert.Equal(slope, (double)args[0], 6);
            Assert.Equal(intercept, (double)args[1], 6);
        }

        /// <summary>Readings become levels (/200); a pair with a zero reading is skipped; percentages are of the overall level spread, or of 15 when it is 0.01 or less.</summary>
        [Theory]
        [InlineData("400 0 1000 600", "200 300 600", new[] { 5, 1, 18.75f, 25, 12.5f })]
        [InlineData("202 202", "200 200", new[] { 1.01f, 1, 0, 0.0333f, 0.0333f })]
        [InlineData("400", "200", new float[] { 0, 0, 0, 0, 0 })]
        [InlineData("0 0", "100 100", null)]
        [InlineData("4a0 600", "200 400", null)]
        public void Friction_LevelsDeviationsAndFailures(string low, string high, float[] expected)
        {
            // Example: the pairs (400, 200) and (1000, 600) give levels 2, 1 and 5, 3, with (0,
            // 300) skipped, so the spread is 5 − 1 = 4. In the second row the spread is 0.01, so
            // 15 is used instead.
            float[] result = new CalSignResultClass().GetSignOVDFrictionResult(low, high);
            // Both sides are rounded to three decimals, and a null expected value must meet a null
            // result.
            Assert.Equal(expected?.Select(v => Math.Round(v, 3)), result?.Select(v => Math.Round(v, 3)));
        }

        [Theory]
        [InlineData("V1001 SIG-EXT", "V1001 SIG-EXT")]
        [InlineData("a:b?c*d\\e/f[g]h::", "abcdefgh")]
        public void FilterExcelSheetName_DropsCharactersSheetsMayNotHold(string name, string filtered)
        {
            Assert.Equal(filtered, SignatureStringUtil.FilterExcelSheetName(name));
        }

        static SignatureData Signature(string file)
        {
            var doc = new XmlDocument();
            doc.LoadXml(Data.Text(file));
            SignatureData data = SignatureInformationExtractUtil.SignatureFromXML(doc.DocumentElement);
            // The ids are set so that loading picks the AP importer for these sample files.
            data.ManufacturerID = FisherId;
            data.DeviceTypeID = DvcAP;
            return data;
        }

        [Fact]
        public void LoadData_KeepsOnlyItsOwnTypeAndSkipsBrokenData()
        {
            Ui.Sta(() =>
            {
                using (var chart = new DiagCtrl(RampTest))
                {
                    // "<Data" does not parse; LoadData must skip it without throwing.
                    var broken = new SignatureData { Data = "<Data", ManufacturerID = FisherId, DeviceTypeID = DvcAP };
                    chart.LoadData(new List<SignatureData> { Signature("ap_step.xml"), broken, Signature("ap_ramp.xml"), Signature("ap_extended.xml") });
                    Assert.True(chart.ContainsSignature);
                    // Only the ramp entry is kept out of the four signatures given.
                    Assert.Equal(SigType_Ramp, Charts.Results(chart).Single().Type);
                    Assert.Equal(2, Charts.Series(chart).Count);
                    // AddData draws the new entry beside the ones shown
                    chart.AddData(new List<SignatureData> { Signature("ap_ramp.xml") });
                    // AddData draws the second ramp beside the first, and each entry keeps its two
                    // display lines.
                    Assert.Equal(4, Charts.Series(chart).Count);
                    Assert.All(Charts.Results(chart), r => Assert.Equal(2, r.DisplayLines.Count));
                    // A null list clears the chart's signatures and its series.
                    chart.LoadData(null);
                    Assert.False(chart.ContainsSignature);
                    Assert.Empty(Charts.Series(chart));
                }
            });
        }

        /// <summary>SetMenuItemState matches items by Name (a sub item only under its named parent); DisableRightClickMenu matches top-level items by Tag.</summary>
        [Theory]
        [InlineData("state", m_manageSignatureToolStripMenuItem, m_internalDataRepositoryToolStripMenuItem, m_internalDataRepositoryToolStripMenuItem)]
        [InlineData("state", m_legendToolStripMenuItem_Tag, null, null)]
        [InlineData("state", m_lineAttributesToolStripMenuItem, m_internalDataRepositoryToolStripMenuItem, null)]
        [InlineData("disable", m_legendToolStripMenuItem, null, null)]
        [InlineData("disable", m_internalDataRepositoryToolStripMenuItem_Tag, null, null)]
        public void MenuMatching_DisablesOnlyTheNamedItem(string call, string item, string subItem, string disabled)
        {
            Ui.Sta(() =>
            {
                using (var chart = new DiagCtrl(StandardSignatureTest))
                {
                    // Initialize builds the context menu, so the enabled items can be listed
                    // before the call.
                    chart.Initialize(true);
                    string[] enabled = Charts.Items(chart).Where(i => i.Enabled).Select(i => i.Name).ToArray();
                    if (call == "state")
                    {
                        chart.SetMenuItemState(item, subItem, false);
                    }
                    else
                    {
                        chart.DisableRightClickMenu(new List<string> { item });
                    }
                    // The items that turned disabled must be exactly the expected one, or none at
                    // all. A _Tag value never matches by Name, and a Name never matches
                    // DisableRightClickMenu.
                    Assert.Equal(disabled == null ? new string[0] : new[] { disabled }, enabled.Where(n => !Charts.Item(chart, n).Enabled));
                }
            });
        }
    }
}
