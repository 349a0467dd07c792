/*
 * Builds a nine-column grid on the base summary dialog: column headers first, then one row per
 * StepTestStepResult of each entry whose Results is a StepTestResult, while other entries are
 * skipped. Cell values go through DialogTexts.Format, and the step number k counts from 1 within
 * each entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DataAnalysisModule;

namespace SytaNix
{
    /// <summary>
    /// Summary statistics of the step chart: one row per step of every loaded entry, the entry's
    /// Label on its first row. A timing the step never reached is left blank.
    /// </summary>
    public class StepTestResultForm : SummaryStatisticsForm
    {
        public StepTestResultForm(List<SignatureResultEntry> results)
        {
            // This order must match the cell order of grid.Rows.Add below; percent columns get
            // PercentUnit and timing columns SecondUnit.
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
                // k restarts at 1 for each entry, so an entry with three steps gives rows numbered
                // 1, 2 and 3, with its label only on row 1 and empty label cells on rows 2 and 3.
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
    }
}
