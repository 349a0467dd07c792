/*
 * Base dialog: the constructor builds an empty read-only grid, and subclasses add unsortable
 * columns through AddColumn, so rows keep the order in which they are added, then fill the
 * protected grid. OK also serves as the cancel button.
 */
using System.Windows.Forms;
using DataAnalysisModule;

namespace SytaNix
{
    /// <summary>
    /// The summary statistics dialog the step, ramp and signature result forms fill: a read-only
    /// grid of the loaded entries' results and an OK button.
    /// </summary>
    public class SummaryStatisticsForm : Form
    {
        protected DataGridView grid;
        private Button btnOK;

        public SummaryStatisticsForm()
        {
            InitializeComponent();
        }

        protected void AddColumn(string header)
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
            // SummaryStatisticsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 393);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnOK);
            this.MinimizeBox = false;
            this.Name = "SummaryStatisticsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = DialogTexts.Translate(GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem_Tag, GeneratedStrings.m_viewSummaryStatiscToolStripMenuItem_Text);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
