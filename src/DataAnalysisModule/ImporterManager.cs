/*
 * Chooses a signature importer from a manufacturer id and a device type id that are fixed when the
 * manager is built. CreateImporter compares both strings with HardCoding constants using ordinal
 * string equality, block by block, and returns a new importer for the first pair that matches, so
 * every call builds a fresh instance. Any pair not covered gives null, and the caller must check
 * the result before using it.
 */
using DataAnalysisInterface;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// 信号导入器管理器
    /// </summary>
    public class ImporterManager
    {
        /// <summary>
        /// 仪表制造商ID
        /// </summary>
        private readonly string manufacturerId;

        /// <summary>
        /// 实例ID
        /// </summary>
        private readonly string productId;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="manufacturerId"></param>
        /// <param name="deviceTypeId"></param>
        public ImporterManager(string manufacturerId, string deviceTypeId)
        {
            this.manufacturerId = manufacturerId;
            // The device type id is stored as productId and is only ever compared together with
            // the manufacturer id.
            this.productId = deviceTypeId;
        }

        /// <summary>
        /// 创建信号分析器导入器
        /// </summary>
        /// <returns>导入器实例</returns>
        public ISignatureImporterCtrl CreateImporter()
        {
            // A device type only matches under its own manufacturer. HardCoding.FisherId is tested
            // in three separate blocks, and since each block returns on its first match, the
            // earliest block wins for any id listed twice.
            if (this.manufacturerId == HardCoding.FisherId)
            {
                if (this.productId == HardCoding.DvcAP
                    || this.productId == HardCoding.DvcAPU
                    || this.productId == HardCoding.DvcAPL
                    || this.productId == HardCoding.DvcARL)
                {
                    return new SVI2APSignatureImporter();
                }
            }
            if (this.manufacturerId == HardCoding.EmersonId)
            {
                if (this.productId == HardCoding.DvcSVIFF)
                {
                    return new SVIFFSignatureImporter();
                }
            }

            if (this.manufacturerId == HardCoding.ShangHaiId)
            {
                if (this.productId == HardCoding.DvcFVP || this.productId == HardCoding.DvcFVPH)
                {
                    return new FVPSignatureImporter();
                }
            }
            if (this.manufacturerId == HardCoding.FisherId)
            {
                if (this.productId == HardCoding.DvcSVI1412 || this.productId == HardCoding.DvcSVI1000 || this.productId == HardCoding.DvcSVI1412T)
                {
                    return new SVI1KSignatureImporter();
                }
            }
            if (this.manufacturerId == HardCoding.FisherId)
            {
                if (this.productId == HardCoding.DvcSVI3 || this.productId == HardCoding.DvcDVC6200)
                {
                    return new SVI3SignatureImporter();
                }
            }

            // Reached for every pair not listed above; unlike SignatureCalculatorManager there is
            // no default instance here.
            return null;
        }
    }
}
