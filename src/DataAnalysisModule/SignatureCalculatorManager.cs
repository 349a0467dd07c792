/*
 * Picks a signature calculator for a manufacturer id and device type id fixed at construction.
 * CreateCalculator tests the pair against HardCoding constants block by block and returns a new
 * calculator for the first match. Unlike ImporterManager it never returns null: any pair not
 * listed, including an unknown manufacturer, gets an SVI3SignatureCalculator.
 */
using DataAnalysisInterface;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// Signature计算器管理器
    /// 仅SignatureController
    /// </summary>
    public class SignatureCalculatorManager
    {
        /// <summary>
        /// 仪表制造商
        /// </summary>
        private readonly string manufacturerId;

        /// <summary>
        /// 仪表型号
        /// </summary>
        private readonly string productId;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="manufacturerId"></param>
        /// <param name="deviceTypeId"></param>
        public SignatureCalculatorManager(string manufacturerId, string deviceTypeId)
        {
            this.manufacturerId = manufacturerId;
            // Stored as productId and compared only together with manufacturerId.
            this.productId = deviceTypeId;
        }

        /// <summary>
        /// 生成计算实例
        /// </summary>
        /// <returns>计算实例</returns>
        public ISignatureCalculator CreateCalculator()
        {
            if (this.manufacturerId == HardCoding.FisherId)
            {
                if (this.productId == HardCoding.DvcAP
                    || this.productId == HardCoding.DvcAPU
                    || this.productId == HardCoding.DvcAPL
                    || this.productId == HardCoding.DvcARL)
                {
                    return new SVI2APSignatureCalculator();
                }
            }
            // Here this FisherId block comes before the other manufacturers, while ImporterManager
            // checks it last. Each block returns on its first match, so the order only matters for
            // an id listed in more than one block.
            if (this.manufacturerId == HardCoding.FisherId)
            {
                if (this.productId == HardCoding.DvcSVI3 || this.productId == HardCoding.DvcDVC6200)
                {
                    return new SVI3SignatureCalculator();
                }
            }
            if (this.manufacturerId == HardCoding.EmersonId)
            {
                if (this.productId == HardCoding.DvcSVIFF)
                {
                    return new SVIFFSignatureCalculator();
                }
            }
            if (this.manufacturerId == HardCoding.ShangHaiId)
            {
                if (this.productId == HardCoding.DvcFVP || this.productId == HardCoding.DvcFVPH)
                {
                    return new FVPSignatureCalculator();
                }
            }
            if (this.manufacturerId == HardCoding.FisherId)
            {
                if (this.productId == HardCoding.DvcSVI1412 || this.productId == HardCoding.DvcSVI1000 || this.productId == HardCoding.DvcSVI1412T)
                {
                    return new SVI1KSignatureCalculator();
                }
            }

            // Fallback for every unmatched pair. It is the same type returned for
            // HardCoding.DvcSVI3 and DvcDVC6200, so unknown devices get that calculator.
            return new SVI3SignatureCalculator();
        }
    }
}
