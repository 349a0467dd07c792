/*
 * Fills a grid of ramp-test summary statistics from loaded result entries. The constructor first
 * builds the columns: signature, step, then one per result property. It then walks the entries in
 * order and writes one summary row per ramp result, followed by that result's step rows. Entries
 * holding any other result type add no rows.
 */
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
    public class RampTestResultForm : SummaryStatisticsForm
    {
        public RampTestResultForm(List<SignatureResultEntry> results)
        {
            // Column 0 is the signature and column 1 the step, so property i lands in column i +
            // 2; the offsets below rely on this order.
            string[] properties = ReportConstants.RampTest_ResultProperties;
            AddColumn(DialogTexts.Translate(DialogTexts.Signature));
            AddColumn(DialogTexts.Translate(GeneratedStrings.m_Step));
            foreach (string property in properties)
            {
                AddColumn(DialogTexts.Translate(property));
            }
            // Adding 2 turns a property's index into its column: a property at index 3 sits in
            // column 5.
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
                // Rows.Add() returns the new row's index, which is used to fetch the row to fill.
                DataGridViewRow row = grid.Rows[grid.Rows.Add()];
                row.Cells[0].Value = entry.Label;
                for (int i = 0; i < properties.Length; i++)
                {
                    row.Cells[i + 2].Value = ReflectUtil.GetFloatObjectProperty(result, properties[i]);
                }
                foreach (RampTestStepResult step in result.StepResults)
                {
                    // Step rows leave column 0 blank and follow their entry's summary row, so only
                    // that summary row names the signature.
                    row = grid.Rows[grid.Rows.Add()];
                    row.Cells[1].Value = DialogTexts.Translate(step.IsUp ? GeneratedStrings.m_Up : GeneratedStrings.m_Dn);
                    row.Cells[maxColumn].Value = DialogTexts.Format(step.MaxError);
                    row.Cells[minColumn].Value = DialogTexts.Format(step.MinError);
                    row.Cells[averageColumn].Value = DialogTexts.Format(step.AverageError);
                }
            }
        }
    }
}
