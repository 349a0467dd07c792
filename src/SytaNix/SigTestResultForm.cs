using System.Collections.Generic;
using System.Windows.Forms;
using DataAnalysisModule;

namespace SytaNix
{
    /// <summary>
    /// Summary statistics of the standard and extended signature charts: one row per loaded entry
    /// with its Label and the eight values named first in ReportConstants.SigTest_ResultProperties.
    /// As in CalSignResultClass, all but the 4th, 6th and 8th value carry the pressure unit.
    /// </summary>
    public class SigTestResultForm : Form
    {
        private DataGridView grid;
        private Button btnOK;

        public SigTestResultForm(string title, List<SignatureResultEntry> results)
        {
            InitializeComponent();
            this.Text = title;
            string unit = ViewDiagResult.DTMSettingPressureUnitType.ToString();
            AddColumn(DialogTexts.Translate(DialogTexts.Signature));
            for (int j = 0; j < 8; j++)
            {
                string header = DialogTexts.Translate(ReportConstants.SigTest_ResultProperties[j]);
                AddColumn(3 == j || 5 == j || 7 == j ? header : string.Format(DialogTexts.UnitFormat, header, unit));
            }

            foreach (SignatureResultEntry entry in results)
            {
                ExtSigTestResult result = entry.Results as ExtSigTestResult;
                if (result == null)
                {
                    continue;
                }
                object[] cells = new object[9];
                cells[0] = entry.Label;
                for (int j = 0; j < 8; j++)
                {
                    cells[j + 1] = ReflectUtil.GetFloatObjectProperty(result, ReportConstants.SigTest_ResultProperties[j]);
                }
                grid.Rows.Add(cells);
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
            this.grid.Size = new System.Drawing.Size(776, 236);
            this.grid.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(713, 256);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = DialogTexts.Translate(ConfigStringUtil.CONFIRM);
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // SigTestResultForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 293);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnOK);
            this.MinimizeBox = false;
            this.Name = "SigTestResultForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
