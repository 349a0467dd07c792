using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1Chart;
using DataAnalysisModule;
using Xunit;
using static DataAnalysisModule.CommonStringUtil;

// Open forms, the static text map and unit, and the settings file are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SytaNix.Tests
{
    /// <summary>Runs Windows Forms code on an STA thread and answers the dialogs it opens.</summary>
    static class Ui
    {
        public static void Sta(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    CommonHelper.SetCurrentThreadCultureInfo();
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(90)), "UI test hung");
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Runs action while a timer hands each new modal dialog of this thread to the next answer;
        /// dialogs beyond the answers, or left open by one for 2 s, are closed. Returns the dialogs seen.
        /// </summary>
        public static List<Form> Answering(Action action, params Action<Form>[] answers)
        {
            var seen = new List<Form>();
            var ticks = new Dictionary<Form, int>();
            Exception failure = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible && !x.InvokeRequired).ToList())
                {
                    if (!seen.Contains(f))
                    {
                        seen.Add(f);
                        ticks[f] = 0;
                        Action<Form> answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : Close;
                        // Posted, not run in the tick: an answer that opens another dialog must leave the timer free.
                        f.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                answer(f);
                            }
                            catch (Exception e)
                            {
                                failure = failure ?? e;
                                f.Close();
                            }
                        }));
                    }
                    else if (++ticks[f] > 20)
                    {
                        f.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return seen;
        }

        public static readonly Action<Form> Ok = f => ((IButtonControl)f.AcceptButton).PerformClick();
        public static readonly Action<Form> Close = f => f.Close();

        /// <summary>Types the path into a file dialog and confirms it.</summary>
        public static Action<Form> File(string path)
        {
            return f =>
            {
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Ok(f);
            };
        }

        public static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
        }

        /// <summary>The text of a message box.</summary>
        public static string Text(Form f)
        {
            return Get<string>(f, "msgbox_text");
        }

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }

    /// <summary>Equal within 0.001.</summary>
    sealed class Near : IEqualityComparer<float>, IEqualityComparer<double>
    {
        public static readonly Near Float = new Near();

        public bool Equals(float a, float b)
        {
            return Math.Abs(a - b) < 0.001;
        }

        public bool Equals(double a, double b)
        {
            return Math.Abs(a - b) < 0.001;
        }

        public int GetHashCode(float v)
        {
            return 0;
        }

        public int GetHashCode(double v)
        {
            return 0;
        }
    }

    /// <summary>A ViewDiagResult in a shown Form, driven through IDiagCtrl as the host does.</summary>
    sealed class Host : IDisposable
    {
        public readonly Form Form = new Form { Size = new Size(1000, 760) };
        public readonly ViewDiagResult View = new ViewDiagResult { Dock = DockStyle.Fill };

        public Host(SignatureType type, EPressureUnitType unit = EPressureUnitType.psi, bool multiple = true)
        {
            Form.Controls.Add(View);
            Form.Show();
            Ctrl.Initialize(type, unit, multiple);
            Application.DoEvents();
        }

        /// <summary>Runs check on a shown view of that type, on an STA thread.</summary>
        public static void Run(SignatureType type, Action<Host> check, EPressureUnitType unit = EPressureUnitType.psi, bool multiple = true)
        {
            Ui.Sta(() =>
            {
                using (var h = new Host(type, unit, multiple))
                {
                    check(h);
                }
            });
        }

        public IDiagCtrl Ctrl
        {
            get { return View; }
        }

        public void Import(string file)
        {
            Ctrl.ImportData(file, HardCoding.FisherId, HardCoding.DvcAP, Data.Text(file));
            Application.DoEvents();
        }

        /// <summary>The charts laid out, in placement order.</summary>
        public List<DiagCtrl> Shown
        {
            get { return View.Controls[0].Controls.Cast<DiagCtrl>().ToList(); }
        }

        public DiagCtrl Chart(SignatureType type)
        {
            return Shown.Single(c => Charts.Type(c) == type);
        }

        public DiagCtrl Field(string name)
        {
            return Ui.Get<DiagCtrl>(View, name);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    static class Charts
    {
        public static SignatureType Type(DiagCtrl c)
        {
            return Ui.Get<SignatureType>(c, "m_sigType");
        }

        public static C1Chart Chart(DiagCtrl c)
        {
            return Ui.Get<C1Chart>(c, "chart");
        }

        public static List<SignatureResultEntry> Results(DiagCtrl c)
        {
            return Ui.Get<List<SignatureResultEntry>>(c, "_results");
        }

        public static IList<ChartDataSeries> Series(DiagCtrl c)
        {
            return Chart(c).ChartGroups[0].ChartData.SeriesList;
        }

        public static PointF[] Points(ChartDataSeries s)
        {
            return Ui.Get<PointF[]>(s.PointData, "Points");
        }

        /// <summary>The chart's menu item of that name, found through its context menu.</summary>
        public static ToolStripMenuItem Item(DiagCtrl c, string name)
        {
            return Items(c).Single(i => i.Name == name);
        }

        public static IEnumerable<ToolStripMenuItem> Items(DiagCtrl c)
        {
            return Items(Chart(c).ContextMenuStrip.Items);
        }

        static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            return items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Items(i.DropDownItems)));
        }
    }

    /// <summary>Sample files of examples/data, signature documents with known answers, and the settings file.</summary>
    static class Data
    {
        static readonly string Dir = FindDir();

        static string FindDir()
        {
            var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(d.FullName, "examples", "data")))
            {
                d = d.Parent;
            }
            return Path.Combine(d.FullName, "examples", "data");
        }

        public static string File(string name)
        {
            return Path.Combine(Dir, name);
        }

        public static string Text(string name)
        {
            return System.IO.File.ReadAllText(File(name));
        }

        public static string Doc(string type, string settings, params string[] trends)
        {
            return "<Data Type=\"" + type + "\" CreateTime=\"2024-01-01T00:00:00\" Tag=\"T-1\" SerialNumber=\"S-1\"><Settings " + settings + "/><Results/>" + string.Concat(trends) + "</Data>";
        }

        public static string Trend(string attributes, string points, string setPoints = null)
        {
            return "<TrendDataSet " + attributes + "><Points>" + points + "</Points>" + (setPoints == null ? "" : "<SetPoints>" + setPoints + "</SetPoints>") + "</TrendDataSet>";
        }

        /// <summary>A 0 to 50 % step at t = 2 s sampled every second: Td 0.25 s, T63 1.717 s, T86 2.2 s, overshoot 10 %, average error 5/6 after T86.</summary>
        public const string StepPoints = "0,0,1,0,2,0,3,10,4,40,5,55,6,50,7,50,8,50,9,50,10,50", StepSetPoints = "0,0,2,0,2,50,10,50";
        public static readonly string Step = Doc(ConversionUtil.SigType_Step, "unit=\"psi\"", Trend("Interval=\"1\"", StepPoints, StepSetPoints));

        /// <summary>Ramp in mA (air to open), errors of 1 % on both lines; their fits sit 1.6 % apart and their midpoint bulges 0.8 % above its own fit at 50 %.</summary>
        public static readonly string Ramp = Doc(ConversionUtil.SigType_Ramp, "unit=\"psi\"", Trend("", "4,-1,8,24,12,51,16,74,20,99"), Trend("", "20,101,16,76,12,51,8,26,4,1"));

        /// <summary>Opening line y = 10(x - 3), closing line y = 12.5(x - 5) (x psi, y %): 0 % at 3 and 5 psi, 100 % at 13 psi.</summary>
        public const string Open = "3,0,4,10,5,20,6,30,7,40,8,50,9,60,10,70,11,80,12,90,13,100";
        public const string Close = "13,100,12,87.5,11,75,10,62.5,9,50,8,37.5,7,25,6,12.5,5,0";

        public static string Signature(string type, string settings = "unit=\"psi\"", string open = Open)
        {
            return Doc(type, settings, Trend("StartPressure=\"0\" EndPressure=\"100\"", open), Trend("", Close));
        }

        /// <summary>Writes every node of the settings file DataAnalysisConfig reads.</summary>
        public static void Settings(string threshold = "10", string smooth = "0", string averages = "3", string distance = "10", string noise = "5", string log = "0")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PATHIFSXML));
            var values = new Dictionary<string, string>
            {
                { NODENAME_THRESHOLD, threshold }, { NODENAME_SMOOTH, smooth }, { NODENAME_AVERAGINGSIZE, averages }, { NODENAME_CROPEXTLOOP, "1" },
                { NODENAME_LIVETUNING, smooth }, { NODENAME_DIAGNOSTIC, distance }, { NODENAME_LOGSHOWCHECK, log }, { NODENAME_NOISETHRESHOLD, noise },
            };
            System.IO.File.WriteAllText(PATHIFSXML, "<" + NODE_PATHCONFIG + ">" + string.Concat(values.Select(v => "<" + v.Key + ">" + v.Value + "</" + v.Key + ">")) + "</" + NODE_PATHCONFIG + ">");
        }

        public static string Setting(string name)
        {
            return new XmlDocument { InnerXml = System.IO.File.ReadAllText(PATHIFSXML) }.SelectSingleNode(NODE_PATHCONFIG + "/" + name).InnerText;
        }
    }
}
