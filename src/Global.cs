/*
 * Shares static cControlParametr references and a bootloader flag across the program, and provides
 * an XmlSerializer round trip to files. Global is a struct, but all its members are static, so it
 * is never instantiated.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Logger
{
    public struct Global
    {
        public static cControlParametr oLoggerName;
        public static cControlParametr oSerialNumber;
        public static cControlParametr oAlarmMax;
        public static cControlParametr oAlarmMin;
        public static cControlParametr oDeviceStatus;

        /// <summary>
        /// Creates or overwrites the file unless append is true. The writer is closed in finally
        /// even when Serialize throws.
        /// </summary>
        public static void WriteToXmlFile<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            TextWriter writer = null;
            try
            {
                var serializer = new XmlSerializer(typeof (T));
                writer = new StreamWriter(filePath, append);
                serializer.Serialize(writer, objectToWrite);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// The reader is closed after Deserialize has produced the value. A missing file throws
        /// from StreamReader, and malformed XML throws from Deserialize.
        /// </summary>
        public static T ReadFromXmlFile<T>(string filePath) where T : new()
        {
            TextReader reader = null;
            try
            {
                var serializer = new XmlSerializer(typeof (T));
                reader = new StreamReader(filePath);
                return (T) serializer.Deserialize(reader);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        public static bool trybBootLoader = false;
    }
}
