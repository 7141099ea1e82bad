using System;
using System.IO;
using Example;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scene on a fresh data folder and plays commands on it.</summary>
static class Play
{
    /// <summary>The scene on a new data folder, started, with what the stand-ins reported at the start cleared.</summary>
    public static Scene Fresh()
    {
        Scene scene = Scene.Load(NewFolder());
        scene.Settle();
        Engine.reports.Clear();
        return scene;
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Engine.quiet = true;
        return folder;
    }

    /// <summary>Runs the commands as the example does, each followed by frames until the board settles.</summary>
    public static Scene Do(this Scene scene, params string[] commands)
    {
        scene.Settle();
        foreach (string command in commands)
        {
            string error = Program.Run(scene, command);
            if (error != null) throw new Exception(command + ": " + error);
            scene.Settle();
        }
        return scene;
    }

    /// <summary>Sets the board's cells from rows of types, top row first, '.' for empty.</summary>
    public static Scene Lay(this Scene scene, params string[] rows)
    {
        for (int i = 0; i < rows.Length; i++)
            for (int x = 0; x < rows[i].Length; x++)
                scene.board.matrix[x][rows.Length - 1 - i].type = rows[i][x] == '.' ? 0 : rows[i][x] - '0';
        return scene;
    }
}
