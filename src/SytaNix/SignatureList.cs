/*
 * A modal picker whose constructor fills a grid from the imported list and whose OK handler edits
 * that same list in place. Each row keeps its SignatureData in Row.Tag, so OK maps ticked rows
 * back to list items through the row itself rather than through the cell texts. Only column 0 can
 * be edited; the Loaded column and the four text columns are read-only. The caller sees the result
 * through its own reference to the list, and Cancel comes from the button's DialogResult without
 * touching it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataAnalysisModule;
using SytaNix.Signature;

namespace SytaNix
{
    /// <summary>
    /// Selection dialog for the signatures read from a file. It lists those the view can show (all
    /// of them when hide-all is enabled, else those of the view's type, as ImportData filters), marks
    /// those already loaded from that file, and ticks them for keeping; when none of that file is
    /// loaded yet, every listed signature starts ticked. OK removes from the imported list every
    /// signature that is not ticked, since the caller stores that same list; Cancel changes nothing.
    /// </summary>
    public class SignatureList : Form
    {
        /// <summary>
        /// The caller's list, kept so OK can prune it in place; when the caller passed null, OK
        /// removes nothing.
        /// </summary>
        private readonly List<SignatureData> _imported;

        private DataGridView grid;
        private Button btnOK;
        private Button btnCancel;

        public SignatureList(List<SignatureData> imported, List<SignatureData> current, bool enableHideAll, SignatureType type)
        {
            InitializeComponent();
            _imported = imported;
            // Column order matters: btnOK_Click reads the tick from cell 0, and the values passed
            // to Rows.Add below follow this order (select, loaded, tag, type, serial number,
            // create time).
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = DialogTexts.Translate(DialogTexts.Select), Name = "colSelect" });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = DialogTexts.Translate(DialogTexts.Loaded), Name = "colLoaded", ReadOnly = true });
            foreach (string header in new string[] { SignatureDataField.Tag, SignatureDataField.Type, SignatureDataField.SerialNumber, SignatureDataField.CreateTime })
            {
                grid.Columns[grid.Columns.Add(header, DialogTexts.Translate(header))].ReadOnly = true;
            }
            // With no imported list the grid keeps only its headers, and OK picks nothing.
            if (imported == null)
            {
                return;
            }

            // The view's type is turned into the string form held in SignatureData.Type, so the
            // filter compares strings.
            string testType = ConversionUtil.ConvertToTestTypeString(type);
            List<SignatureData> shown = imported.FindAll(delegate(SignatureData item)
            {
                return enableHideAll || item.Type == testType;
            });
            // This is computed over the shown rows only: with two listed signatures and no match,
            // both start ticked; with one match, only that one starts ticked.
            bool anyLoaded = current != null && shown.Exists(delegate(SignatureData item) { return IsLoaded(item, current); });
            foreach (SignatureData item in shown)
            {
                bool loaded = current != null && IsLoaded(item, current);
                DataGridViewRow row = grid.Rows[grid.Rows.Add(!anyLoaded || loaded, loaded, item.Tag, item.Type, item.SerialNumber, item.CreateTime.ToString())];
                row.Tag = item;
            }
        }

        /// <summary>
        /// A signature is the same as a loaded one when their guids match; signatures without a guid
        /// are compared by type, tag and creation time.
        /// </summary>
        private static bool IsLoaded(SignatureData item, List<SignatureData> current)
        {
            return current.Exists(delegate(SignatureData loaded)
            {
                // A signature with a guid matches only on that guid, and one without a guid
                // matches only a loaded signature that also has none.
                return item.Guid != null ? item.Guid == loaded.Guid
                    : loaded.Guid == null && item.Type == loaded.Type && item.Tag == loaded.Tag && item.CreateTime == loaded.CreateTime;
            });
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit commits a checkbox the user has just clicked; without it, a cell still being
            // edited could keep its old value and be missed.
            grid.EndEdit();
            List<SignatureData> picked = new List<SignatureData>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Unticked or never-set cells (false or null) do not count; only a boxed true
                // does.
                if (true.Equals(row.Cells[0].Value))
                {
                    picked.Add((SignatureData)row.Tag);
                }
            }
            if (_imported != null)
            {
                // Signatures hidden by the type filter have no row, so they are never in picked
                // and OK removes them from the list as well.
                _imported.RemoveAll(delegate(SignatureData item) { return !picked.Contains(item); });
            }
            // Setting DialogResult closes the modal dialog and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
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
            this.grid.RowHeadersVisible = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(636, 306);
            this.grid.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(492, 326);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = DialogTexts.Translate(ConfigStringUtil.CONFIRM);
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(573, 326);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = DialogTexts.Translate(ConfigStringUtil.CANCEL);
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SignatureList
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 363);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "SignatureList";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = DialogTexts.Translate(GeneratedStrings.m_manageSignatureToolStripMenuItem_Tag, GeneratedStrings.m_manageSignatureToolStripMenuItem_Text);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
