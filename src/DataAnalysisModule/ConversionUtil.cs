/*
 * Static conversions between Unix-style seconds and DateTime, from manufacturer and device type
 * IDs to a SignatureSource, and between the short test codes below and SignatureType or display
 * text. Each mapping has a fallback branch for unmatched input.
 */
using System;

namespace DataAnalysisModule
{
    public static class ConversionUtil
    {
        public const string SigType_Step = "STEP";
        public const string SigType_Ramp = "SIG-POS";
        public const string SigType_Stand = "SIG-S";
        public const string SigType_Ext = "SIG-EXT";

        public static long ConvertFromDateTime(DateTime dateTime)
        {
            // dt1 has no Kind and dateTime is not converted, so the result counts seconds from the
            // Unix epoch on whatever clock dateTime uses. Dividing by 10,000,000 ticks per second
            // truncates toward zero, so a time 90.9 seconds after the epoch gives 90.
            DateTime dt1 = new DateTime(1970, 1, 1, 0, 0, 0);
            long tstmp = (dateTime - dt1).Ticks / 10000000L;
            return tstmp;
        }

        public static DateTime ConvertFromTime(long time_t)
        {
            // Reads the input as UTC seconds and returns local time, so a round trip through
            // ConvertFromDateTime gives back the same instant only when that method was given a
            // UTC time.
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime dt1 = dt.AddSeconds(time_t);
            dt1 = dt1.ToLocalTime();
            return dt1;
        }

        /// <summary>
        /// The checks run in order. NewSVIType counts as AP when progId differs from
        /// InstrumentNo.progID, and after that any other device type with a differing progId is
        /// SVI3. SVI1K is left for manufacturer No with a matching progId and a type in neither
        /// list. Any other manufacturer gives FVP.
        /// </summary>
        public static SignatureSource ConvertFrom(string manufactuerID, string deviceTypeId, string progId)
        {
            if (InstrumentNo.B315e == manufactuerID)
                return SignatureSource.SVIFF;
            else if (InstrumentNo.No == manufactuerID)
            {
                if (InstrumentNo.APType == deviceTypeId
                            || InstrumentNo.AP3Type == deviceTypeId
                            || InstrumentNo.SVI2Type == deviceTypeId
                            || (InstrumentNo.NewSVIType == deviceTypeId && progId != InstrumentNo.progID))
                {
                    return SignatureSource.AP;
                }
                else if ((InstrumentNo.SVI30EType == deviceTypeId || InstrumentNo.SVI30Type == deviceTypeId || progId != InstrumentNo.progID))
                {
                    return SignatureSource.SVI3;
                }
                else
                    return SignatureSource.SVI1K;
            }
            else
                return SignatureSource.FVP;
        }

        /// <summary>
        /// The match is exact and case-sensitive; null or any unknown code gives
        /// StandardSignatureTest.
        /// </summary>
        public static SignatureType ConvertFromType(string type)
        {
            if (SigType_Step == type)
            {
                return SignatureType.StepTest;
            }
            else if (SigType_Ramp == type)
            {
                return SignatureType.RampTest;
            }
            else if (SigType_Ext == type)
            {
                return SignatureType.ExtendSignatureTest;
            }
            else
            {
                return SignatureType.StandardSignatureTest;
            }
        }

        /// <summary>
        /// An unmatched code looks up the EventType.Default key in place of a test-type key.
        /// </summary>
        public static string ConvertFromTestType(string type)
        {
            string sType = EventType.Default;

            if (SigType_Step == type)
            {
                sType = TestType.Step;
            }
            else if (SigType_Ramp == type)
            {
                sType = TestType.Ramp;
            }
            else if (SigType_Ext == type)
            {
                sType = TestType.XSig;
            }
            else if (SigType_Stand == type)
            {
                sType = TestType.Signature;
            }

            return SytaNix.ViewDiagResult.m_TextMap[sType];
        }

        public static string ConvertToTestType(string type)
        {
            if (SignatureType.StepTest.ToString() == type)
            {
                return SigType_Step;
            }
            else if (SignatureType.RampTest.ToString() == type)
            {
                return SigType_Ramp;
            }
            else if (SignatureType.ExtendSignatureTest.ToString() == type)
            {
                return SigType_Ext;
            }
            else
            {
                return SigType_Stand;
            }
        }

        /// <summary>
        /// StepTest, and any enum value not listed in the switch, keep the "STEP" default.
        /// </summary>
        public static string ConvertToTestTypeString(SignatureType type)
        {
            string stype = SigType_Step;

            switch (type)
            {
                case SignatureType.RampTest: stype = SigType_Ramp; break;
                case SignatureType.StandardSignatureTest: stype = SigType_Stand; break;
                case SignatureType.ExtendSignatureTest: stype = SigType_Ext; break;
            }

            return stype;
        }

    }
}
