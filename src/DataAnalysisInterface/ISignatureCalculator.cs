using System.Collections.Generic;

using SytaNix.Signature;

namespace DataAnalysisInterface
{
    /// <summary>
    /// 增加此接口的目的是避免增加对SytaNix的引用。
    /// 因为该assembly已经被其它几个module也引用，如果再单独增加对SytaNix的引用，可能导致两个assembly中相同的类型不兼容，
    /// 导致最终exe文件引用错误。
    /// </summary>
    public interface ISignatureCalculator
    {
        /// <summary>
        /// Receives the calculated signatures through this interface so callers need no SytaNix
        /// reference of their own.
        /// </summary>
        void CalculationResult(List<SignatureData> signatureList);
    }
}
