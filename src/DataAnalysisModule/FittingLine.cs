/*
 * Fits a straight line y = k*x + b to a set of points by least squares. The constructor copies the
 * points and computes the five sums once, so later changes to the caller's list have no effect.
 * getCoefficient then derives k and b from those sums, either by the closed-form formula or, when
 * the flag is false, through the correlation and standard deviation helpers.
 */
namespace DataAnalysisModule
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;

    /// <summary>
    /// 给定若干 X-Y 坐标，求它们的线形拟合系数：
    /// y = k * x + b
    /// https://zh.wikipedia.org/wiki/%E7%B7%9A%E6%80%A7%E5%9B%9E%E6%AD%B8
    /// http://wenku.baidu.com/view/bbe540be960590c69ec376c2.html
    /// </summary>
    class FittingLine
    {   
        #region Fields
        /// <summary>
        /// These are the sums over all points of x, y, x·y, x² and y²; each product is formed in
        /// float precision before it is added to the double sum.
        /// </summary>
        private readonly double sum_x, sum_y, sum_xy, sum_xx, sum_yy;   //求和

        /// <summary>
        /// 是否直接使用最小二乘公式
        /// </summary>
        private readonly bool forceOrigin = true;

        private readonly List<PointF> m_PointFList = null;
        #endregion 

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="y"></param>
        /// <param name="forceOrigin"></param>
        public FittingLine(List<PointF> y, bool forceOrigin = true)
        {
            m_PointFList = new List<PointF>();

            for (int i = 0; i < y.Count; i++)
            {
                m_PointFList.Add(y[i]);
            }
            this.forceOrigin = forceOrigin;

            getXYSum(out sum_x, out sum_y, out sum_xy, out sum_xx, out sum_yy);
        }

        /// <summary>
        /// 根据坐标输出直线系数
        /// 参考资料：
        /// http://wenku.baidu.com/view/c299c740caaedd3383c4d327.html
        /// </summary>
        /// <param name="k"></param>
        /// <param name="b"></param>
        public void getCoefficient(out double k, out double b)
        {
            int count = m_PointFList.Count;

            if (count <= 0)
            {
                k = 0;
                b = 0;
                return;
            }

            if (forceOrigin)
            {
                // Example: (0,1), (1,3), (2,5) give sums 3, 9, 13 and 5 for x, y, xy and xx, so k
                // = (39-27)/(15-9) = 2 and b = (45-39)/6 = 1. When all x are equal the shared
                // denominator is zero, and the double results become NaN or infinity instead of
                // throwing.
                k = (count * sum_xy - sum_x * sum_y) / (count * sum_xx - sum_x * sum_x);
                b = (sum_y * sum_xx - sum_x * sum_xy) / (count * sum_xx - sum_x * sum_x);
            }
            else
            {
                double sx = getSX();
                double sy = getSY();
                double r = getR();
                // This branch gives the same slope as the closed form, but a zero spread of x is
                // replaced by 0.001; since r is then 0, k is 0 and b is the mean of y.
                if (sx == 0)
                {
                    sx = 0.001;
                }
                k = r * sy / sx;
                b = (sum_y - sum_x * k) / count;
            }
        }

        private void getXYSum(out double sum_x, out double sum_y, out double sum_xy, out double sum_xx, out double sum_yy)
        {
            int count = m_PointFList.Count;

            sum_x = 0;
            sum_y = 0;
            sum_xy = 0;
            sum_xx = 0;
            sum_yy = 0;

            for (int i = 0; i < count; i++)
            {
                PointF p = m_PointFList[i];

                sum_x = sum_x + p.X;
                sum_y = sum_y + p.Y;
                sum_xy = sum_xy + p.X * p.Y;
                sum_xx = sum_xx + p.X * p.X;
                sum_yy = sum_yy + p.Y * p.Y;
            }
        }
        private double getSX()
        {
            int count = m_PointFList.Count;
            if (count <= 0)
            {
                return 0;
            }

            // This is the sample standard deviation, dividing by n-1; a single point gives 0/0,
            // which is NaN in double arithmetic.
            return Math.Sqrt((count * sum_xx - sum_x * sum_x) / count / (count - 1));
        }
        private double getSY()
        {
            int count = m_PointFList.Count;
            if (count <= 0)
            {
                return 0;
            }
            return Math.Sqrt((count * sum_yy - sum_y * sum_y) / count / (count - 1));
        }
        private double getR()
        {
            int count = m_PointFList.Count;
            if (count <= 0)
            {
                return 0;
            }
            double r = 0;
            r = count * sum_xy - sum_x * sum_y;
            double t = Math.Sqrt((count * sum_xx - sum_x * sum_x) * (count * sum_yy - sum_y * sum_y));
            // This is the Pearson correlation; it is 0 when x or y is constant.
            if (t != 0)
            {
                r = r / t;
            }
            else
            {
                r = 0;
            }
            return r;
        }
    }   
}
