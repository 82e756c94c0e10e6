/*
 * Saves and loads objects as JSON text with Unity's JsonUtility, so the file holds only what
 * JsonUtility serializes for the type. Each call opens, fully writes or reads, and closes the file
 * itself.
 */
using System.IO;
using UnityEngine;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.JSON
{
    public class JSONWrapper : IReadable, IWrapper, IWritable
    {
        public JSONWrapper()
        {
        }

        public void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            string encodedString = JsonUtility.ToJson(objectToWrite);

            // Create truncates an existing file, while Append adds the new text after the old
            // content, so two appended writes leave {..}{..} in the file.
            FileMode mode = (append) ? FileMode.Append : FileMode.Create;

            using (FileStream fileStream = new FileStream(filePath, mode))
            {
                // Disposing the writer flushes its buffer and also closes the underlying stream.
                using (StreamWriter writer = new StreamWriter(fileStream))
                {
                    writer.Write(encodedString);
                }
            }
        }

        public T Read<T>(string filePath) where T : new()
        {
            string stringToConvert = string.Empty;

            // FileMode.Open throws FileNotFoundException when the file is absent.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
            {
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    stringToConvert = reader.ReadToEnd();
                }
            }

            return JsonUtility.FromJson<T>(stringToConvert);
        }

        public object Read(string filePath, System.Type type)
        {
            string stringToConvert = string.Empty;

            using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
            {
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    stringToConvert = reader.ReadToEnd();
                }
            }

            return JsonUtility.FromJson(stringToConvert, type);
        }
    }
}
