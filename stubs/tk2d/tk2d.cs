// Stand-in for the 2D Toolkit (tk2d) asset: sprites keep the sprite name, scale and colour they are given,
// text meshes keep their text, UI items raise OnDown when pressed, toggle buttons keep IsOn. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName = "";
    public Vector3 scale = Vector3.one;
    public Color color = Color.white;

    public void SetSprite(string name, string collectionName)
    {
        spriteName = name;
    }

    public void UploadSpriteData()
    {
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;

    /// <summary>What the UI manager does when the player presses this item.</summary>
    public void Press()
    {
        if (OnDown != null) OnDown();
    }
}

public class tk2dUIToggleButton : MonoBehaviour
{
    public bool IsOn;
}

public class tk2dFontData : ScriptableObject
{
}
