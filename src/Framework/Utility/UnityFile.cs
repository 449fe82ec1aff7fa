/*
 * Reads and writes one XML-serialized object per file in a fixed data folder. The constructor
 * builds the full path from that folder, the given name and a txt extension. Write serializes an
 * object with its runtime type, Read deserializes into the requested type, and Exists reports
 * whether the file is present.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Framework.Utility
{
    public class UnityFile
    {
        private static readonly string path = "C:/Unity/CGS/Data/";
        private string filePath;
        private string fileType;

        public UnityFile(string fileName)
        {
            fileType = "txt";
            filePath = path + fileName + "." + fileType;
        }

        public static string GetPath()
        {
            return path;
        }

        public string GetFilePath()
        {
            return filePath;
        }

        public void Write(object data)
        {
            // FileMode.Create replaces any existing file with the new content.
            using (FileStream stream = new FileStream(filePath, FileMode.Create))
            {
                XmlSerializer formatter = new XmlSerializer(data.GetType());
                formatter.Serialize(stream, data);
                stream.Flush();
            }
        }

        public DataType Read<DataType>()
        {
            DataType data = default(DataType);

            // FileMode.Open throws FileNotFoundException when the file is absent, so callers
            // should check Exists first.
            using (FileStream stream = new FileStream(filePath, FileMode.Open))
            {
                XmlSerializer formatter = new XmlSerializer(typeof(DataType));
                data = (DataType)formatter.Deserialize(stream);
                stream.Flush();
            }

            return data;
        }

        public bool Exists()
        {
            return File.Exists(filePath);
        }
    }
}
