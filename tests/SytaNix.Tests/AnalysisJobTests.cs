using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DataAnalysisModule;
using Microsoft.Win32;
using SytaNix.Signature;
using Xunit;
using static DataAnalysisModule.CommonStringUtil;
using static DataAnalysisModule.ConfigStringUtil;
using static DataAnalysisModule.SignatureDataAnalysisConfigToolbar;

namespace SytaNix.Tests
{
    /// <summary>One test per job of CalSignResultClass, DataAnalysisConfig and InstallDetector.</summary>
    public class AnalysisJobTests
    {
        public static IEnumerable<object[]> Signatures()
        {
            yield return new object[] { Data.Step, "T63= \"1.7170s\"", new[] { 0, 50, 10, 0.833f, 2.2f, 1.717f, 0.25f } };
            yield return new object[] { Data.Ramp, "RampHysteresisMax=\"1.6000\"", new[] { 1.6f, 1.6f, 1.6f, 0.8f, -0.2f, 0, 1, 1, 1, 1, 1, 1 } };
            yield return new object[] { Data.Signature(ConversionUtil.SigType_Stand), "HighSpringRange=\"13.0000(psi)\"", new[] { 13, 4, 0.9f, 10, 0.1f, 1.11f, 0.5f, 5.56f } };
            yield return new object[] { Data.Signature(ConversionUtil.SigType_Ext), "HighSpringRange=\"13.0000(psi)\"", new[] { 13, 4, 1, 11.11f, 0, 0, 0.5f, 5.56f } };
        }

        /// <summary>
        /// The known answers of Data's step, ramp and signature lines (results in file order; ramp: hysteresis, linearity, then each step's errors),
        /// after a signature on the same object whose comment names no unit (psi then).
        /// </summary>
        [Theory]
        [MemberData(nameof(Signatures))]
        public void GetSignResult_ReturnsTheComputedValues(string data, string text, float[] values)
        {
            Data.Settings();
            CommonHelper.SetCurrentThreadCultureInfo();
            IDataAnlysis calc = new CalSignResultClass();
            Assert.Contains("(psi)", calc.GetSignResult("<Signature>" + Data.Signature(ConversionUtil.SigType_Stand) + "<Comment/></Signature>", EPressureUnitType.psi));
            Assert.Contains(text, calc.GetSignResult("<Signature>" + data + "<Comment Pressure_Unit=\"psi\"/></Signature>", EPressureUnitType.psi));
            Assert.Equal(values, calc.getResultArray(), Near.Float);
            float number;
            Assert.Equal(calc.getResultArray(), calc.getResultString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => ToolUtility.FloatCultureParse(l, out number)).Select(ToolUtility.FloatCultureParse), Near.Float);
            var xml = new XmlDocument { InnerXml = calc.GetSignResultXml() };
            Assert.Equal(new XmlDocument { InnerXml = data }.DocumentElement.GetAttribute("Type"), xml.DocumentElement.GetAttribute("Type"));
            // The attribute shown in the result text is written into the returned document (three decimals).
            string name = text.Substring(0, text.IndexOf('=')).Trim(), shown = text.Split('"')[1].TrimEnd('s', '(', 'p', 'i', ')');
            Assert.Equal(ToolUtility.FloatCultureParse(shown), ToolUtility.FloatCultureParse(xml.SelectSingleNode("//@" + name).Value), 3);
        }

        [Fact]
        public void GetSignOVDFrictionResult_ReturnsLevelsAndDeviationPercents()
        {
            // levels 2, 3, 4 and 1, 2, 3: deviation 0.5 everywhere over a spread of 3
            Assert.Equal(new[] { 4, 1, 16.667f, 16.667f, 16.667f }, new CalSignResultClass().GetSignOVDFrictionResult("400 600 800", "200 400 600"), Near.Float);
        }

        static readonly string[] Boxes = { "textBoxSigThreshold", "textBoxAveragesCount", "textBoxDiagDist", "textBoxNoiseThreshold" };

        static string[] Texts(Form f)
        {
            return Boxes.Select(b => Ui.Get<TextBox>(f, b).Text).ToArray();
        }

        static void Click(Form f, string button)
        {
            Ui.Get<Button>(f, button).PerformClick();
        }

        /// <summary>Opens the dialog as the host does and answers it.</summary>
        static DialogResult Dialog(params Action<Form>[] answers)
        {
            DialogResult result = DialogResult.None;
            Ui.Sta(() => Ui.Answering(() => result = new DataAnalysisConfig().ShowDialog(), answers));
            return result;
        }

        [Fact]
        public void Config_ShowsTheStoredSettings()
        {
            Data.Settings("12", "1", "4", "20", "7", "1");
            Dialog(f =>
            {
                Assert.Equal(new[] { "12", "4", "20", "7" }, Texts(f));
                Assert.Equal(1, Ui.Get<ComboBox>(f, "comboBoxSmooth").SelectedIndex);
                Assert.True(Ui.Get<CheckBox>(f, "checkBoxLogShow").Checked);
                f.Close();
            });
        }

