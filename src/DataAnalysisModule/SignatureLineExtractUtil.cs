/*
 * Turns the step nodes of a signature XML document into PointF arrays for charting, each
 * extraction method selecting nodes with ha.hm.FS() and returning a list of arrays. Group text is
 * read as comma-separated pairs with any odd trailing entry dropped, while SVI1K set point lines
 * are built from each node's interval, total time and start and end signal values instead. For
 * StepTest and set point data, the "Lines" variants merge every node's points into one array and
 * the "StepLines" variants keep one array per node. In step data the source decides the x axis: AP
 * and SVI3 use the pair's own values, SVI1K a running time that starts nine intervals below zero,
 * and other sources a running time from zero. The pressure-unit overload of ExtractSignatureLines
 * runs the plain extraction first and then converts standard and extended signature tests to the
 * DTM setting unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DataAnalysisInterface;
using System.Drawing;
using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// 負責將Signature結果的資料繪圖
    /// </summary>
    public static class SignatureLineExtractUtil
    {
        /// <summary>
        /// Reads each node's group as (position, signal) pairs and appends them all to one list, so
        /// the result holds a single array with every node's points in document order. Nodes
        /// without the group are skipped, and if no node has one the result is one empty array
        /// rather than an empty list.
        /// </summary>
        private static List<PointF[]> ExtractSetPointLines_AP_SVI3(XmlDocument xmlDoc)
        {
            List<PointF[]> results = new List<PointF[]>();
            XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
            // Only a null node list gives an empty list; an empty node list still reaches the
            // final Add and yields one empty array.
            if (nodes == null)
            {
                return results;
            }

            List<PointF> values = new List<PointF>();
            foreach (XmlNode node in nodes)
            {
                XmlNode groupNode = node.SelectSingleNode(ha.hm.Fs());
                if (groupNode != null)
                {
                    string[] data = groupNode.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    List<PointF> stepValues = new List<PointF>();
                    // Both conditions reduce to i + 1 < data.Length, so an odd count drops its
                    // last entry: with five entries the pairs are (0,1) and (2,3), and entry 4 is
                    // ignored.
                    for (int i = 0; i < data.Length && i + 1 < data.Length; i += 2)
                    {
                        string positionString = data[i].Trim();
                        string signalString = data[i + 1].Trim();
                        float position = 0f;
                        float signal = 0f;

                        ToolUtility.FloatCultureParse(positionString, out position);
                        ToolUtility.FloatCultureParse(signalString, out signal);

                        PointF linePosition = new PointF(position, signal);
                        stepValues.Add(linePosition);
                    }

                    values.AddRange(stepValues);
                }
            }

            results.Add(values.ToArray());

            return results;
        }

        /// <summary>
        /// Builds one merged array of four points per node, drawn as a flat segment at the node's
        /// start signal, a vertical jump, then a flat segment at its end signal. The origin is -9 ×
        /// the first node's interval, and startPos then grows by each node's total time, so every
        /// node is placed after the previous one on a shared time axis.
        /// </summary>
        private static List<PointF[]> ExtractSetPointLines_SVI1K(XmlDocument xmlDoc)
        {
            List<PointF[]> results = new List<PointF[]>();
            XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
            if (nodes == null)
            {
                return results;
            }

            List<PointF> values = new List<PointF>();
            //start_pos = -interval*9  (不同just readj的interval 1000s 25mA 8mA 500s)
            //end_pos = total_time - interval
            float startPos = 0;
            // Makes the origin setup run once, so only the first node's interval decides where the
            // axis starts.
            bool isStartPos = true;
            
            foreach (XmlNode node in nodes)
            {
                List<PointF> stepValues = new List<PointF>();

                // Interval is read for every node: after the first node it still sets that node's
                // nine-interval lead-in and its last x.
                float interval = SignatureInformationExtractUtil.ExtractInterval(node);

                float totalTime = XMLExtractUtil.ExtractFloatValue(node, ha.hm.FT());
                float startSignal = XMLExtractUtil.ExtractFloatValue(node, ha.hm.dJ());
                float endSignal = XMLExtractUtil.ExtractFloatValue(node, ha.hm.dK());
                if (isStartPos)
                {
                    startPos = (float)(-9 * interval);
                    isStartPos = false;
                }
                // Example with interval 1 and total time 20: the first node gives (-9,s), (0,s),
                // (0,e), (10,e) and moves startPos to 11, so a second node with interval 1 starts
                // at (11,s2) and jumps at x 20.
                stepValues.Add(new PointF(startPos, startSignal));
                stepValues.Add(new PointF(startPos + 9 * interval, startSignal));

                stepValues.Add(new PointF(startPos + 9 * interval, endSignal));
                stepValues.Add(new PointF(startPos + totalTime - interval, endSignal));
                // startPos advances by the full total time, which puts the next node one interval
                // past this node's last x (10 then 11 in the example above).
                startPos += totalTime;

                values.AddRange(stepValues);
            }

            results.Add(values.ToArray());

            return results;
        }

        /// <summary>
        /// Same pair parsing as ExtractSetPointLines_AP_SVI3, but each node that has the group
        /// yields its own array, so the list holds one entry per such node and nothing for nodes
        /// without it; an empty group still adds an empty array.
        /// </summary>
        private static List<PointF[]> ExtractSetPointStepLine_AP_SVI3(XmlDocument xmlDoc)
        {
            List<PointF[]> results = new List<PointF[]>();
            XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
            if (nodes == null)
            {
                return results;
            }

            foreach (XmlNode node in nodes)
            {
                List<PointF> stepValues = new List<PointF>();

                XmlNode groupNode = node.SelectSingleNode(ha.hm.Fs());
                if (groupNode != null)
                {
                    string[] data = groupNode.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < data.Length && i + 1 < data.Length; i += 2)
                    {
                        string positionString = data[i].Trim();
                        string signalString = data[i + 1].Trim();
                        float position = 0f;
                        float signal = 0f;

                        ToolUtility.FloatCultureParse(positionString, out position);
                        ToolUtility.FloatCultureParse(signalString, out signal);

                        PointF start = new PointF(position, signal);
                        stepValues.Add(start);
                    }

                    results.Add(stepValues.ToArray());
                }
            }

            return results;
        }

        /// <summary>
        /// Same four-point layout and origin as ExtractSetPointLines_SVI1K, but each node's four
        /// points form a separate array; startPos still carries across nodes, so the arrays line up
        /// on one time axis.
        /// </summary>
        private static List<PointF[]> ExtractSetPointStepLine_SVI1K(XmlDocument xmlDoc)
        {
            List<PointF[]> results = new List<PointF[]>();
            XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
            if (nodes == null)
            {
                return results;
            }
            
            //start_pos = -interval*9  (不同just readj的interval 1000s 25mA 8mA 500s)
            //end_pos = total_time - interval
            float startPos = 0;
            bool isStartPos = true;

            foreach (XmlNode node in nodes)
            {
                List<PointF> stepValues = new List<PointF>();

                float interval = SignatureInformationExtractUtil.ExtractInterval(node);
                float totalTime = XMLExtractUtil.ExtractFloatValue(node, ha.hm.FT());
                float startSignal = XMLExtractUtil.ExtractFloatValue(node, ha.hm.dJ());
                float endSignal = XMLExtractUtil.ExtractFloatValue(node, ha.hm.dK());
                if (isStartPos)
                {
                    startPos = (float)(-9 * interval);
                    isStartPos = false;
                }
                stepValues.Add(new PointF(startPos, startSignal));
                stepValues.Add(new PointF(startPos + 9 * interval, startSignal));

                stepValues.Add(new PointF(startPos + 9 * interval, endSignal));
                stepValues.Add(new PointF(startPos + totalTime - interval, endSignal));
                startPos += totalTime;

                results.Add(stepValues.ToArray());
            }

            return results;
        }

        //將SetPointLine的Node對應為在圖表中顯示的點(階梯狀的點)座標
        public static List<PointF[]> ExtractSetPointStepLines(XmlDocument xmlDoc, SignatureSource signatureSource)
        {
            // AP, SVI3 and SVI1K go to their own builders; every other source falls through to the
            // generic path below.
            if (signatureSource == SignatureSource.AP || signatureSource == SignatureSource.SVI3)
            {
                return ExtractSetPointStepLine_AP_SVI3(xmlDoc);
            }

            if (signatureSource == SignatureSource.SVI1K)
            {
                return ExtractSetPointStepLine_SVI1K(xmlDoc);
            }

            List<PointF[]> results = new List<PointF[]>();
            XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
            if (nodes == null)
            {
                return results;
            }

            // Generic path: x is a running time that starts at 0, grows by the node's interval per
            // pair and is never reset, so each node's array continues where the previous one
            // stopped. With interval 0.5 and three pairs in the first node, its points sit at x 0,
            // 0.5 and 1, and the next node starts at 1.5.
            float time = 0f;
            foreach (XmlNode node in nodes)
            {
                float interval = SignatureInformationExtractUtil.ExtractInterval(node);
                // This path reads the ha.hm.di() group, not the ha.hm.Fs() group used by the AP
                // and SVI3 set point builders; y is the first entry of each pair.
                XmlNode groupNode = node.SelectSingleNode(ha.hm.di());
                if (groupNode != null)
                {
                    string[] data = groupNode.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    List<PointF> values = new List<PointF>();
                    for (int i = 0; i < data.Length && i + 1 < data.Length; i += 2)
                    {
                        string valueString = data[i].Trim();
                        string idxString = data[i + 1].Trim();
                        float value = 0f;
                        float idx = 0f;

                        ToolUtility.FloatCultureParse(valueString, out value);
                        ToolUtility.FloatCultureParse(idxString, out idx);

                        PointF start = new PointF(time, value);
                        values.Add(start);
                        time += interval;
                    }

                    results.Add(values.ToArray());
                }
            }

            return results;
        }

        /// <summary>
        /// Merged counterpart of ExtractSetPointStepLines, with the same dispatch and the same
        /// running-time generic path, but all points go into one array, so the result holds exactly
        /// one array unless the node list is null.
        /// </summary>
        public static List<PointF[]> ExtractSetPointLines(XmlDocument xmlDoc, SignatureSource signatureSource)
        {
            if (signatureSource == SignatureSource.AP || signatureSource == SignatureSource.SVI3)
            {
                return ExtractSetPointLines_AP_SVI3(xmlDoc);
            }

            if (signatureSource == SignatureSource.SVI1K)
            {
                return ExtractSetPointLines_SVI1K(xmlDoc);
            }

            List<PointF[]> results = new List<PointF[]>();
            XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
            if (nodes == null)
            {
                return results;
            }
            // time is shared across nodes, so with positive intervals the merged line's x values
            // keep rising from one node into the next.
            float time = 0f;
            List<PointF> values = new List<PointF>();
            foreach (XmlNode node in nodes)
            {
                float interval = SignatureInformationExtractUtil.ExtractInterval(node);
                XmlNode groupNode = node.SelectSingleNode(ha.hm.di());
                if (groupNode != null)
                {
                    string[] data = groupNode.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    List<PointF> stepValues = new List<PointF>();
                    for (int i = 0; i < data.Length && i + 1 < data.Length; i += 2)
                    {
                        string valueString = data[i].Trim();
                        string idxString = data[i + 1].Trim();
                        float value = 0f;
                        float idx = 0f;

                        ToolUtility.FloatCultureParse(valueString, out value);
                        ToolUtility.FloatCultureParse(idxString, out idx);

                        PointF linePosition = new PointF(time, value);
                        stepValues.Add(linePosition);
                        time += interval;
                    }

                    values.AddRange(stepValues);
                }
            }

            results.Add(values.ToArray());

            return results;
        }

        /// <summary>
        /// For StepTest, builds one array per node from the ha.hm.di() pairs (value, idx), with x
        /// depending on the source. Any other type is delegated to ExtractSignatureLines, which
        /// returns one array per group.
        /// </summary>
        public static List<PointF[]> ExtractSignatureStepLines(XmlDocument xmlDoc, SignatureType signatureType, SignatureSource signatureSource)
        {
            if (signatureType == SignatureType.StepTest)
            {
                List<PointF[]> results = new List<PointF[]>();
                XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
                if (nodes == null)
                {
                    return results;
                }

                float time = 0f;
                // Only SVI1K moves the clock start to -9 × the first node's interval; other
                // sources keep 0.
                bool isfirstTime = true;
                foreach (XmlNode node in nodes)
                {
                    float interval = SignatureInformationExtractUtil.ExtractInterval(node);
                    if (signatureSource == SignatureSource.SVI1K)
                    {
                        if (isfirstTime)
                        {
                            time = -9 * interval;
                            isfirstTime = false;
                        }
                    }
                    

                    XmlNode groupNode = node.SelectSingleNode(ha.hm.di());
                    if (groupNode != null)
                    {
                        string[] data = groupNode.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        List<PointF> values = new List<PointF>();
                        for (int i = 0; i < data.Length && i + 1 < data.Length; i += 2)
                        {
                            string valueString = data[i].Trim();
                            string idxString = data[i + 1].Trim();
                            float value = 0f;
                            float idx = 0f;

                            ToolUtility.FloatCultureParse(valueString, out value);
                            ToolUtility.FloatCultureParse(idxString, out idx);

                            // SVI1K emits two points per pair, (time, value) then (time +
                            // interval, idx), and time advances again after the branch, so each
                            // pair uses two intervals. With interval 1 the first pair gives (-9,
                            // v0) and (-8, i0), and the next pair starts at -7.
                            if (signatureSource == SignatureSource.SVI1K)
                            {
                                PointF start = new PointF(time, value);
                                values.Add(start);
                                time = time + interval;

                                PointF end = new PointF(time, idx);
                                values.Add(end);
                            }

                            else if (signatureSource == SignatureSource.AP || signatureSource == SignatureSource.SVI3)
                            {
                                // AP and SVI3 plot the pair itself; the running time still
                                // advances but is not used for their points.
                                PointF point = new PointF(value, idx);
                                values.Add(point);
                            }
                            else
                            {
                                // Other sources plot idx against the running time 0, interval, 2 ×
                                // interval and so on, continuing across nodes.
                                PointF point = new PointF(time, idx);
                                values.Add(point);
                            }

                            time += interval;
                        }

                        results.Add(values.ToArray());
                    }
                }

                return results;
            }
            else
            {
                return ExtractSignatureLines(xmlDoc, signatureType, signatureSource);
            }
        }

        /// <summary>
        /// Merged form of the StepTest branch of ExtractSignatureStepLines: the same per-source
        /// point rules and clock, SVI1K included, but every node's points are appended into one
        /// array. ExtractSignatureLines calls it for StepTest with any source.
        /// </summary>
        private static List<PointF[]> ExtractSignatureLines_AP_SVI3(XmlDocument xmlDoc, SignatureSource signatureSource)
        {
            List<PointF[]> results = new List<PointF[]>();
            XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
            if (nodes == null)
            {
                return results;
            }


            float time = 0f;
            //SVI1K時，時間的起算點為-interval*9而不是0，所以此需為true才會再第一次計算出time。
            bool isfirstTime = true;

            List<PointF> values = new List<PointF>();
            foreach (XmlNode node in nodes)
            {
                float interval = SignatureInformationExtractUtil.ExtractInterval(node);

                if (signatureSource == SignatureSource.SVI1K)
                {
                    if (isfirstTime)
                    {
                        time = -9 * interval;
                        isfirstTime = false;
                    }
                }

                XmlNode groupNode = node.SelectSingleNode(ha.hm.di());
                if (groupNode != null)
                {
                    string[] data = groupNode.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    List<PointF> stepValues = new List<PointF>();
                    for (int i = 0; i < data.Length && i + 1 < data.Length; i += 2)
                    {
                        string valueString = data[i].Trim();
                        string idxString = data[i + 1].Trim();
                        float value = 0f;
                        float idx = 0f;

                        ToolUtility.FloatCultureParse(valueString, out value);
                        ToolUtility.FloatCultureParse(idxString, out idx);

                        if (signatureSource == SignatureSource.SVI1K)
                        {
                            PointF start = new PointF(time, value);
                            stepValues.Add(start);

                            time = time + interval;

                            PointF end = new PointF(time, idx);
                            stepValues.Add(end);
                        }
                        else if (signatureSource == SignatureSource.AP || signatureSource == SignatureSource.SVI3)
                        {
                            PointF point = new PointF(value, idx);
                            stepValues.Add(point);
                        }
                        else
                        {
                            PointF point = new PointF(time, idx);
                            stepValues.Add(point);
                        }

                        time += interval;
                    }

                    values.AddRange(stepValues);
                }
            }

            results.Add(values.ToArray());

            return results;
        }

        /// <summary>
        /// Decides valve direction from the first and last (signal, position) samples and returns
        /// true when position moves the same way as signal. For example, signal 4→20 with position
        /// 0→100 gives true, and 4→20 with 100→0 gives false. Equal signals take the decreasing
        /// branch, and equal positions give false in both branches.
        /// </summary>
        public static bool IsAirToOpen(float startSignal, float startPosition, float endSignal, float endPosition)
        {
            //訊號値増大で Vlave の Opening Total Stroke Timeを測定　⇒ Open Failure
            if (endSignal > startSignal)
            {
                //訊號値増大で Position増大 ⇒ AIR to Open
                if (endPosition > startPosition)
                    return true;
            }
            else
            {
                //訊號値減少で Position減少 ⇒ AIR to Open
                if (endPosition < startPosition)
                    return true;
            }

            //不然則判定為 AIR to close
            return false;
        }

        /// <summary>
        /// Maps a signal on a 4–20 span to a 0–100 position, reversed when not air-to-open. A
        /// signal of 12 gives 50 either way, and 8 gives 25 for air-to-open and 75 otherwise.
        /// Inputs outside 4–20 land outside 0–100: 28 gives 150 for air-to-open.
        /// </summary>
        public static float GetConvertPositionForSignal(float signal, bool isAirToOpen)
        {
            if (isAirToOpen)
                return (signal - 4) / 16 * 100;
            else
                return (20 - signal) / 16 * 100;
        }

        /// <summary>
        /// For StepTest this returns the single merged array from ExtractSignatureLines_AP_SVI3.
        /// Otherwise it returns one array per group, each point being the pair as read, except that
        /// AP ramp tests have x converted from signal to percent position.
        /// </summary>
        public static List<PointF[]> ExtractSignatureLines(XmlDocument xmlDoc, SignatureType signatureType, SignatureSource signatureSource)
        {
            if (signatureType == SignatureType.StepTest)
            {
                return ExtractSignatureLines_AP_SVI3(xmlDoc, signatureSource);
            }

            List<PointF[]> results = new List<PointF[]>();
            XmlNodeList nodes = xmlDoc.SelectNodes(ha.hm.FS());
            if (nodes == null)
            {
                return results;
            }
            foreach (XmlNode node in nodes)
            {
                XmlNode groupNode = node.SelectSingleNode(ha.hm.di());
                if (groupNode != null)
                {
                    string[] data = groupNode.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    List<PointF> values = new List<PointF>();
                    // A group without a whole pair holds no point and is skipped.
                    if (data.Length < 2)
                    {
                        continue;
                    }

                    // Direction defaults to air-to-open and is only measured for AP and SVI3 ramp
                    // tests, using the group's first and last pairs.
                    bool isAirToOpen = true;
                    if (signatureType == SignatureType.RampTest)
                    {
                        if (signatureSource == SignatureSource.AP || signatureSource == SignatureSource.SVI3)
                        {
                            // Indexes data[0], data[1] and the last two entries directly.
                            isAirToOpen = IsAirToOpen(ToolUtility.FloatCultureParse(data[0]), ToolUtility.FloatCultureParse(data[1]),
                                ToolUtility.FloatCultureParse(data[data.Length - 2]), ToolUtility.FloatCultureParse(data[data.Length - 1]));
                        }
                    }

                    // The 150 limit is checked on the converted first and last x values. For
                    // air-to-open it is passed once the signal is above 28: 30 gives 162.5, and
                    // the whole group is then left unconverted. The check runs for every type but
                    // only matters for AP ramp tests.
                    bool needConvertPosition = true;
                    float startPosition = GetConvertPositionForSignal(ToolUtility.FloatCultureParse(data[0]), isAirToOpen);
                    float endPosition = GetConvertPositionForSignal(ToolUtility.FloatCultureParse(data[data.Length - 2]), isAirToOpen);
                    if (startPosition > 150 || endPosition > 150)
                    {
                        //限定STEP不超出150之前不轉換。
                        needConvertPosition = false;
                    }

                    for (int i = 0; i < data.Length && i + 1 < data.Length; i += 2)
                    {
                        string value = data[i].Trim();
                        string idx = data[i + 1].Trim();
                        float posValue = 0f;
                        float posIdx = 0f;

                        ToolUtility.FloatCultureParse(value, out posValue);
                        ToolUtility.FloatCultureParse(idx, out posIdx);

                        // Conversion applies to AP only, so SVI3 ramp tests have their direction
                        // measured above but keep their raw x values.
                        if (signatureType == SignatureType.RampTest && signatureSource == SignatureSource.AP)
                        {
                            if (needConvertPosition)
                                posValue = GetConvertPositionForSignal(posValue, isAirToOpen);
                        }
                        PointF point = new PointF(posValue, posIdx);
                        values.Add(point);
                    }

                    results.Add(values.ToArray());
                }
            }

            return results;
        }

        /// <summary>
        /// Runs the plain extraction, then for standard and extended signature tests rewrites each
        /// array into ViewDiagResult.DTMSettingPressureUnitType when the given unit differs. The
        /// list is changed in place, and an array is replaced only when PressureDataSwitch returns
        /// true; otherwise it stays in the source unit. Step and ramp results are returned as
        /// extracted.
        /// </summary>
        public static List<PointF[]> ExtractSignatureLines(XmlDocument xmlDoc, SignatureType signatureType, SignatureSource signatureSource, EPressureUnitType pressureUnitType)
        {
            List<PointF[]> results = SignatureLineExtractUtil.ExtractSignatureLines(xmlDoc, signatureType, signatureSource);

            if ((signatureType == SignatureType.StandardSignatureTest) ||
              (signatureType == SignatureType.ExtendSignatureTest))
            {
                if (pressureUnitType != ViewDiagResult.DTMSettingPressureUnitType)
                {
                    for (int icount = 0; icount < results.Count; icount++)
                    {
                        PointF[] newPoints;
                        if (PressureSwitch.PressureDataSwitch(pressureUnitType, results[icount], ViewDiagResult.DTMSettingPressureUnitType, out newPoints))
                        {
                            results[icount] = newPoints;
                        }
                    }
                }
            }
            return results;
        }
    }
}
