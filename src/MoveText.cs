using UnityEngine;

/// <summary>
/// Holds references for a move label.
/// </summary>
public class MoveText : MonoBehaviour
{
	public BoardBuilder boardB;
	public tk2dTextMesh tkText;
	private int level;
	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	}
}
