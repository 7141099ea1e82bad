/*
 * Serializable level data. A Level holds its boxes, each a cell plus a block type, and its moves,
 * each a pair of cells (x1,y1) and (x2,y2) that a swap exchanges and a hint points to. A Pack
 * groups levels, and PackageInfomation holds a pack's display, unlock and media settings.
 */
using UnityEngine;

namespace Model
{
    [System.Serializable]
    public class Box
    {
        public int x;
        public int y;
        public int type;
    }

    [System.Serializable]
    public class Move
    {
        public int x1;
        public int y1;
        public int x2;
        public int y2;
    }

    [System.Serializable]
    public class Level
    {
        public Box[] boxes;
        public Move[] moves;
    }

    [System.Serializable]
    public class Pack
    {
        public Level[] levels;
    }

    [System.Serializable]
    public class PackageInfomation
    {
        public string name;
        public string trueName;
        public string imageName;
        public AudioClip bgm;
        public bool packageDay;
        public string difficulty;
        public int unlockStars;
        public int unlockHint;
        public bool mustPaid;
        public string unlockMoney;
        public Transform[] specialEffect;
        public string groundImage;
    }
}