        [Fact]
        public void Config_SavesValidValues()
        {
            Data.Settings();
            Dialog(f =>
            {
                Boxes.Zip(new[] { "30", "6", "100", "0" }, (b, v) => Ui.Get<TextBox>(f, b).Text = v).ToList();
                Ui.Get<ComboBox>(f, "comboBoxSmooth").SelectedIndex = 1;
                Ui.Get<CheckBox>(f, "checkBoxLogShow").Checked = true;
                Click(f, "btnConfirm");
            });
            Assert.Equal(new[] { "30", "6", "100", "0", "1", "1" }, new[] { NODENAME_THRESHOLD, NODENAME_AVERAGINGSIZE, NODENAME_DIAGNOSTIC,
                NODENAME_NOISETHRESHOLD, NODENAME_SMOOTH, NODENAME_LOGSHOWCHECK }.Select(Data.Setting));
        }

        /// <summary>Each refusal names the rule broken and may set the box to the bound broken; nothing is saved.</summary>
        [Theory]
        [InlineData("textBoxDiagDist", "101", DIAGNOSTIC_RANGE_ERROR, "100")]
        [InlineData("textBoxDiagDist", "-1", DIAGNOSTIC_RANGE_ERROR, "0")]
        [InlineData("textBoxNoiseThreshold", "-1", NOISE_RANGE_ERROR, "0")]
        [InlineData("textBoxNoiseThreshold", "10", NOISE_NOT_BELOW_DIAGNOSTIC_ERROR, "10")]
        [InlineData("textBoxSigThreshold", "31", THRESHOLD_RANGE_ERROR, MAX_THRESHOLD)]
        [InlineData("textBoxSigThreshold", "-0.5", THRESHOLD_RANGE_ERROR, "0")]
        [InlineData("textBoxAveragesCount", "1", AVERAGINGSIZE_RANGE_ERROR, "2")]
        [InlineData("textBoxAveragesCount", "7", AVERAGINGSIZE_RANGE_ERROR, "6")]
        public void Config_RefusesAnOutOfRangeValue(string box, string value, string message, string shownAfter)
        {
            Data.Settings();
            string before = File.ReadAllText(PATHIFSXML), shown = null, after = null;
            Dialog(f =>
            {
                Ui.Get<TextBox>(f, box).Text = value;
                Click(f, "btnConfirm");
                after = Ui.Get<TextBox>(f, box).Text;
                f.Close();
            }, m =>
            {
                shown = Ui.Text(m);
                m.Close();
            });
            Assert.Equal(new[] { message, shownAfter, before }, new[] { shown, after, File.ReadAllText(PATHIFSXML) });
        }

        [Fact]
        public void Config_ResetShowsTheDefaultsWithoutSaving()
        {
            Data.Settings("12", "0", "4", "20", "7", "1");
            string before = File.ReadAllText(PATHIFSXML);
            Dialog(f =>
            {
                Click(f, "btnReset");
                Assert.Equal(new[] { DEFAULT_THRESHOLD, DEFAULT_AVERAGINGSIZE, DEFAULT_DIAGNOSTIC, DEFAULT_NOISETHRESHOLD }, Texts(f));
                Assert.Equal(1, Ui.Get<ComboBox>(f, "comboBoxSmooth").SelectedIndex);
                Assert.False(Ui.Get<CheckBox>(f, "checkBoxLogShow").Checked);
                f.Close();
            });
            Assert.Equal(before, File.ReadAllText(PATHIFSXML));
        }

        [Fact]
        public void Config_CancelKeepsTheStoredSettings()
        {
            Data.Settings();
            string before = File.ReadAllText(PATHIFSXML);
            Assert.Equal(DialogResult.Cancel, Dialog(f =>
            {
                Ui.Get<TextBox>(f, "textBoxSigThreshold").Text = "20";
                Click(f, "btnCancel");
            }));
            Assert.Equal(before, File.ReadAllText(PATHIFSXML));
        }

        /// <summary>The threshold decides whether the flat foot of the opening line enters the fit, the log switch whether the calculation is logged.</summary>
        [Theory]
        [InlineData("10", "1", 13f, true)]
        [InlineData("0", "0", 13.3377f, false)]
        public void Config_SettingsReachTheCalculatorAndTheLog(string threshold, string log, float high, bool logged)
        {
            Data.Settings(threshold, log: log);
            File.Delete(AppConst.AnalysisLogFile);
            ViewDiagResult.DTMSettingPressureUnitType = EPressureUnitType.psi;
            var signature = new SignatureData { Data = Data.Signature(ConversionUtil.SigType_Ext, open: "0,0,1,0,2,0," + Data.Open) };
            new SignatureCalculatorManager(HardCoding.FisherId, HardCoding.DvcAP).CreateCalculator().CalculationResult(new List<SignatureData> { signature });
            var result = (ExtSigTestResult)SignatureResultExtractUtil.ExtractSignatureTestResults(new XmlDocument { InnerXml = signature.Data }, SignatureType.ExtendSignatureTest, EPressureUnitType.psi);
            Assert.Equal(high, result.HighSpringRange.Value, 3);
            Assert.Equal(logged, File.Exists(AppConst.AnalysisLogFile) && File.ReadAllText(AppConst.AnalysisLogFile).Contains(AppConst.ExtendedSignatureResultsAll));
        }

        [Fact]
        public void InstallDetector_NeedsTheKeyWithRegisteredPrograms()
        {
            string key = "SytaNixTest" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.False(InstallDetector.IsKeyInstalled(key));
                Registry.ClassesRoot.CreateSubKey(key).Close();
                Assert.False(InstallDetector.IsKeyInstalled(key));
                Registry.ClassesRoot.CreateSubKey(key + @"\" + AppConst.RegisteredProgramsKey).Close();
                Assert.True(InstallDetector.IsKeyInstalled(key));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(key, false);
            }
        }
    }
}
