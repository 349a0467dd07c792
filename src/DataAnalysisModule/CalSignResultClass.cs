/*
 * Turns one signature XML string into analysis results. GetSignResult loads the XML, wraps its
 * Signature/Data element in a SignatureResultEntry, reads the pressure unit from the
 * Signature/Comment attributes and passes on to GetDataAnlysisResult, which formats each result
 * value as text and appends it as a float to a list. The outcome is kept in the public fields that
 * the getters return, so GetSignResult has to run before GetSignResultXml, getResultArray or
 * getResultString, which return null until then. Each call replaces the state left by the one
 * before, so an instance holds only the latest signature.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using SytaNix;
using SytaNix.Signature;
using System.Xml;
using System.Collections.Generic;
namespace DataAnalysisModule
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through the interfaces it
    /// implements, such as IDataAnlysis; the fixed Guid gives it a set CLSID.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3D658ED9-ED06-4628-9157-71FBF5B37D49")]
    [ComVisible(true)]
    public class CalSignResultClass:IDataAnlysis
    {
        /// <summary>
        /// Cleared by each GetSignResult call, so it holds the values of the last signature only.
        /// </summary>
        public List<float> m_pRstList = new List<float>();
        /// <summary>
        /// ToArray builds this from m_pRstList at the end of GetSignResult, so it keeps its values
        /// when the next call clears the list; it is null before the first call.
        /// </summary>
        public float[] m_fRstBuff = null;
        /// <summary>
        /// Holds the result values as text, one line each, and is rebuilt by each branch of
        /// GetDataAnlysisResult; a signature type that no branch handles leaves the previous text
        /// in place.
        /// </summary>
        public string m_strRst = null;

        public string m_strXml = null;

        #region IDataAnlysis

        //给vb和ircp php提供获取csv的xml生成的pvc xml数据
        public string GetSignResultXml()
        {
            return m_strXml;
        }

        /// <summary>
        /// The pressure unit type is written to a static property of ViewDiagResult, which is
        /// shared with every other reader, before any parsing, so it changes even when the XML then
        /// fails to load.
        /// </summary>
        public string GetSignResult(string strXML, EPressureUnitType pressureUnitType)
        {
            //设置压力单位
            ViewDiagResult.DTMSettingPressureUnitType = pressureUnitType;
            m_pRstList.Clear();

            // With XmlResolver set to null, the loader does not fetch any external DTD or entity
            // the text refers to.
            XmlDocument xml = new XmlDocument() { XmlResolver = null };
            // LoadXml throws XmlException on malformed text; the list is then already cleared, but
            // m_fRstBuff and the other fields keep their old values.
            xml.LoadXml(strXML);

            //获取cal数据
            XmlNode xE = xml.SelectSingleNode("//Signature/Data");
            // "//Signature/Data" matches the first such element anywhere in the document, and the
            // input must contain one, since a null node fails on OuterXml here. The device type
            // and manufacturer are fixed InstrumentNo values and are not read from the XML.
            SignatureData calData = new SignatureData() { Data = xE.OuterXml, 
                                                          DeviceTypeID = InstrumentNo.APType, 
                                                          ManufacturerID = InstrumentNo.No };

            SignatureResultEntry sCal = new SignatureResultEntry(calData, 1);

            m_strXml = sCal.SignatureData.Data;

            //原先数值单位保存在pressure unit,现在原保存在注释中
            string presUnit = PressureUnit.PSI;

            // A Signature/Comment element is required too; without it xnode is null and reading
            // Attributes throws NullReferenceException. Attribute names are case-sensitive, so
            // "Pressure_Unit" is tried first and "pressureunit" only when it is absent; e.g.
            // pressureunit="bar" gives presUnit "bar".
            XmlNode xnode = xml.SelectSingleNode("//Signature/Comment");
            XmlAttribute attrib = xnode.Attributes["Pressure_Unit"];
            if (null == attrib)
            {
                presUnit = string.Empty;
                attrib = xnode.Attributes["pressureunit"];
            }

            // The unit read from the file replaces the PSI default; without either attribute the
            // default stays.
            presUnit = null != attrib ? attrib.Value : PressureUnit.PSI;
            string str = GetDataAnlysisResult(sCal, presUnit, m_pRstList);

            // Snapshot of the values of this signature.
            m_fRstBuff = m_pRstList.ToArray();

            return str;
        }



        public float[] getResultArray()
        {
            return m_fRstBuff;
        }

        public string getResultString()
        {
            return m_strRst;
        }

        public float[] GetSignOVDFrictionResult(string sline1, string sline2)
        {
            return A.AcousticFrequencyResponse.Calculate(sline1, sline2);
        }

        /// <summary>
        /// Standard and extended signature tests, ramp tests and step tests each build name="value"
        /// text and append numbers to fRst. fRst is not cleared here, so a caller's list keeps its
        /// earlier contents. Any other type returns an empty string and leaves m_strRst from the
        /// previous call.
        /// </summary>
        public string GetDataAnlysisResult(SignatureResultEntry sCal, string presUnit, List<float> fRst)
        {
            string str = string.Empty;
            if (SignatureType.StandardSignatureTest == sCal.SignatureType || SignatureType.ExtendSignatureTest == sCal.SignatureType)
            {
                m_strRst = string.Empty;
                string strtmp1 = string.Empty;

                // Results must be an ExtSigTestResult for these types; the first eight names in
                // ReportConstants.SigTest_ResultProperties are read from it as text.
                ExtSigTestResult result = sCal.Results as ExtSigTestResult;
                for (int j = 0; j < 8; j++)
                {
                    float nfloat = 0;
                    string string1 = string.Empty;
                    string strtmp = ReflectUtil.GetFloatObjectProperty(result, ReportConstants.SigTest_ResultProperties[j]);
                    // Text equal to TextMapper.strValue counts as no value and adds nothing to
                    // fRst, so fRst can hold fewer than eight numbers whose positions no longer
                    // match the property index. m_strRst still gets one line for every index.
                    if (TextMapper.strValue != strtmp)
                    {
                        nfloat = ToolUtility.FloatCultureParse(strtmp);
                        fRst.Add(nfloat);
                        // Indexes 3, 5 and 7 are printed without a unit and end with two spaces
                        // instead of a line break, so the next property follows on the same line.
                        if (3 == j || 5 == j || 7 == j)
                        {
                            string1 = string.Format(TextMapper.TextFormat4, nfloat);
                            strtmp1 += ReportConstants.SigTest_ResultProperties[j] + "=\"" + string1 + "\"  ";
                        }
                        else
                        {
                            // The comparison is exact and case-sensitive; a unit other than bar,
                            // PSI or kpa leaves string1 empty, which gives name="(unit)" and an
                            // empty line in m_strRst.
                            if (PressureUnit.bar == presUnit)
                            {
                                string1 = string.Format(TextMapper.TextFormat5, nfloat);
                            }
                            else if (PressureUnit.PSI == presUnit)
                            {
                                string1 = string.Format(TextMapper.TextFormat4, nfloat);
                            }
                            else if (PressureUnit.kpa == presUnit)
                            {
                                string1 = string.Format(TextMapper.TextFormat4_1, nfloat);
                            }
                            strtmp1 += ReportConstants.SigTest_ResultProperties[j] + "=\"" + string1 + "(" + presUnit + ")\"\r\n ";
                        }
                    }
                    else
                    {
                        string1 = TextMapper.strValue;
                        strtmp1 += ReportConstants.SigTest_ResultProperties[j] + "=\"" + strtmp + "\"\r\n ";
                    }

                    m_strRst = m_strRst + string1 + "\r\n";
                }
                str = str + strtmp1;
            }
            else if (SignatureType.RampTest == sCal.SignatureType)
            {
                m_strRst = string.Empty;
                string strtmp1 = string.Empty;
                int nTotal = 0;
                int nShow = 0;

                string strtmp = string.Empty;

                // Walks the public properties by reflection; nShow counts only the non-null ones,
                // and numbers 5 to 7 are skipped, so nine non-null properties use numbers 1–4, 8
                // and 9. GetProperties promises no order, so which properties get those numbers
                // depends on the runtime's order.
                foreach (PropertyInfo p in sCal.Results.GetType().GetProperties())
                {
                    if (p.GetValue(sCal.Results, null) != null)
                    {
                        float nFloat = 0;
                        nShow++;

                        if (nShow < 5 || nShow > 7)
                        {
                            if (ToolUtility.FloatCultureParse(p.GetValue(sCal.Results, null).ToString(), out nFloat))
                            {
                                fRst.Add(nFloat);
                                strtmp = string.Format(TextMapper.TextFormat4, nFloat);
                                strtmp1 = strtmp1 + p.Name + "=" + "\"" + strtmp + "\"" + "\r\n";

                                m_strRst = m_strRst + strtmp + "\r\n";
                            }
                            nTotal++;
                        }
                    }
                }

                str += strtmp1;

                nTotal--;

                // Results must be a RampTestResult. Each step adds an "up" or "down" line to both
                // texts and three numbers to fRst (maximum, minimum and average error), so four
                // steps add 12 numbers after the reflected ones.
                foreach (RampTestStepResult step in (sCal.Results as RampTestResult).StepResults)
                {
                    float nfloat = 0;   //当前值
                    string steporder = step.IsUp ? "up" : "down";
                    str = str + steporder + "\r\n";

                    m_strRst = m_strRst + steporder + "\r\n";

                    nfloat = step.MaxError;
                    fRst.Add(nfloat);
                    strtmp = string.Format(TextMapper.TextFormat4, nfloat);
                    str = str + "MaxError=" + " \"" + strtmp + "\"" + "\r\n";
                    m_strRst = m_strRst + strtmp + "\r\n";

                    nfloat = step.MinError;
                    fRst.Add(nfloat);
                    strtmp = string.Format(TextMapper.TextFormat4, nfloat);
                    str = str + "MinError=" + " \"" + strtmp + "\"" + "\r\n";
                    m_strRst = m_strRst + strtmp + "\r\n";

                    nfloat = step.AverageError;
                    fRst.Add(nfloat);
                    strtmp = string.Format(TextMapper.TextFormat4, nfloat);
                    str = str + "AverageError=" + " \"" + strtmp + "\"" + "\r\n";
                    m_strRst = m_strRst + strtmp + "\r\n";
                }
            }
            else if (SignatureType.StepTest == sCal.SignatureType)
            {
                m_strRst = string.Empty;
                string strtmp1 = string.Empty;
                string strtmp = string.Empty;

                // Results must be a StepTestResult. Each step adds exactly seven numbers in the
                // order Start, End, MaxOvershoot, AverageError, T86, T63, Td, so two steps give 14
                // numbers, and index 7*i+k is value k of step i.
                foreach (StepTestStepResult result in (sCal.Results as StepTestResult).StepResults)
                {
                    float nfloat = 0;
                    nfloat = result.Start;
                    fRst.Add(nfloat);
                    strtmp = string.Format(TextMapper.TextFormat4, nfloat);
                    strtmp1 = strtmp1 + "Start=" + " \"" + strtmp + "\"" + "\r\n";
                    m_strRst = m_strRst + strtmp + "\r\n";

                    nfloat = result.End;
                    fRst.Add(nfloat);
                    strtmp = string.Format(TextMapper.TextFormat4, nfloat);
                    strtmp1 = strtmp1 + "End=" + " \"" + strtmp + "\"" + "\r\n";
                    m_strRst = m_strRst + strtmp + "\r\n";

                    nfloat = result.MaxOvershoot;
                    fRst.Add(nfloat);
                    strtmp = string.Format(TextMapper.TextFormat4, nfloat);
                    strtmp1 = strtmp1 + "MaxOvershoot=" + " \"" + strtmp + "\"" + "\r\n";
                    m_strRst = m_strRst + strtmp + "\r\n";
                    
                    nfloat = result.AverageError;
                    fRst.Add(nfloat);
                    strtmp = string.Format(TextMapper.TextFormat4, nfloat);
                    strtmp1 = strtmp1 + "AverageError=" + " \"" + strtmp + "\"" + "\r\n";
                    m_strRst = m_strRst + strtmp + "\r\n";

                    // A null time becomes TextMapper.strValue in the text and -1 in fRst, which
                    // keeps the seven-per-step layout; a time that is present gets an "s" suffix
                    // in the returned text only.
                    strtmp = result.T86 != null ? string.Format(TextMapper.TextFormat4, result.T86.Value) : TextMapper.strValue;
                    if (TextMapper.strValue != strtmp)
                    {
                        fRst.Add(result.T86.Value);
                        strtmp1 = strtmp1 + "T86=" + " \"" + strtmp + "s" + "\"" + "\r\n";
                    }
                    else
                    {
                        fRst.Add(-1);
                        strtmp1 = strtmp1 + "T86=" + " \"" + strtmp + "\"" + "\r\n";
                    }

                    m_strRst = m_strRst + strtmp + "\r\n";

                    strtmp = result.T63 != null ? string.Format(TextMapper.TextFormat4, result.T63.Value) : TextMapper.strValue;
                    if (TextMapper.strValue != strtmp)
                    {
                        fRst.Add(result.T63.Value);
                        strtmp1 = strtmp1 + "T63=" + " \"" + strtmp + "s" + "\"" + "\r\n";
                    }
                    else
                    {
                        fRst.Add(-1);
                        strtmp1 = strtmp1 + "T63=" + " \"" + strtmp + "\"" + "\r\n";
                    }

                    m_strRst = m_strRst + strtmp + "\r\n";

                    strtmp = result.Td != null ? string.Format(TextMapper.TextFormat4, result.Td.Value) : TextMapper.strValue;
                    if (TextMapper.strValue != strtmp)
                    {
                        fRst.Add(result.Td.Value);
                        strtmp1 = strtmp1 + "Td=" + " \"" + strtmp + "s" + "\"" + "\r\n";
                    }
                    else
                    {
                        fRst.Add(-1);
                        strtmp1 = strtmp1 + "Td=" + " \"" + strtmp + "\"" + "\r\n";
                    }

                    m_strRst = m_strRst + strtmp + "\r\n";
                }
                str += strtmp1;
            }

            #region 记录日志信息-TRACE

            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
            A.AnalysisLogger traceProcess = new A.AnalysisLogger();
            traceProcess.WriteLog(currentMethod, 0f, str);

            #endregion

            return str;
        }
        #endregion

    }



}
