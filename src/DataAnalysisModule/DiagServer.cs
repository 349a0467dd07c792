/*
 * Defines a COM-visible analysis interface that takes signature data as an XML string with a
 * chosen pressure unit and hands results back as a float array, a plain string or XML, plus a seat
 * friction query built from two string arguments. It also declares enums for pressure units,
 * signature sources and signature or view types.
 */
using System;

using System.Windows.Forms;
using System.Runtime.InteropServices;

using SytaNix;
using SytaNix.Signature;

using DataAnalysisInterface;

namespace DataAnalysisModule
{
    /// <summary>
    /// 服务接口类型标识
    /// </summary>
    [Guid("689A5545-F2AC-462A-A0AF-E281F431C776")]
    [ComVisible(true)]//为true则C#接口可给com使用，为false则C#接口只给C#使用
    public interface IDataAnlysis
    {
        /// <summary>
        /// These DispId values are the dispatch identifiers that late-bound COM callers use, so
        /// renumbering them breaks existing callers.
        /// </summary>
        [DispId(1)]
        string GetSignResult(string strXML, EPressureUnitType pressureUnitType);

        [DispId(2)]
        float[] getResultArray();

        [DispId(3)]
        string getResultString();

        [DispId(4)]
        string GetSignResultXml();

        /// <summary>
        /// 获取阀座摩擦
        /// </summary>
        /// <param name="sline1">0 3</param>
        /// <param name="sline2">0 3</param>
        /// <returns>OVD Friction</returns>
        [DispId(5)]
        float[] GetSignOVDFrictionResult(string sline1, string sline2);
    }

    /// <summary>
    /// 支持的压力单位
    /// </summary>
    [ComVisibleAttribute(true)] 
    public enum EPressureUnitType
    {
        /// <summary>
        /// The -1 marker sits outside the supported units, which number from zero: psi is 0, bar is
        /// 1 and kPa is 2.
        /// </summary>
        NotSupportTpye = -1,
        psi,
        bar,
        kPa
    };

    public enum SignatureSource
    {
        SVIFF = 0,
        AP,
        FVP,
        SVI1K,
        SVI3,
        SIG,
        SVI2,
        HF695
    };

    /// <summary>
    /// 签名类型
    /// </summary>
    [ComVisibleAttribute(true)]
    public enum SignatureType
    {
        /// <summary>
        /// ErrorTest is -1 and the four tests run from 0 to 3, while the view modes start at 100.
        /// That makes ViewDiagResDiagnostics 101 and ObserverType 102, well clear of the test
        /// values.
        /// </summary>
        ErrorTest = -1,
        StepTest = 0,
        RampTest,
        StandardSignatureTest,
        ExtendSignatureTest,
        ViewDiagResEntryLevelDiagnostics = 100,       //入门级诊断查看
        ViewDiagResDiagnostics,                       //高级诊断查看
        ObserverType                          //老Signature查看
    };
}
