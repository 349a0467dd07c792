/*
 * Reads a public property by name through reflection and turns float results into two-decimal
 * strings. GetProperty finds and reads the property. GetFloatObjectProperty builds on it,
 * optionally scales the value by a factor, then formats it; a missing property or a null value
 * comes back as an empty string.
 */
using System.Reflection;

namespace DataAnalysisModule
{
    /// <summary>
    /// Reflect静态帮助类
    /// </summary>
    public static class ReflectUtil
    {
        /// <summary>
        /// 在对象中取属性
        /// </summary>
        /// <typeparam name="T">属性类型</typeparam>
        /// <param name="obj">需要反射的对象</param>
        /// <param name="propertyName">属性名字</param>
        /// <returns>属性值</returns>
        public static T GetProperty<T>(object obj, string propertyName)
        {
            // obj must not be null, and the name match is case-sensitive.
            PropertyInfo pi = obj.GetType().GetProperty(propertyName);
            if (pi == null)
            {
                return default(T);
            }
            // The cast throws InvalidCastException if the property's value does not fit T.
            return (T)pi.GetValue(obj, null);
        }

        /// <summary>
        /// 获取Ramp Test/Data Analysis中经常使用到的属性
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetFloatObjectProperty(object obj, string propertyName)
        {
            object oob = GetProperty<object>(obj, propertyName);
            if (oob == null)
            {
                return "";
            }
            else if (oob is float?)
            {
                // A float? with a value boxes as a plain float, so this branch takes float and
                // float? properties alike.
                float? fob = (float?)oob;
                if (fob.HasValue)
                {
                    float fv = fob.Value;
                    // "f2" rounds to two decimals in the current culture, e.g. 3.14159 gives
                    // "3.14".
                    return fv.ToString("f2");
                }
                else
                {
                    return "";
                }
            }
            else
            {
                // Any other boxed type, such as double, throws InvalidCastException here.
                return ((float)oob).ToString("f2");
            }
        }

        /// <summary>
        /// 获取Ramp Test/Data Analysis中经常使用到的属性
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetFloatObjectProperty(object obj, string propertyName, float factor)
        {
            object oob = GetProperty<object>(obj, propertyName);
            if (oob == null)
            {
                return "";
            }
            else if (oob is float?)
            {
                float? fob = (float?)oob;
                if (fob.HasValue)
                {
                    // The factor is applied before rounding. Example: 0.456 with factor 100 gives
                    // "45.60".
                    float fv = fob.Value * factor;
                    return fv.ToString("f2");
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return (((float)oob) * factor).ToString("f2");
            }
        }
    }
}
