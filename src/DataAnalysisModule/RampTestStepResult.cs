/*
 * Holds one step's direction flag and its maximum, minimum and average error as plain get/set
 * properties over backing fields; values start as false and 0.
 */
namespace DataAnalysisModule
{
    public class RampTestStepResult
    {
        private float _maxError;

        private float _averageError;

        private float _minError;

        private bool _isUp;

        public bool IsUp
        {
            get
            {
                return this._isUp;
            }
            set
            {
                this._isUp = value;
            }
        }

        /// <summary>
        /// Setters store whatever they receive; nothing keeps MinError ≤ AverageError ≤ MaxError.
        /// </summary>
        public float MaxError
        {
            get
            {
                return this._maxError;
            }
            set
            {
                this._maxError = value;
            }
        }

        public float MinError
        {
            get
            {
                return this._minError;
            }
            set
            {
                this._minError = value;
            }
        }

        public float AverageError
        {
            get
            {
                return this._averageError;
            }
            set
            {
                this._averageError = value;
            }
        }
    }
}
