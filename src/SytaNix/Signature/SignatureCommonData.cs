using DataAnalysisModule;

namespace SytaNix.Signature
{
    /// <summary>
    /// XPaths of the files ViewDiagResult reads. A data-manager file and an external XML baseline
    /// file hold Signature elements (each read by SignatureInformationExtractUtil.SignatureFromXML)
    /// and Comment elements (CommentFromXML) at any depth. XPath_Signature is the root of one
    /// signature's Data document and XPath_SignatureAttribute the element of it whose attributes
    /// are the signature's settings.
    /// </summary>
    public static class SignatureCommonData
    {
        public const string XmlPath_Signature = "//Signature";
        public const string XmlPath_ExternalSignature = XmlPath_Signature;
        public const string XmlPath_Comment = "//Comment";

        public const string XPath_Signature = TagValue.ROOT_XPATH;
        public const string XPath_SignatureAttribute = TagValue.SETTINGS_NAME;
    }
}
