/*
 * A mutable pair of strings, Name and Value, each a plain property over its own field with no
 * checks; both stay null until assigned.
 */
namespace DataAnalysisModule
{
    /// <summary>
    /// Excel Name Value类
    /// </summary>
    public class NameValuePair
    {
        private string _name;

        private string _value;

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }
}
