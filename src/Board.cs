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

	/// <summary>
	/// The cells, [x][y] with row 0 at the bottom; every cell is a Block, and type 0 is an empty cell.
	/// </summary>
	public Block[][]	matrix;
	public int			hintsNum;

	/// <summary>
	/// The count of boxes placed, and where each of them stands now, as 1-based column and row.
	/// </summary>
	public int			numberInPlay;
	public int[]		matrixX;
	public int[]		matrixY;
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
	/// Makes the cells the first time, empty, and counts the boxes of the level being built into
	/// BoardBuilder.blockNum. It runs at the start of a build and again half-way through a replay, so it
	/// leaves the boxes already placed alone.
	/// </summary>
	public void BoardInit()
	{
		BoardBuilder builder = GetComponent<BoardBuilder>();
		builder.blockNum = GameData.Instance.levels[builder.package][builder.level].boxes.Length;
		if (matrix != null) return;
		matrix = new Block[columns][];
		for (int x = 0; x < columns; x++)
		{
			matrix[x] = new Block[rows];
			for (int y = 0; y < rows; y++)
			{
				Block block = (Block)Instantiate(blockPrefab);
				block.transform.parent = anchor;
				block.transform.localPosition = new Vector3(x, y, 0);
				block.x = x;
				block.y = y;
				matrix[x][y] = block;
			}
		}
	}

	/// <summary>
	/// Every swap of two neighbouring cells, a block with a block or with an empty cell, after which three
	/// or more blocks of one type stand in a row or a column; empty when there is none.
	/// </summary>
	public Model.Move[] HintSolve()
	{
		System.Collections.Generic.List<Model.Move> moves = new System.Collections.Generic.List<Model.Move>();
		for (int x = 0; x < matrix.Length; x++)
		{
			for (int y = 0; y < matrix[x].Length; y++)
			{
				if (x + 1 < matrix.Length && MakesRun(x, y, x + 1, y))
					moves.Add(new Model.Move { x1 = x, y1 = y, x2 = x + 1, y2 = y });
				if (y + 1 < matrix[x].Length && MakesRun(x, y, x, y + 1))
					moves.Add(new Model.Move { x1 = x, y1 = y, x2 = x, y2 = y + 1 });
			}
		}
		return moves.ToArray();
	}

	private bool MakesRun(int x1, int y1, int x2, int y2)
	{
		Block first = matrix[x1][y1];
		Block second = matrix[x2][y2];
		if (first.type == second.type) return false;
		matrix[x1][y1] = second;
		matrix[x2][y2] = first;
		bool run = InRun(x1, y1) || InRun(x2, y2);
		matrix[x1][y1] = first;
		matrix[x2][y2] = second;
		return run;
	}

	/// <summary>
	/// Whether the block in (x, y) is one of three or more of its type in a row or a column.
	/// </summary>
	public bool InRun(int x, int y)
	{
		int type = matrix[x][y].type;
		if (type == 0) return false;
		int left = x, right = x, down = y, up = y;
		while (left > 0 && matrix[left - 1][y].type == type) left--;
		while (right + 1 < matrix.Length && matrix[right + 1][y].type == type) right++;
		while (down > 0 && matrix[x][down - 1].type == type) down--;
		while (up + 1 < matrix[x].Length && matrix[x][up + 1].type == type) up++;
		return right - left >= 2 || up - down >= 2;
	}

	/// <summary>
	/// Opens the game's rate page; the review prompt is not asked again.
	/// </summary>
	public void Review()
	{
		Application.OpenURL("market://details?id=" + Common.instance.content.identifier);
		PlayerPrefs.SetInt("ifAskReview", 1);
		GameData.Instance.ifAskReview = false;
	}

	/// <summary>
	/// Buys the removal of ads; once it is paid for, the game is ad-free and the ads go.
	/// </summary>
	public void RemoveAD()
	{
		GPayUtil.Purchase("remove_ads", delegate(bool paid)
		{
			if (!paid) return;
			Common.isAdFree = true;
			AdsManager.instance.RemoveAds();
		});
	}

	/// <summary>
	/// updatePosition defaults to true; pass false to change x and y without moving the transform.
	/// </summary>
	public void UpdateBlock(Block block, int x, int y, bool updatePosition = true)
	{
		block.x = x;
		block.y = y;
		if (updatePosition) block.Refresh();
	}

	/// <summary>
	/// Takes a Block, not coordinates.
	/// </summary>
	public void RemoveBlock(Block block)
	{ }
}
