/*
 * Persists an object as pretty-printed JSON in a .txt file in a data folder under
 * Application.persistentDataPath, and reads it back or deletes it. All three static methods build
 * the same path from a bare name, so callers pass the name without folder or extension. Text is
 * encoded and decoded as ASCII. Exceptions from the write, read and delete calls themselves are
 * caught and logged as warnings instead of being rethrown.
 */
using UnityEngine;

public class DataSaver
{
    public static void saveData<T>(T dataToSave, string dataFileName)
    {
        string tempPath = System.IO.Path.Combine(Application.persistentDataPath, "data");
        // For a name of "save", the path ends in data/save.txt.
        tempPath = System.IO.Path.Combine(tempPath, dataFileName + ".txt");

        //Alright lets save this data
        string jsonData = JsonUtility.ToJson(dataToSave, true);
        // ASCII encoding replaces every non-ASCII character in string fields with '?', so such
        // text does not survive a round trip.
        byte[] jsonByte = System.Text.Encoding.ASCII.GetBytes(jsonData);
        //Now lets check overwrite and if the path exists
        if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(tempPath)) == false)
        {
            // Creates the folder on first save so that the write can succeed.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(tempPath));
        }

        //Write it
        try
        {
            // Replaces any existing file as a whole.
            System.IO.File.WriteAllBytes(tempPath, jsonByte);
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Failed To Save Data to: " + tempPath.Replace("/", "\\"));
            Debug.LogWarning("Error: " + e.Message);
        }
    }

    public static T loadData<T>(string dataFileName)
    {
        string tempPath = System.IO.Path.Combine(Application.persistentDataPath, "data");
        tempPath = System.IO.Path.Combine(tempPath, dataFileName + ".txt");

        //Exit if Directory or File does not exist
        if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(tempPath)))
        {
            Debug.LogWarning("Directory does not exist");
            // For a class such as PlayerInfo, default(T) is null, so callers must be ready for a
            // null result.
            return default(T);
        }

        if (!System.IO.File.Exists(tempPath))
        {
            Debug.Log("File does not exist");
            return default(T);
        }

        //Load saved json
        byte[] jsonByte = null;
        try
        {
            jsonByte = System.IO.File.ReadAllBytes(tempPath);
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Failed To Load Data from: " + tempPath.Replace("/", "\\"));
            Debug.LogWarning("Error: " + e.Message);
        }

        //Convert to json string
        string jsonData = System.Text.Encoding.ASCII.GetString(jsonByte);

        //Convert to Object
        return JsonUtility.FromJson<T>(jsonData);
    }

    // Returns true upon successful deletion
    public static bool deleteData(string dataFileName)
    {
        // Becomes true only after Delete returns without throwing.
        bool success = false;

        string tempPath = System.IO.Path.Combine(Application.persistentDataPath, "data");
        tempPath = System.IO.Path.Combine(tempPath, dataFileName + ".txt");

        //Exit if Directory or File does not exist
        if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(tempPath)))
        {
            Debug.LogWarning("Directory does not exist");
            return false;
        }

        if (!System.IO.File.Exists(tempPath))
        {
            Debug.Log("File does not exist");
            return false;
        }

        try
        {
            System.IO.File.Delete(tempPath);
            Debug.Log("Data deleted from: " + tempPath.Replace("/", "\\"));
            success = true;
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Failed To Delete Data: " + e.Message);
        }

        return success;
    }
}
