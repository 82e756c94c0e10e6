/*
 * Persists data as files. SaveObject and LoadObject write and read one binary-serialized object as
 * fileName plus ".dat" under Application.persistentDataPath. StringToFile and FileToString handle
 * plain text at any given path, and the delete methods remove files from the top level of that
 * data folder. Save and load must use the same fileName, given without an extension.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class ItemEditorDataReader
{
    public ItemEditorDataReader()
    {

    }
    public static void SaveObject(object obj, string fileName)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates an existing file, so saving under a name already in use replaces
        // the earlier object.
        FileStream file = File.Create(Application.persistentDataPath + "/" + fileName + ".dat");
        try
        {
            bf.Serialize(file, obj);
        }
        finally
        {
            file.Close();
        }
    }

    public static void StringToFile(string text, string name, string path, string extention)
    {
        // The path is joined as path/name.extention, so ("notes", "/tmp", "txt") gives
        // /tmp/notes.txt, and an existing file is overwritten.
        System.IO.File.WriteAllText(@path + "/" + name + "." + extention, text);
    }

    public static string FileToString(string name, string path, string extention)
    {
        return System.IO.File.ReadAllText(@path + "/" + name + "." + extention);
    }

    public static T LoadObject<T>(string fileName)
    {
        T obj = default(T);
        // A missing file is not an error, and the method then returns default(T), which is null
        // for reference types.
        if (File.Exists(Application.persistentDataPath + "/" + fileName + ".dat"))
        {

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/" + fileName + ".dat", FileMode.Open);
            try
            {
                obj = (T)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
        if (obj == null)
        {
            return default(T);
        }

        return obj;
    }

    public static void DeleteData(string file)
    {
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] info = dir.GetFiles();
        foreach (FileInfo f in info)
        {
            if (f.Name == file + ".dat")
            {
                f.Delete();
            }
        }
    }
    
    public static void DeleteAllFiles()
    {
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] info = dir.GetFiles();
        foreach (FileInfo f in info)
        {

            // Every file in the folder is removed, not only .dat files, while subfolders and their
            // contents stay.
            f.Delete();
        }
    }
}
