using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataAnalysisModule;

namespace SytaNix
{
    /// <summary>
    /// Summary statistics of the ramp chart. Each loaded entry gives a row with its Label and the
    /// values named in ReportConstants.RampTest_ResultProperties, then one row per step with its
    /// direction and its maximum, minimum and average error under the step error columns.
    /// </summary>
    public class RampTestResultForm : Form
    {
        private DataGridView grid;
        private Button btnOK;

        public RampTestResultForm(List<SignatureResultEntry> results)
        {
            InitializeComponent();
            string[] properties = ReportConstants.RampTest_ResultProperties;
            AddColumn(DialogTexts.Translate(DialogTexts.Signature));
            AddColumn(DialogTexts.Translate(GeneratedStrings.m_Step));
            foreach (string property in properties)
            {
                AddColumn(DialogTexts.Translate(property));
            }
            int maxColumn = 2 + Array.IndexOf(properties, nameof(RampTestResult.StepMaxError));
            int minColumn = 2 + Array.IndexOf(properties, nameof(RampTestResult.StepMinError));
            int averageColumn = 2 + Array.IndexOf(properties, nameof(RampTestResult.StepAverageError));

            foreach (SignatureResultEntry entry in results)
            {
                RampTestResult result = entry.Results as RampTestResult;
                if (result == null)
                {
                    continue;
                }
                DataGridViewRow row = grid.Rows[grid.Rows.Add()];
                row.Cells[0].Value = entry.Label;
                for (int i = 0; i < properties.Length; i++)
                {
                    row.Cells[i + 2].Value = ReflectUtil.GetFloatObjectProperty(result, properties[i]);
                }
                foreach (RampTestStepResult step in result.StepResults)
                {
                    row = grid.Rows[grid.Rows.Add()];
                    row.Cells[1].Value = DialogTexts.Translate(step.IsUp ? GeneratedStrings.m_Up : GeneratedStrings.m_Dn);
                    row.Cells[maxColumn].Value = DialogTexts.Format(step.MaxError);
                    row.Cells[minColumn].Value = DialogTexts.Format(step.MinError);
                    row.Cells[averageColumn].Value = DialogTexts.Format(step.AverageError);
                }
            }
        }

        private void AddColumn(string header)
        {
            grid.Columns[grid.Columns.Add(header, header)].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.btnOK = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.Size = new System.Drawing.Size(776, 336);
            this.grid.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(713, 356);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = DialogTexts.Translate(ConfigStringUtil.CONFIRM);
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // RampTestResultForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 393);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnOK);
            this.MinimizeBox = false;
            this.Name = "RampTestResultForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = DialogTexts.Translate(GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem_Tag, GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem_Text);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
