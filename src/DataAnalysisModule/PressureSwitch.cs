using System.Drawing;

namespace DataAnalysisModule
{
    /// <summary>
    /// Converts pressures between psi, bar and kPa.
    /// </summary>
    public static class PressureSwitch
    {
        /// <summary>
        /// psi in one unit of the given type; 1 for an unsupported type.
        /// </summary>
        private static float PsiPerUnit(EPressureUnitType unit)
        {
            switch (unit)
            {
                case EPressureUnitType.bar: return 14.503774f;
                case EPressureUnitType.kPa: return 0.14503774f;
                default: return 1f;
            }
        }

        /// <summary>
        /// The factor that turns a pressure in <paramref name="from"/> into one in
        /// <paramref name="to"/>, e.g. psi to bar gives 0.0689476.
        /// </summary>
        public static float GetFactor(EPressureUnitType from, EPressureUnitType to)
        {
            return PsiPerUnit(from) / PsiPerUnit(to);
        }

        /// <summary>
        /// Converts the pressure axis (x) of the points. Returns false, with the points unchanged,
        /// when either unit is not supported.
        /// </summary>
        public static bool PressureDataSwitch(EPressureUnitType fromUnit, PointF[] points, EPressureUnitType toUnit, out PointF[] converted)
        {
            converted = points;
            if (points == null || fromUnit == EPressureUnitType.NotSupportTpye || toUnit == EPressureUnitType.NotSupportTpye)
            {
                return false;
            }
            float factor = GetFactor(fromUnit, toUnit);
            converted = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                converted[i] = new PointF(points[i].X * factor, points[i].Y);
            }
            return true;
        }
    }
}
