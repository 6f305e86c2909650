/*
 * Stores whole objects as BinaryFormatter data in files under Application.persistentDataPath and
 * reads them back; file names are relative to that folder. SaveFile writes to a temporary file and
 * swaps it in only after serialization completes. Load reports its outcome through FileIOStatusE
 * and an out value, and Delete removes a file if it exists. Failures are logged with Debug.Log
 * rather than thrown, except during the swap step.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class FileIOController
{
    public static void SaveFile(string fileName, object data)
    {
        bool success2Write = false;
        // For example, "save.dat" is first written as "save.dat.tmp", so a throw during Serialize
        // leaves the previous save untouched.
        string tmpFileName = fileName + ".tmp";
        try
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            string path = Application.persistentDataPath + "/" + tmpFileName;
            using (FileStream stream = File.Create(path))
            {
                binaryFormatter.Serialize(stream, data);
                stream.Close();
            }
            success2Write = true;
        }
        catch (System.Exception ex)
        {
            Debug.Log("Save game exception" + ex);
        }
        finally
        {
            // Runs only after a full write. The old file is deleted first because File.Move throws
            // when the target exists, and an exception from either call is not caught here.
            if (success2Write)
            {
                File.Delete(Application.persistentDataPath + "/" + fileName);
                File.Move(Application.persistentDataPath + "/" + tmpFileName, Application.persistentDataPath + "/" + fileName);
            }
        }
    }

    public static FileIOStatusE Load(string fileName, out object result)
    {
        FileIOStatusE status = FileIOStatusE.Default;
        object data = null;

        try
        {
            if (File.Exists(Application.persistentDataPath + "/" + fileName))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                using (FileStream stream = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Open))
                {
                    data = binaryFormatter.Deserialize(stream);
                    stream.Close();
                }
                status = FileIOStatusE.LoadSuccesful;
            }
            else
            {
                status = FileIOStatusE.FileNotFound;
                Debug.Log("file not found "+ fileName);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("Load save game exception" + ex);
            status = FileIOStatusE.ErrorLoadingFile;
        }

        // result is null unless status is LoadSuccesful.
        result = data;
        return status;
    }

    public static void Delete(string fileName)
    {
        try
        {
            if (File.Exists(Application.persistentDataPath + "/" + fileName))
            {
                File.Delete(Application.persistentDataPath + "/" + fileName);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("delete file exception" + ex);
        }
    }

    public enum FileIOStatusE
    {
        Default,
        SaveSuccesful,
        LoadSuccesful,
        FileNotFound,
        ErrorLoadingFile
    }
}
