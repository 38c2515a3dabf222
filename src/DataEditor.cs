/*
 * Captures the 27 cubes' layout values, positions and rotations into GameData and persists them as
 * JSON under the persistent data path. setData fills parallel lists in a fixed order, SaveData
 * writes them, and LoadData replaces gameData with the file's contents. The getters then read
 * entries back by list index. List indices start at 0 in fill order, while the cube dictionary
 * passed to setData is keyed from 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// A class for working with file of saving the game.
/// </summary>
public class DataEditor : MonoBehaviour
{

    /// <summary>
    /// General game data class.
    /// </summary>
    public GameData gameData;
    private int[,,] table = new int[4, 4, 4];

    /// <summary>
    /// A constructor that initializes the instance of the game data class.
    /// </summary>
    public DataEditor()
    {
        // Starts with empty lists, so the getters throw out-of-range errors until setData or
        // LoadData fills them.
        gameData = new GameData();
    }

    /// <summary>
    /// A method that returns the x position coordinate of a cube by its ID.
    /// </summary>
    public float getPositionX(int i)
    {
        return gameData.cubesX[i];
    }

    /// <summary>
    /// A method that returns the x, y, z position coordinates of a cube by its ID.
    /// </summary>
    public Vector3 getPosition(int i)
    {
        return new Vector3(gameData.cubesX[i], gameData.cubesY[i], gameData.cubesZ[i]);
    }

    /// <summary>
    /// A method that returns the x, y, z, w rotation coordinates of a cube by its ID.
    /// </summary>
    public Quaternion getQuaternion(int i)
    {
        // Rebuilds the quaternion from the components stored in setData, in x, y, z, w order.
        return new Quaternion(gameData.cubesAngleX[i], gameData.cubesAngleY[i], gameData.cubesAngleZ[i], gameData.cubesAngleW[i]);
    }

    /// <summary>
    /// A method that takes a array of numbers to set the starting position of the cubes in the file to save the game.
    /// </summary>
    public void setData(int[,,] table, Dictionary<int, GameObject> cubes)
    {
        // Replaces gameData so that repeated calls rebuild the lists instead of appending to them.
        gameData = new GameData();
        Debug.Log("setTable");
        Debug.Log("Layer 1___________________");
        // Logs three 3×3 slices using indices 1 to 3. Index 0 of each dimension is never read.
        Debug.Log(table[1, 1, 1] + " " + table[2, 1, 1] + " " + table[3, 1, 1]);
        Debug.Log(table[1, 2, 1] + " " + table[2, 2, 1] + " " + table[3, 2, 1]);
        Debug.Log(table[1, 3, 1] + " " + table[2, 3, 1] + " " + table[3, 3, 1]);
        Debug.Log("Layer 2___________________");
        Debug.Log(table[1, 1, 2] + " " + table[2, 1, 2] + " " + table[3, 1, 2]);
        Debug.Log(table[1, 2, 2] + " " + table[2, 2, 2] + " " + table[3, 2, 2]);
        Debug.Log(table[1, 3, 2] + " " + table[2, 3, 2] + " " + table[3, 3, 2]);
        Debug.Log("Layer 3___________________");
        Debug.Log(table[1, 1, 3] + " " + table[2, 1, 3] + " " + table[3, 1, 3]);
        Debug.Log(table[1, 2, 3] + " " + table[2, 2, 3] + " " + table[3, 2, 3]);
        Debug.Log(table[1, 3, 3] + " " + table[2, 3, 3] + " " + table[3, 3, 3]);
        Debug.Log("___________________");
        // Starts at 1, so cubes must contain keys 1 to 27. A missing key throws
        // KeyNotFoundException.
        int counter = 1;
        // The order is z ascending, y descending, then x ascending. List index 0 gets table[1,3,1]
        // with cube 1, and index 1 gets table[2,3,1] with cube 2. In general, list index equals
        // counter minus 1.
        for (int z = 1; z <= 3; z++)
        {
            for (int y = 3; y >= 1; y--)
            {
                for (int x = 1; x <= 3; x++)
                {
                    gameData.cubesList.Add(table[x, y, z]);
                    Transform tr = cubes[counter].transform;
                    gameData.cubesX.Add(tr.position.x);
                    gameData.cubesY.Add(tr.position.y);
                    gameData.cubesZ.Add(tr.position.z);
                    // Stores the raw quaternion components, not Euler angles.
                    gameData.cubesAngleX.Add(tr.rotation.x);
                    gameData.cubesAngleY.Add(tr.rotation.y);
                    gameData.cubesAngleZ.Add(tr.rotation.z);
                    gameData.cubesAngleW.Add(tr.rotation.w);
                    counter++;
                }
            }
        }
    }
    /// <summary>
    /// A method that checks if a file exists.
    /// </summary>
    public bool CheckFile()
    {
        return System.IO.File.Exists(Application.persistentDataPath + "/gamesave.save");
    }

    /// <summary>
    /// A method that reads data from a file and puts it in a data class.
    /// </summary>
    public void LoadData()
    {
        Debug.Log("LoadData");
        // When there is no file, gameData is left unchanged.
        if (System.IO.File.Exists(Application.persistentDataPath + "/gamesave.save"))
        {
            Debug.Log("Data exists");
            string json = System.IO.File.ReadAllText(Application.persistentDataPath + "/gamesave.save");
            try
            {
                // gameData is replaced only by a parse that succeeds and is not null. A parse
                // exception is logged and the previous data is kept.
                GameData loaded = JsonUtility.FromJson<GameData>(json);
                if (loaded != null)
                {
                    gameData = loaded;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            Debug.Log(gameData.cubesList);
        }
    }

    /// <summary>
    /// Method that saves data to a file.
    /// </summary>
	public void SaveData()
    {
        Debug.Log("SaveData");
        if (System.IO.File.Exists(Application.persistentDataPath + "/gamesave.save"))
        {
            Debug.Log("Delete existing file");
            System.IO.File.Delete(Application.persistentDataPath + "/gamesave.save");
        }
        Debug.Log(Application.persistentDataPath + "/gamesave.save");
        // JsonUtility writes the public list fields of the Serializable GameData.
        System.IO.File.WriteAllText(Application.persistentDataPath + "/gamesave.save", JsonUtility.ToJson(gameData));
    }

    /// <summary>
    /// Метод, который сохраняет данные в файл в JSON-формате.
    /// </summary>
    public void SaveDataJSON()
    {
        Debug.Log("save json");
        String str = JsonUtility.ToJson(gameData);
        Debug.Log(str);

        // Writes a separate file that LoadData never reads.
        System.IO.File.WriteAllText(Application.persistentDataPath + "/gamesave_json.save", str);
    }

	    /// <summary>
    /// Method that deletes file.
    /// </summary>
    public void Delete()
    {

        // Removes only gamesave.save and leaves gamesave_json.save in place.
        if (System.IO.File.Exists(Application.persistentDataPath + "/gamesave.save"))
        {

            Debug.Log("Delete existing file");

            System.IO.File.Delete(Application.persistentDataPath + "/gamesave.save");

        }
    }

}

/// <summary>
/// A general game data class.
/// </summary>
[Serializable]
public class GameData
{

    /// <summary>
    /// Array of int that stores the starting position of the cubes.
    /// </summary>

    public List<int> cubesList = new List<int>();


    /// <summary>
    /// Arrays of floats that store cubes position and rotation coordinates.
    /// </summary>
    public List<float> cubesX = new List<float>();
    /// <summary>
    /// Lists filled together in setData, so index i refers to the same cube in each of them.
    /// </summary>
    public List<float> cubesY = new List<float>();
    public List<float> cubesZ = new List<float>();
    /// <summary>
    /// These four lists hold quaternion x, y, z and w components.
    /// </summary>
    public List<float> cubesAngleX = new List<float>();
    public List<float> cubesAngleY = new List<float>();
    public List<float> cubesAngleZ = new List<float>();
    public List<float> cubesAngleW = new List<float>();
}
