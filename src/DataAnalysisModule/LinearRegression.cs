/*
 * Fits a straight line to a list of points: the constructor sums X, Y, XY, XX and YY over the
 * points once, and GetSlopeAndIntercept turns those sums into a slope and intercept, either by the
 * closed-form least-squares formulas or from the correlation coefficient and the two sample
 * standard deviations. The sums are taken once, but the point count is read from the list on every
 * call, so the results stay consistent only while the list is left unchanged.
 */
namespace DataAnalysisModule {
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    internal class LinearRegression
    {
        public double SumX;
        public double SumY;
        public double SumXY;
        public double SumXX;
        public double SumYY;
        private readonly bool useLeastSquares;
        private readonly List<PointF> points;

        public LinearRegression(List<PointF> points, bool useLeastSquares)
        {
            this.points = points;
            this.ComputeSums(out this.SumX, out this.SumY, out this.SumXY, out this.SumXX, out this.SumYY);
            this.useLeastSquares = useLeastSquares;
        }

        public void GetSlopeAndIntercept(out double slope, out double intercept)
        {
            // An empty list yields a slope and intercept of 0 rather than dividing by a zero
            // count.
            int count = this.points.Count;
            if (count <= 0)
            {
                slope = 0.0;
                intercept = 0.0;
            }
            else if (this.useLeastSquares)
            {
                // For example, points (0,1), (1,3), (2,5) give n=3, SumX=3, SumY=9, SumXY=13 and
                // SumXX=5, so slope = (39-27)/(15-9) = 2 and intercept = (45-39)/6 = 1; when all X
                // are equal the shared denominator is 0 and the double division yields infinity or
                // NaN.
                slope = ((count * this.SumXY) - (this.SumX * this.SumY)) / ((count * this.SumXX) - (this.SumX * this.SumX));
                intercept = ((this.SumY * this.SumXX) - (this.SumX * this.SumXY)) / ((count * this.SumXX) - (this.SumX * this.SumX));
            }
            else
            {
                double stdDevX = 0.0;
                double stdDevY = 0.0;
                double correlation = 0.0;
                stdDevX = this.StdDevX();
                stdDevY = this.StdDevY();
                correlation = this.CorrelationCoefficient();
                if (!(stdDevX > 0.0))
                {
                    // A zero spread in X, or NaN from a single point or a variance rounded below
                    // zero, is replaced by 0.001 to avoid division by zero; with the correlation
                    // and the spread in Y at 0 the slope is 0, a flat line through the mean point.
                    stdDevX = 0.001;
                    stdDevY = 0.0;
                    correlation = 0.0;
                }
                // r times sY over sX reduces to the least-squares slope, and the intercept is mean
                // Y minus slope times mean X, so both modes give the same line whenever X varies.
                slope = ((correlation * stdDevY) / stdDevX);
                intercept = ((this.SumY - (this.SumX * slope)) / count);
            }
        }

        private void ComputeSums(out double sumX, out double sumY, out double sumXY, out double sumXX, out double sumYY)
        {
            int count = this.points.Count;
            sumX = 0.0;
            sumY = 0.0;
            sumXY = 0.0;
            sumXX = 0.0;
            sumYY = 0.0;
            for (int i = 0; i < count; i++)
            {
                PointF point = this.points[i];
                sumX += point.X;
                sumY += point.Y;
                sumXY += point.X * point.Y;
                sumXX += point.X * point.X;
                sumYY += point.Y * point.Y;
            }
        }

        private double StdDevX()
        {
            int count = this.points.Count;
            // Sample standard deviation from the stored sums: (n·SumXX − SumX²) divided by n and
            // then by n − 1 is the variance with n − 1 in the denominator.
            return Math.Sqrt(((count * this.SumXX) - (this.SumX * this.SumX)) / count / (count - 1));
        }

        private double StdDevY()
        {
            int count = this.points.Count;
            return Math.Sqrt(((count * this.SumYY) - (this.SumY * this.SumY)) / count / (count - 1));
        }

        private double CorrelationCoefficient()
        {
            int count = this.points.Count;
            double correlation = 0.0;
            correlation = (count * this.SumXY) - (this.SumX * this.SumY);
            // When either coordinate has no spread this product is 0, and the coefficient is
            // reported as 0 instead of being divided.
            double denominator = Math.Sqrt(((count * this.SumXX) - (this.SumX * this.SumX)) * ((count * this.SumYY) - (this.SumY * this.SumY)));
            if (denominator != 0.0)
            {
                correlation /= denominator;
            }
            else
            {
                correlation = 0.0;
            }
            return correlation;
        }
    }
}
