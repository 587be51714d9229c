/*
 * Checks that SaveLoad writes and reads the row list as Game records with their children, keeps
 * colour numbers, and refuses a file holding another type. Records flattens savedGames into one
 * text line per child, so whole loads can be compared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveLoadTests : Played
{
    static List<string> Records() => SaveLoad.savedGames
        .SelectMany(g => g.ChildList.Select(c => $"{g.RowId} {g.Y} {c.X} {c.Y} {c.Tag} {c.Value} {c.Color}")).ToList();

    [Fact]
    public void RowsBuiltByTheGameLoadBackAsTheSameRecords()
    {
        NewGame();
        var game = Object.FindObjectOfType<FootarManege>();
        game.Score = 20;
        game.CreateEmey();
        SaveLoad.Save();
        var saved = Records();
        SaveLoad.Load();
        // More than two records means the row built at score 20 was saved along with the first
        // row's two children.
        Assert.True(saved.Count > 2);
        Assert.Equal(saved, Records());
    }

    [Fact]
    public void ASaveFileNamingAnotherTypeIsRefused()
    {
        using (var file = File.Create(SaveFile))
            new BinaryFormatter().Serialize(file, new List<string> { "x" });
        // A list of strings in the save file is expected to make Load throw
        // SerializationException.
        Assert.Throws<SerializationException>(SaveLoad.Load);
    }

    [Fact]
    public void ColourNumbersAreLoadedAndSavedBack()
    {
        // Colour numbers 1 to 5 index Host.Colors from 0, so colour n shows Colors[n - 1].
        Saved(Row(2.046f, Enumerable.Range(1, 5).Select(n => Block(n - 3, 2.046f, "4", n)).ToArray()));
        Resume();
        for (int n = 1; n <= 5; n++)
            Assert.Equal(Host.Colors[n - 1], Child(0, n - 1).GetComponent<SpriteRenderer>().color);
        SaveLoad.Save();
        SaveLoad.Load();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, SaveLoad.savedGames.Select(g => g.ChildList[0].Color));
    }
}
