/*
 * Converts between objects and JSON text with Json.NET, writing dates in a fixed second-precision
 * form and reading untyped JSON back into plain .NET collections. Encode serializes. The untyped
 * Decode parses the text, parses it again when it holds a JSON string that itself contains JSON,
 * then hands the result to ToObject. ToObject walks it recursively, turning objects into
 * Hashtable, lists into ArrayList, wrapped values into their raw value, and date-shaped strings
 * into DateTime. The typed Decode overload skips that walk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ShareBLL
{
    /// <summary>
    /// Json转换
    /// </summary>
    public class JsonCommon
    {
        /// <summary>
        /// Shared by Encode and ToObject: it yields 19 characters with '-' at index 4, 'T' at 10
        /// and ':' at 13, the shape ToObject tests for, so dates written by Encode come back as
        /// DateTime.
        /// </summary>
        public static string DateTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";
        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="o">对象</param>
        /// <returns>json</returns>
        public static string Encode(object o)
        {
            // Any object whose text form is null counts as null, and the result is a null
            // reference rather than the JSON literal.
            if (o == null || o.ToString() == "null")
                return null;
            // A string is returned as it stands, without JSON quotes, so Encode of a string that
            // already holds JSON passes that JSON through.
            if (o != null && o.GetType() == typeof(string))
            {
                return o.ToString();
            }
            else
            {
                IsoDateTimeConverter dtConverter = new IsoDateTimeConverter();
                dtConverter.DateTimeFormat = DateTimeFormat;
                return JsonConvert.SerializeObject(o, dtConverter);
            }
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="json">字符串</param>
        /// <returns>对象</returns>
        public static object Decode(string json)
        {
            // Empty or null input yields an empty string rather than null.
            if (string.IsNullOrEmpty(json))
                return "";

            //解json
            object o = JsonConvert.DeserializeObject(json);

            //处理data部分
            if (o != null && o.GetType() == typeof(string))
            {
                // A document that is a JSON string holding JSON is parsed a second time; a string
                // whose content is not JSON stays the string.
                try
                {
                    o = JsonConvert.DeserializeObject(o.ToString());
                }
                catch (JsonReaderException)
                {
                }
            }

            object ret = ToObject(o);
            return ret;
        }

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="json">字符串</param>
        /// <returns>对象</returns>
        public static object Decode(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }


        /// <summary>
        /// 转换成原始对象
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private static object ToObject(object o)
        {
            if (o == null)
                return null;

            if (o.GetType() == typeof(string))
            {
                string s = o.ToString();
                // Only the layout is tested, so a 19-character string of this shape that is not a
                // valid date makes Convert.ToDateTime throw.
                if (s.Length == 19 && s[10] == 'T' && s[4] == '-' && s[13] == ':')
                {
                    o = Convert.ToDateTime(o);
                }
            }
            else
            {
                ////组装Hashtable
                if (o is JObject)
                {
                    JObject jo = o as JObject;
                    Hashtable ht = new Hashtable();
                    foreach (KeyValuePair<string, JToken> kvp in jo)
                    {
                        ht[kvp.Key] = ToObject(kvp.Value);
                    }
                    o = ht;
                }
                //组装ArrayList
                else if (o is IList)
                {
                    ArrayList ary = new ArrayList();
                    ary.AddRange(o as IList);
                    for (int i = 0, count = ary.Count; i < count; i++)
                    {
                        // Each element is converted in place, so nested objects and lists are
                        // rebuilt at every depth.
                        ary[i] = ToObject(ary[i]);
                    }
                    o = ary;
                }
                else if (typeof(JValue) == o.GetType())
                {
                    JValue jv = (JValue)o;
                    // The raw value goes through ToObject again, so a date-shaped string inside it
                    // becomes a DateTime.
                    o = ToObject(jv.Value);
                }
            }
            return o;
        }
    }
}
