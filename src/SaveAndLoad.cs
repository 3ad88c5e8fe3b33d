/*
 * Keeps the game state in one static GameData and writes it as JSON to, or reads it from,
 * GameData.json in the persistent data folder; Load replaces the whole object.
 */
using System.IO;
using UnityEngine;

public class SaveAndLoad
{
    public static GameData data = new GameData().Generate();
    static string dataPath = Path.Combine(Application.persistentDataPath, "GameData.json");

    public static bool HasSaveFile()
    {
        return File.Exists(dataPath);
    }

    public static void Save()
    {
        string jsonDB = JsonUtility.ToJson(data);
        using (StreamWriter writer = File.CreateText(dataPath)) { writer.Write(jsonDB); }
    }

    public static void Load()
    {
        string jsonDB;
        using (StreamReader reader = File.OpenText(dataPath)) { jsonDB = reader.ReadToEnd(); }
        data = JsonUtility.FromJson<GameData>(jsonDB);
    }
}
