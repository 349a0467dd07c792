/*
 * Lets the user enter optional low and high limits for both chart axes. The caller sets the four
 * properties, shows the dialog and reads the properties back after OK; each getter parses its box
 * again on every read. OK stays open on the first non-empty box that is not a number, while Cancel
 * closes through the button's own DialogResult.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DataAnalysisModule;

namespace SytaNix
{
    /// <summary>
    /// Change-scale dialog of the chart menu. Each limit is optional: a box left empty gives null,
    /// and the caller then keeps that axis limit as it is. Numbers use "." (invariant culture).
    /// </summary>
    public class ScaleSetup : Form
    {
        private const string XAxisLowText = "X axis low";
        private const string XAxisHighText = "X axis high";
        private const string YAxisLowText = "Y axis low";
        private const string YAxisHighText = "Y axis high";
        private const string NotANumberText = "Please enter a number, or leave the box empty to keep the current limit.";

        private Label labelXLow;
        private Label labelXHigh;
        private Label labelYLow;
        private Label labelYHigh;
        private TextBox textBoxXLow;
        private TextBox textBoxXHigh;
        private TextBox textBoxYLow;
        private TextBox textBoxYHigh;
        private Button btnOK;
        private Button btnCancel;

        public ScaleSetup()
        {
            InitializeComponent();
        }

        public double? XAxisLow
        {
            get { return GetValue(textBoxXLow); }
            set { SetValue(textBoxXLow, value); }
        }

        public double? XAxisHigh
        {
            get { return GetValue(textBoxXHigh); }
            set { SetValue(textBoxXHigh, value); }
        }

        public double? YAxisLow
        {
            get { return GetValue(textBoxYLow); }
            set { SetValue(textBoxYLow, value); }
        }

        public double? YAxisHigh
        {
            get { return GetValue(textBoxYHigh); }
            set { SetValue(textBoxYHigh, value); }
        }

        private static void SetValue(TextBox box, double? value)
        {
            // "R" writes a round-trip string, so reading the property back returns the same
            // double: 0.1 is written as "0.1" and parses back to 0.1.
            box.Text = value.HasValue ? value.Value.ToString("R", CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Empty text, and text that is not a number, give null; OK does not close the dialog on the latter.
        /// </summary>
        private static double? GetValue(TextBox box)
        {
            double value;
            // Float style accepts a sign, a decimal point and an exponent such as "1e3", but not a
            // thousands separator, so "1,000" gives null.
            if (double.TryParse(box.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (TextBox box in new TextBox[] { textBoxXLow, textBoxXHigh, textBoxYLow, textBoxYHigh })
            {
                // An empty box means no limit, so only text that is present and unparsable stops
                // OK.
                if (box.Text.Trim().Length > 0 && !GetValue(box).HasValue)
                {
                    MessageBox.Show(this, DialogTexts.Translate(NotANumberText), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    box.Focus();
                    box.SelectAll();
                    return;
                }
            }
            // btnOK has no DialogResult of its own, so the dialog closes only here, after all four
            // boxes pass. As the AcceptButton, it also brings Enter to this handler.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Rows sit 30 pixels apart, with each box 3 pixels above its label. Tab order alternates
        /// label then box (0 and 1 up to 6 and 7), and OK and Cancel follow at 8 and 9.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelXLow = new Label();
            this.labelXHigh = new Label();
            this.labelYLow = new Label();
            this.labelYHigh = new Label();
            this.textBoxXLow = new TextBox();
            this.textBoxXHigh = new TextBox();
            this.textBoxYLow = new TextBox();
            this.textBoxYHigh = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labels and boxes, one row per limit
            // 
            Label[] labels = { labelXLow, labelXHigh, labelYLow, labelYHigh };
            TextBox[] boxes = { textBoxXLow, textBoxXHigh, textBoxYLow, textBoxYHigh };
            string[] texts = { XAxisLowText, XAxisHighText, YAxisLowText, YAxisHighText };
            string[] names = { "XLow", "XHigh", "YLow", "YHigh" };
            for (int i = 0; i < 4; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new System.Drawing.Point(12, 17 + i * 30);
                labels[i].Name = "label" + names[i];
                labels[i].TabIndex = 2 * i;
                labels[i].Text = DialogTexts.Translate(texts[i]);
                boxes[i].Location = new System.Drawing.Point(110, 14 + i * 30);
                boxes[i].Name = "textBox" + names[i];
                boxes[i].Size = new System.Drawing.Size(150, 20);
                boxes[i].TabIndex = 2 * i + 1;
            }
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(104, 138);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = DialogTexts.Translate(ConfigStringUtil.CONFIRM);
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(185, 138);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = DialogTexts.Translate(ConfigStringUtil.CANCEL);
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ScaleSetup
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 175);
            this.Controls.AddRange(labels);
            this.Controls.AddRange(boxes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScaleSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = DialogTexts.Translate(GeneratedStrings.m_changeScaleToolStripMenuItem_Tag, GeneratedStrings.m_changeScaleToolStripMenuItem_Text);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Texts shared by the chart dialogs: labels no project constant holds, and the lookup in
    /// ViewDiagResult.m_TextMap that DiagCtrl uses for its own texts (a key the map lacks keeps its
    /// text).
    /// </summary>
    internal static class DialogTexts
    {
        internal const string Signature = "Signature";
        internal const string Start = "Start";
        internal const string End = "End";
        internal const string Loaded = "Loaded";
        internal const string Select = "Select";
        internal const string PercentUnit = " (%)";
        internal const string SecondUnit = " (s)";
        internal const string UnitFormat = "{0} ({1})";

        internal static string Translate(string key)
        {
            // The key doubles as its own fallback, so an untranslated key is shown as it is.
            return Translate(key, key);
        }

        internal static string Translate(string key, string fallback)
        {
            string text;
            // A null key returns the fallback without touching the map.
            return key != null && ViewDiagResult.m_TextMap.TryGetValue(key, out text) ? text : fallback;
        }

        /// <summary>
        /// Two decimals, as ReflectUtil.GetFloatObjectProperty gives them; null gives a blank.
        /// </summary>
        internal static string Format(float? value)
        {
            // "f2" rounds to two decimals using the current culture's separator; for example,
            // 3.14159 gives "3.14".
            return value.HasValue ? value.Value.ToString("f2") : string.Empty;
        }
    }
}
