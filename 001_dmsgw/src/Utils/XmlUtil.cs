/*
 * Writes and reads objects as UTF-8 XML with XmlSerializer, loading either from a file path or
 * from an embedded assembly resource; saving creates the target folder when needed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace dmsgw.Utils
{
    public class XmlUtil
    {
        /// <summary>
        /// Xmlファイル保存
        /// </summary>
        /// <param name="xmlFileName">ファイル名</param>
        public static void SaveAsFile(string xmlFileName, object obj)
        {
            // A bare file name gives an empty folder here: the file goes in the current folder.
            string folder = Path.GetDirectoryName(xmlFileName);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Serializes by the runtime type of obj, so the file is loaded back with that same
            // type.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());

            // append false truncates an existing file, and this encoding writes a UTF-8 byte order
            // mark.
            using (StreamWriter writer = new StreamWriter(xmlFileName, false, Encoding.GetEncoding("utf-8")))
            {
                serializer.Serialize(writer, obj);
            }
        }

        /// <summary>
        /// Xmlファイル読み込み
        /// </summary>
        /// <param name="xmlFileName">ファイル名</param>
        /// <returns>Nullable</returns>
        public static T LoadFromFile<T>(string xmlFileName) where T: class
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (StreamReader sr = new StreamReader(xmlFileName, Encoding.GetEncoding("utf-8")))
            {
                // The as cast returns null when the result is not a T; malformed XML throws
                // instead.
                return serializer.Deserialize(sr) as T;
            }
        }

        /// <summary>
        /// Xmlファイル読み込み
        /// </summary>
        /// <param name="xmlResourceName">リソースファイル名</param>
        /// <returns>Nullable</returns>
        public static T LoadFromAssemblyResource<T>(string xmlResourceName) where T : class
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The name must be the full manifest resource name; an unknown name gives a null
            // stream, and Deserialize then throws.
            using (Stream stream = myAssembly.GetManifestResourceStream(xmlResourceName))
            {
                return serializer.Deserialize(stream) as T;
            }
        }
    }
}
