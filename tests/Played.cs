/*
 * Shared base for the scene tests. It starts the host on a new temporary data folder and deletes
 * that folder after each test. Its helpers turn scripted moves into screen text and read rows,
 * balls and stars back. Parallel runs are turned off for the assembly because the host,
 * PlayerPrefs and the row list are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays through a fresh host with its own data folder.</summary>
public abstract class Played : IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder, so save files do not carry over between tests.
    /// </summary>
    protected readonly string Data = Directory.CreateTempSubdirectory().FullName;

    protected Played() => Host.Start(Data);

    public void Dispose() => Directory.Delete(Data, true);

    protected string SaveFile => Path.Combine(Data, "savedGames.nik");

    /// <summary>
    /// 30 is the fallback used when no star count has been stored.
    /// </summary>
    protected static int Stars => PlayerPrefs.GetInt("star", 30);

    /// <summary>Plays the moves and returns every screen they printed.</summary>
    protected static string Play(params string[] moves) => string.Concat(moves.Select(Host.Move));

    /// <summary>
    /// The 1.4 s wait covers the button's delay before the game scene and its first row appear.
    /// </summary>
    protected static string NewGame() => Play("click NewGame", "wait 1.4");

    /// <summary>
    /// Resume waits 2.5 s so that a saved game is loaded and built before the test goes on.
    /// </summary>
    protected static string Resume() => Play("click Play", "wait 2.5");

    /// <summary>
    /// Aims straight up, holds for a second, releases, and waits for the first ball so that later
    /// "hit b1" moves have a ball.
    /// </summary>
    protected static string Shoot() => Play("touch 0 3", "wait 1", "release", "wait 0.1");

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static GameObject Child(int row, int child) => FootarManege.Rows[row].transform.GetChild(child).gameObject;

    protected static IEnumerable<Transform> RowChildren() => FootarManege.Rows.SelectMany(r => Enumerable.Range(0, r.transform.childCount).Select(r.transform.GetChild));

    protected static string Number(GameObject block) => block.transform.Find("Text").GetComponent<TextMesh>().text;

    /// <summary>
    /// Any live object with a Rigidbody2D counts as a ball.
    /// </summary>
    protected static List<GameObject> Balls() => Engine.Objects.Where(g => g.GetComponent<Rigidbody2D>() != null).ToList();

    /// <summary>
    /// Rows built here always get row id 0.
    /// </summary>
    protected static Game Row(float y, params childModal[] children) => new Game(0, y, children.ToList());

    protected static childModal Block(float x, float y, string number, int color = 1) => new childModal(x, y, "Dusman", number, color);

    protected static childModal Thing(float x, float y, string tag) => new childModal(x, y, tag, string.Empty, 0);

    /// <summary>Writes a save file of these rows, as SaveLoad.Save does.</summary>
    protected void Saved(params Game[] rows)
    {
        // File.Create replaces any earlier save with a BinaryFormatter list of Game rows, the form
        // that Load reads.
        using var file = File.Create(SaveFile);
        new BinaryFormatter().Serialize(file, rows.ToList());
    }
}
