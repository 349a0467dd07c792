using System;

namespace DataAnalysisModule
{
    /// <summary>
    /// Signature Entry对象
    /// </summary>
    public class SignatureEntry
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string filename;

        /// <summary>
        /// 时间戳
        /// </summary>
        public DateTime timestamp;

        /// <summary>
        /// Type0 = SVTest
        /// Type1 = StepTest
        /// Type2 = RampTest
        /// Typ3 = RangeTest
        /// Typ4 = ApertureTest
        /// TYpe5 = LeakTest
        /// Type6 = DropTest
        /// </summary>
        public string type;

        /// <summary>
        /// manufacturerId
        /// </summary>
        public string manufacturerId;

        /// <summary>
        /// 文件内容
        /// </summary>
        public string[] data;
    }
}
