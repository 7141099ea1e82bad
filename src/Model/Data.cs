/*
 * Asset that holds the game's level packs as a Pack array.
 */
using UnityEngine;

namespace Model
{
    public class Data : ScriptableObject
    {
        public Pack[] packs;
    }
}
