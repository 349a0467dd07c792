/*
 * Declares the delegates, COM interfaces and enums through which a diagnostic control is driven
 * and reports back. IDiagCtrl lets a COM host initialise the control with a signature type, a
 * pressure unit and a single or multiple drawing window mode. Through it the host also feeds the
 * control data, baselines, comments, text and menu state. The host can register an IDiagCtrlEvent
 * sink whose methods request loading signatures from a device or from a data manager file.
 * LoadSignatureType selects last or baseline data for those requests, and ELanguage lists language
 * codes.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using SytaNix.Signature;

using C1.Win.C1SuperTooltip;

using DataAnalysisModule;
using C1.Win.C1Ribbon;
using System.Runtime.InteropServices;

namespace SytaNix
{
    /// <summary>
    /// Most handlers take no arguments. The show-only, remove and load-signature handlers carry the
    /// affected control, the signature result entry or the load type.
    /// </summary>
    public delegate void LoadInternalDataEventHandler();
    public delegate void ShowOnlyEventHandler(DiagCtrl control);
    public delegate void RemoveSignatureEventHandler(SignatureResultEntry signatureResult);
    public delegate void ShowAllEventHandler();
    public delegate void LoadExternalFileDataEventHandler();

    public delegate void HideEventHandler();
    public delegate void ShowAllGraphEventHandler();
    public delegate void EmptySignatureEventHandler();

    public delegate void LoadSignatureEventHandler(LoadSignatureType loadType);

    /// <summary>
    /// This GUID is the interface identity for COM clients, so it must stay fixed once clients are
    /// built against it.
    /// </summary>
    [Guid("2E13A8CA-E65D-4011-9F67-20DEEF59163E")]
    [ComVisible(true)]//为true则C#接口可给com使用，为false则C#接口只给C#使用
    public interface IDiagCtrl
    {
        void SetThresholdForExtSig(string ThresholdPercentage);
        void RefreshGraphicsByPressureUnit(EPressureUnitType pressureUnitType);

        /// <summary>
        /// 初始化诊断
        /// </summary>
        /// <param name="type">诊断类型</param>
        /// <param name="pressureUnitType">用户选择的压力单位类型</param>
        /// <param name="bMultiple">是否为多绘制窗口</param>
        void Initialize(SignatureType type, EPressureUnitType pressureUnitType, bool bMultiple);

        /// <summary>
        /// 设置菜单颜色状态
        /// </summary>
        void SetMenuItemState(string itemName, string subItemName, bool state);

        /// <summary>
        /// 导入数据
        /// </summary>
        void ImportData(string filePath, string manufacturerId, string deviceTypeId, string diagnosticData);

        void ImportBaselineData(string filePath, string manufacturerId, string deviceTypeId, string diagnosticData, string param);

        void ClearData();

        /// <summary>
        /// The host passes in its own implementation of the callback interface below, which
        /// receives the load requests.
        /// </summary>
        void RegisterEvent(IDiagCtrlEvent ctrlEvent);

        void SetDataManagerFile(string filePath);

        /// <summary>
        /// 设置客户端备注信息
        /// </summary>
        void SetComment(string comment);

        void UpdateCtrlTexts(string texts);

        SignatureType GetSignatureType();
    }

    [Guid("A30C0C39-7FCF-4056-88E1-50A7BF174563")]
    [ComVisible(true)]
    public interface IDiagCtrlEvent
    {
        /// <summary>
        /// 从服务器,AP获取数据
        /// </summary>
        void LoadFromDevice(LoadSignatureType loadType);
        /// <summary>
        /// 文件管理载入
        /// </summary>
        void LoadDataManagerFile();
    }

    /// <summary>
    /// The non-negative values are Windows locale identifiers: 1033 is US English, 2052 is
    /// Simplified Chinese and 1049 is Russian. E_Unknown at -1 matches no locale.
    /// </summary>
    public enum ELanguage
    {
        E_Unknown = -1,
        E_English = 1033,
        E_Chinese = 2052,
        E_Russian = 1049,
        E_Spanish = 1034,
        E_French = 1036,
        E_Italian = 1040,
        E_German = 1031
    };

    [ComVisibleAttribute(true)] 
    public enum LoadSignatureType
    {
        /// <summary>
        /// The values are given explicitly so that COM callers passing 0, 1 or 2 to LoadFromDevice
        /// always get the same meaning.
        /// </summary>
        Last=0,
        Baseline1=1,
        Baseline2=2,
    };
}
