/*
 * Captures every child of each row in FootarManege.Rows as Game records, writes them with
 * BinaryFormatter to savedGames.nik under the persistent data path, and reads them back into the
 * same static savedGames list. Each record keeps a row index, the row's y position and a
 * one-element child list. Blocks tagged "Dusman" also store their text and a colour number from
 * ColorNo. Load restricts the types it will rebuild through SavedGamesBinder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

[Serializable]
public class Game
{
    static public Game current;

    private int rowId;
    private float y;
    private List<childModal> childList;

    public Game(int rowId, float y, List<childModal> childList)
    {
        this.rowId = rowId;
        this.y = y;
        this.childList = childList;
    }

    public int RowId{get { return rowId; }set { rowId = value; }}
    public float Y{get { return y; }set { y = value; }}
    public List<childModal> ChildList{get { return childList; }set { childList = value; }}
}

public class SaveLoad
{
    /// <summary>
    /// Shared by Save and Load: Save rebuilds it from the scene, and Load replaces it with the
    /// file's contents or leaves it empty when no file exists.
    /// </summary>
    public static List<Game> savedGames = new List<Game>();
    public static List<childModal> childList;


    /// <summary>
    /// Palette that ColorNo matches block colours against; a block whose colour equals none of
    /// these is saved as 0.
    /// </summary>
    public static Color color1;
    public static Color color2;
    public static Color color3;
    public static Color color4;
    public static Color color5;

    public static void Save()
    {
        // Clearing first keeps entries from an earlier save out of this one.
        savedGames.Clear();
        for (int i = 0; i < FootarManege.Rows.Count; i++) // loop for all rows
        {
            for (int j = 0; j < FootarManege.Rows[i].transform.childCount; j++) // loop for all child in row
            {
                // A fresh list per child means each Game holds a single childModal, so a row with
                // three children produces three Game entries sharing its index i and y.
                childList = new List<childModal>();
                // Only "Dusman" children are read for a Text child with a TextMesh and a numbered
                // colour; any other child is saved with an empty string and colour 0.
                if (FootarManege.Rows[i].transform.GetChild(j).tag == "Dusman")
                    childList.Add( new childModal(FootarManege.Rows[i].transform.GetChild(j).transform.position.x, FootarManege.Rows[i].transform.GetChild(j).transform.position.y,FootarManege.Rows[i].transform.GetChild(j).tag,FootarManege.Rows[i].transform.GetChild(j).Find("Text").GetComponent<TextMesh>().text,ColorNo(FootarManege.Rows[i].transform.GetChild(j).GetComponent<SpriteRenderer>().color) ) );
                else
                    childList.Add(new childModal(FootarManege.Rows[i].transform.GetChild(j).transform.position.x, FootarManege.Rows[i].transform.GetChild(j).transform.position.y, FootarManege.Rows[i].transform.GetChild(j).tag,string.Empty,0));
                savedGames.Add(new Game(i, FootarManege.Rows[i].transform.position.y, childList));
            }
        }

        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any earlier save file.
        FileStream file = File.Create(Application.persistentDataPath + "/savedGames.nik"); //you can call it anything you want
        bf.Serialize(file, SaveLoad.savedGames);
        file.Close();
    }

    public static void Load()
    {
        savedGames.Clear();
        // With no save file the list stays empty after the Clear above.
        if (File.Exists(Application.persistentDataPath + "/savedGames.nik"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder rejects every type outside AllowedTypes, so a file naming any other type
            // makes Deserialize throw SerializationException.
            bf.Binder = new SavedGamesBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGames.nik", FileMode.Open);
            try
            {
                savedGames = (List<Game>)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }


    /// <summary>
    /// Compares against color1 to color5 in order by exact Color equality, so if two palette
    /// entries are equal the lower number wins; a colour equal to color3 but not to color1 or
    /// color2 gives 3.
    /// </summary>
    private static int ColorNo(Color color)
    {
        if (color == color1)
            return 1;
        else if (color == color2)
            return 2;
        else if (color == color3)
            return 3;
        else if (color == color4)
            return 4;
        else if (color == color5)
            return 5;
        else
            return 0;
    }

    // Only the types that make up a save file may be created while loading it.
    private sealed class SavedGamesBinder : SerializationBinder
    {
        private static readonly Type[] AllowedTypes =
        {
            typeof(List<Game>), typeof(Game), typeof(Game[]),
            typeof(List<childModal>), typeof(childModal), typeof(childModal[])
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, which reaches the exception
            // just as a resolved type outside the list does.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null && Array.IndexOf(AllowedTypes, type) >= 0)
                return type;
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

}
