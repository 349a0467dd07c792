/*
 * Runs a command-line diagnostics host. The "calc" and "friction" modes run CalSignResultClass on
 * file contents and print its results, while "view" and "config" open Windows Forms UI. Main
 * dispatches on the first argument. Window turns the options into a list of deferred calls that
 * run only once the form is shown, after the control has been registered with a Sink and
 * initialized. Sink answers the control's load requests by reading files and calling back into the
 * same control. Reported errors set the shared static exitCode through Fail, and Main or Window
 * returns that code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DataAnalysisModule;
using SytaNix;
using SytaNix.Signature;
using WelteRel;

namespace DiagHost
{
    /// <summary>
    /// Does the host frame application's part and no more: puts a ViewDiagResult in a Form and
    /// drives it through IDiagCtrl, calls CalSignResultClass through IDataAnlysis, and opens the
    /// DataAnalysisConfig dialog. Exit code 0 on success, 1 on a failed call, 2 on bad arguments.
    /// </summary>
    static class Program
    {
        const string Usage = "usage: DiagHost view [--type TYPE] [--unit UNIT] [--multiple] [--device MANU DEVTYPE TAG NAME] [--texts FILE]"
            + " [--import MANU DEVTYPE FILE] [--baseline MANU DEVTYPE FILE PARAM] [--datamanager FILE] [--comment TEXT]"
            + " [--unit-refresh UNIT] [--threshold N] [--menu ITEM SUBITEM on|off] [--disable-menu TAG,TAG] [--show-test FILE]"
            + " [--clear] [--exit-after SEC]\n"
            + "       DiagHost calc FILE UNIT | DiagHost friction LINE1FILE LINE2FILE | DiagHost config [--exit-after SEC]";

        /// <summary>
        /// Starts at 0 and is set to 1 by Fail but never reset, so one reported failure at any
        /// point during a window's life makes the process end with 1.
        /// </summary>
        static int exitCode;

        [STAThread]
        static int Main(string[] args)
        {
            CommonHelper.SetCurrentThreadCultureInfo();
            // Exceptions raised on the UI thread during the message loop, such as from Sink
            // callbacks, are routed here and recorded as failures.
            Application.ThreadException += (s, e) => Fail(e.Exception);
            string mode = args.Length > 0 ? args[0] : null;
            try
            {
                // Each mode needs an exact argument count. For example, "calc FILE" with only two
                // arguments matches no branch and falls through to the usage text with exit code
                // 2.
                if (mode == "calc" && args.Length == 3)
                {
                    return Calc(args[1], Parse<EPressureUnitType>(args[2]));
                }
                if (mode == "friction" && args.Length == 3)
                {
                    IDataAnlysis calc = new CalSignResultClass();
                    // Both files are trimmed, so trailing newlines never reach the calculator. A
                    // null result counts as a failed call.
                    float[] result = calc.GetSignOVDFrictionResult(File.ReadAllText(args[1]).Trim(), File.ReadAllText(args[2]).Trim());
                    Console.WriteLine("GetSignOVDFrictionResult: " + Join(result));
                    return result == null ? 1 : 0;
                }
                if (mode == "view" || mode == "config")
                {
                    return Window(mode, args);
                }
            }
            catch (UsageException e)
            {
                Console.Error.WriteLine(e.Message);
            }
            catch (Exception e)
            {
                // Runtime failures end with 1, while bad arguments (UsageException, including from
                // Parse in calc mode) end with 2, so a caller can tell them apart.
                Fail(e);
                return exitCode;
            }
            // Reached when no mode matched or after a UsageException was reported.
            Console.Error.WriteLine(Usage);
            return 2;
        }

        static int Calc(string file, EPressureUnitType unit)
        {
            IDataAnlysis calc = new CalSignResultClass();
            // The three getters are called on the same instance after GetSignResult. Calc returns
            // 0 regardless of what they return.
            Console.WriteLine("GetSignResult:\n" + calc.GetSignResult(File.ReadAllText(file), unit));
            Console.WriteLine("getResultArray: " + Join(calc.getResultArray()));
            Console.WriteLine("getResultString:\n" + calc.getResultString());
            Console.WriteLine("GetSignResultXml:\n" + calc.GetSignResultXml());
            return 0;
        }

        /// <summary>
        /// Parses the options, then runs the view's calls, in command-line order, once the window
        /// is shown (config mode opens the settings dialog instead).
        /// </summary>
        static int Window(string mode, string[] args)
        {
            // Both stay null while options are parsed. The deferred calls capture these variables
            // and read them only after the form has created the view below.
            ViewDiagResult view = null;
            IDiagCtrl ctrl = null;
            var sink = new Sink();
            var calls = new List<Action>();
            var type = SignatureType.StepTest;
            var unit = EPressureUnitType.psi;
            bool multiple = false;
            int exitAfter = 0;
            for (int i = 1; i < args.Length; i++)
            {
                // next advances the loop's own index, so each option consumes its values and the
                // loop resumes after them; "--menu A B on" moves i by three. If the arguments run
                // out, the message names the last argument read, not necessarily the option.
                Func<string> next = () => ++i < args.Length ? args[i] : Throw(args[i - 1] + " needs more values");
                string o = args[i];
                // In config mode only --exit-after is accepted, and any other option is rejected
                // before the switch.
                if (mode == "config" && o != "--exit-after") Throw("unknown option " + o);
                switch (o)
                {
                    case "--type": type = Parse<SignatureType>(next()); break;
                    case "--unit": unit = Parse<EPressureUnitType>(next()); break;
                    case "--multiple": multiple = true; break;
                    case "--exit-after": if (!int.TryParse(next(), out exitAfter)) Throw("--exit-after needs seconds"); break;
                    // Unlike the other value options, --device takes effect at parse time: it sets
                    // the Sink fields and the static DataAnalysisCommonWebSvc values immediately.
                    case "--device": sink.Manufacturer = next(); sink.DeviceType = next(); DataAnalysisCommonWebSvc.DeviceTag = next(); DataAnalysisCommonWebSvc.DeviceName = next(); break;
                    case "--texts": { string f = next(); calls.Add(() => ctrl.UpdateCtrlTexts(Compress(File.ReadAllBytes(f)))); break; }
                    case "--import": { string m = next(), d = next(), f = next(); calls.Add(() => sink.Import(m, d, f, null)); break; }
                    case "--baseline": { string m = next(), d = next(), f = next(), p = next(); calls.Add(() => sink.Import(m, d, f, p)); break; }
                    case "--datamanager": { string f = next(); calls.Add(() => ctrl.SetDataManagerFile(f)); break; }
                    case "--comment": { string t = next(); calls.Add(() => ctrl.SetComment(t)); break; }
                    case "--unit-refresh": { var u = Parse<EPressureUnitType>(next()); calls.Add(() => ctrl.RefreshGraphicsByPressureUnit(u)); break; }
                    case "--threshold": { string t = next(); calls.Add(() => ctrl.SetThresholdForExtSig(t)); break; }
                    case "--menu": { string it = next(), sub = next(), on = next(); calls.Add(() => ctrl.SetMenuItemState(it, sub, on == "on")); break; }
                    case "--disable-menu": { var tags = next().Split(',').ToList(); calls.Add(() => view.DisableRightClickMenu(tags)); break; }
                    // The lambda captures the variable unit, not its current value, so it uses the
                    // final --unit even when --show-test comes first on the command line.
                    case "--show-test": { string f = next(); calls.Add(() => view.DisplayDataManagementTest(unit, FirstSignature(f))); break; }
                    case "--clear": calls.Add(() => ctrl.ClearData()); break;
                    default: Throw("unknown option " + o); break;
                }
            }
            // The final unit name becomes the param that LoadFromDevice passes for baseline
            // imports.
            sink.Unit = unit.ToString();
            if (exitAfter > 0)
            {
                // This is a Windows Forms timer, which ticks only while a message loop runs.
                // ShowDialog or Application.Run below provides that loop.
                CloseAfter(exitAfter);
            }
            if (mode == "config")
            {
                // Config mode returns once the modal dialog closes, and only prints the
                // DialogResult.
                Console.WriteLine("DataAnalysisConfig: " + new DataAnalysisConfig().ShowDialog());
                return exitCode;
            }
            var form = new Form { Text = "DiagHost", Size = new Size(1024, 768) };
            form.Controls.Add(view = new ViewDiagResult { Dock = DockStyle.Fill });
            // The view is both the form's content and the IDiagCtrl that Sink calls back into, so
            // Ctrl must be set before RegisterEvent.
            sink.Ctrl = ctrl = view;
            form.Shown += delegate
            {
                try
                {
                    // The order is: register the sink, initialize with the parsed type, unit and
                    // multiple flag, then replay the calls in command-line order. A throwing call
                    // skips the rest, records exit code 1 and closes the form.
                    ctrl.RegisterEvent(sink);
                    ctrl.Initialize(type, unit, multiple);
                    calls.ForEach(call => call());
                    Console.WriteLine("GetSignatureType: " + ctrl.GetSignatureType());
                }
                catch (Exception e)
                {
                    Fail(e);
                    form.Close();
                }
            };
            Application.Run(form);
            return exitCode;
        }

        /// <summary>
        /// The first signature of a data-manager file, as the host's data management hands it on.
        /// </summary>
        static SignatureData FirstSignature(string file)
        {
            // With a null resolver, loading does not fetch external DTDs or entities.
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(file);
            return SignatureInformationExtractUtil.SignatureFromXML(doc.SelectSingleNode(SignatureCommonData.XmlPath_Signature));
        }

        /// <summary>
        /// The text map encoding ToolUtility.DecompressionString reads: Base64 of GZip of UTF-8
        /// "key TAB value" lines.
        /// </summary>
        static string Compress(byte[] text)
        {
            var buffer = new MemoryStream();
            using (var zip = new GZipStream(buffer, CompressionMode.Compress))
            {
                zip.Write(text, 0, text.Length);
            }
            // The buffer is read only after the GZipStream is disposed, because the gzip footer is
            // written on dispose. ToArray still works on the closed MemoryStream.
            return Convert.ToBase64String(buffer.ToArray());
        }

        /// <summary>
        /// After the given seconds, closes the topmost window every 300 ms until none is left.
        /// </summary>
        static void CloseAfter(int seconds)
        {
            // The first tick waits the given seconds. After that the interval drops to 300 ms, and
            // each tick closes the last open form, so a dialog opened over the main form closes
            // before the form itself.
            var timer = new Timer { Interval = seconds * 1000 };
            timer.Tick += delegate
            {
                timer.Interval = 300;
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (top == null) timer.Stop(); else top.Close();
            };
            timer.Start();
        }

        static void Fail(Exception e)
        {
            Console.Error.WriteLine(e);
            exitCode = 1;
        }

        static string Throw(string message)
        {
            throw new UsageException(message);
        }

        static T Parse<T>(string name)
        {
            try
            {
                // The match ignores case, so "PSI" parses as psi.
                return (T)Enum.Parse(typeof(T), name, true);
            }
            catch (ArgumentException)
            {
                throw new UsageException(name + " is no " + typeof(T).Name);
            }
        }

        class UsageException : Exception
        {
            public UsageException(string message) : base(message) { }
        }

        static string Join(float[] values)
        {
            // Prints at most four decimals with trailing zeros dropped: 1.5 gives "1.5" and
            // 0.123456 gives "0.1235". The separator follows the thread culture set in Main.
            return values == null ? "null" : string.Join(" ", values.Select(v => v.ToString("0.####")));
        }
    }

    /// <summary>
    /// Answers the control's load requests the way a host would: a file dialog, then
    /// ImportBaselineData, ImportData or SetDataManagerFile with the chosen file. Device data is
    /// taken as coming from the connected device (--device).
    /// </summary>
    class Sink : IDiagCtrlEvent
    {
        public IDiagCtrl Ctrl;
        public string Manufacturer, DeviceType, Unit;

        public void LoadFromDevice(LoadSignatureType loadType)
        {
            Console.WriteLine("LoadFromDevice " + loadType);
            string file = Pick();
            if (file != null)
            {
                // A Last load imports plain data. Every other load type imports a baseline with
                // the host's unit as its param.
                Import(Manufacturer, DeviceType, file, loadType == LoadSignatureType.Last ? null : Unit);
            }
        }

        public void LoadDataManagerFile()
        {
            Console.WriteLine("LoadDataManagerFile");
            string file = Pick();
            if (file != null)
            {
                Ctrl.SetDataManagerFile(file);
            }
        }

        /// <summary>
        /// Passes a device data file's content with its ids: ImportData without param,
        /// ImportBaselineData with it.
        /// </summary>
        public void Import(string manufacturerId, string deviceTypeId, string file, string param)
        {
            // The whole file is read as text, and its path is passed along as the first argument.
            string content = File.ReadAllText(file);
            if (param == null)
            {
                Ctrl.ImportData(file, manufacturerId, deviceTypeId, content);
            }
            else
            {
                Ctrl.ImportBaselineData(file, manufacturerId, deviceTypeId, content, param);
            }
        }

        static string Pick()
        {
            using (var dialog = new OpenFileDialog())
            {
                // Cancelling returns null, which both callers treat as nothing to load.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
