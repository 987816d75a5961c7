/*
 * Reads and writes whole object graphs as XML files with XmlSerializer. Loading turns any file or
 * parse problem into a null result, while saving passes every failure on to the caller.
 */
using System.Xml.Serialization;

namespace HMI_Base
{
    public class MnXmlUtility
    {
        /// <param name="filePath">XML file path</param>
        public static T LoadFromFile<T>(string filePath) where T : class
        {
            T obj = null;

            // Created before the try blocks, so a type XmlSerializer cannot handle throws
            // InvalidOperationException to the caller instead of returning null.
            XmlSerializer xml = new XmlSerializer(typeof(T));

            try
            {
                // A missing file is thrown and caught at once, so it ends in a null return, the
                // same as a read error.
                if (File.Exists(filePath) == false)
                    throw new FileNotFoundException();
            }
            catch (FileNotFoundException)
            {
                return null;
            }

            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // Any IO, XML or format error here is caught and turned into null, so callers
                    // cannot tell a missing file from a broken one.
                    obj = xml.Deserialize(fs) as T;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return obj;
        }

        /// <param name="filePath">saving XML file location with XML file name</param>
        /// <param name="obj">objects to save</param>
        /// <param name="type">object type / get type by typeof(XXX)</param>
        public static void SaveToFile(string filePath, object obj, Type type)
        {
            try
            {
                // XmlSerialzier 생성
                XmlSerializer serializer = new XmlSerializer(type);

                // The false argument means an existing file is overwritten rather than appended
                // to, and the text is written as UTF-8.
                using (StreamWriter writer = new StreamWriter(filePath, false, System.Text.Encoding.UTF8))
                {
                    serializer.Serialize(writer, obj);
                    writer.Flush();
                }

            }
            catch (Exception)
            {
                // Rethrows the original exception with its stack trace, so a failed save still
                // reaches the caller.
                throw;
            }
        }
    }
}
