/*
 * Loads every pack's levels once from the "Levels" text resource with LitJson and keeps them. On
 * every read, data turns each level back into UTF-8 JSON bytes, indexed [pack][level] like levels.
 */
using UnityEngine;
using Model;

/// <summary>
/// The level packs, read from Resources/Levels: levels[pack][level], and each level's JSON as bytes.
/// </summary>
public static class LevelData
{
    private static Level[][] _levels;

    public static Level[][] levels
    {
        get
        {
            // The resource is parsed only on the first access; later reads return the same arrays.
            if (_levels == null)
            {
                TextAsset file = (TextAsset)Resources.Load("Levels");
                _levels = LitJson.JsonMapper.ToObject<Level[][]>(file.text);
            }
            return _levels;
        }
    }

    public static byte[][][] data
    {
        get
        {
            // Each get builds fresh arrays and serializes every level again.
            byte[][][] bytes = new byte[levels.Length][][];
            for (int pack = 0; pack < levels.Length; pack++)
            {
                bytes[pack] = new byte[levels[pack].Length][];
                for (int level = 0; level < levels[pack].Length; level++)
                    bytes[pack][level] = System.Text.Encoding.UTF8.GetBytes(LitJson.JsonMapper.ToJson(levels[pack][level]));
            }
            return bytes;
        }
    }
}
