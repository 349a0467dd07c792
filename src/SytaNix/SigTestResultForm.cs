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
    public class SigTestResultForm : SummaryStatisticsForm
    {
        public SigTestResultForm(string title, List<SignatureResultEntry> results)
        {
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
    }
}
