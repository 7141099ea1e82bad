using UnityEngine;


using Lanroro;

public class Board : MonoBehaviour
{
	#region Public Fields
	/// <summary>
	/// blocks is a 2D array; its bounds are expected to match rows and columns.
	/// </summary>
	public int rows;
	public int columns;

	public Block[,] 	blocks;
	
	public Transform 	anchor;
	public Block 		blockPrefab; // block
	public Transform	smokePrefab;
	
	public AudioClip 	brokenClip;
	#endregion // public fields
	
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{ }
		
	public void Clear()
	{		}

	/// <summary>
	/// updatePosition defaults to true; pass false to change x and y without moving the transform.
	/// </summary>
	public void UpdateBlock(Block block, int x, int y, bool updatePosition = true)
	{ }

	/// <summary>
	/// Takes a Block, not coordinates.
	/// </summary>
	public void RemoveBlock(Block block)
	{ }
}
