using UnityEngine;

public class TextValue : MonoBehaviour {
    public BoardBuilder boardB;
    public tk2dTextMesh tkTexts;
    private int level;

    // Use this for initialization
    void Start()
    {
    }
}
