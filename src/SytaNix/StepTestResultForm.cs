using System.Collections.Generic;
using System.Windows.Forms;
using DataAnalysisModule;

namespace SytaNix
{
    /// <summary>
    /// Summary statistics of the step chart: one row per step of every loaded entry, the entry's
    /// Label on its first row. A timing the step never reached is left blank.
    /// </summary>
    public class StepTestResultForm : Form
    {
        private DataGridView grid;
        private Button btnOK;

        public StepTestResultForm(List<SignatureResultEntry> results)
        {
            InitializeComponent();
            string[] headers =
            {
                DialogTexts.Translate(DialogTexts.Signature),
                DialogTexts.Translate(GeneratedStrings.m_Step),
                DialogTexts.Translate(DialogTexts.Start) + DialogTexts.PercentUnit,
                DialogTexts.Translate(DialogTexts.End) + DialogTexts.PercentUnit,
                DialogTexts.Translate(GeneratedStrings.m_Overshoot) + DialogTexts.PercentUnit,
                DialogTexts.Translate(GeneratedStrings.m_T86) + DialogTexts.SecondUnit,
                DialogTexts.Translate(GeneratedStrings.m_T63) + DialogTexts.SecondUnit,
                DialogTexts.Translate(GeneratedStrings.m_Td) + DialogTexts.SecondUnit,
                DialogTexts.Translate(GeneratedStrings.m_Avg_Error) + DialogTexts.PercentUnit,
            };
            foreach (string header in headers)
            {
                AddColumn(header);
            }

            foreach (SignatureResultEntry entry in results)
            {
                StepTestResult result = entry.Results as StepTestResult;
                if (result == null)
                {
                    continue;
                }
                int k = 1;
                foreach (StepTestStepResult step in result.StepResults)
                {
                    grid.Rows.Add(k == 1 ? entry.Label : string.Empty, k.ToString(),
                        DialogTexts.Format(step.Start), DialogTexts.Format(step.End), DialogTexts.Format(step.MaxOvershoot),
                        DialogTexts.Format(step.T86), DialogTexts.Format(step.T63), DialogTexts.Format(step.Td),
                        DialogTexts.Format(step.AverageError));
                    k++;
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
            this.grid.Size = new System.Drawing.Size(736, 336);
            this.grid.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(673, 356);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = DialogTexts.Translate(ConfigStringUtil.CONFIRM);
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // StepTestResultForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 393);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnOK);
            this.MinimizeBox = false;
            this.Name = "StepTestResultForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = DialogTexts.Translate(GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem_Tag, GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem_Text);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
