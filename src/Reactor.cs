using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model;

/// <summary>
/// Finds runs of three and more of the same type, clears them, drops blocks down and repeats until
/// the board settles.
/// </summary>
public class Reactor : MonoBehaviour {
    public int[,] marks;
    public bool stable = false;
    public BoardBuilder boardB;
    public float fallSpeed = 5f;

    public Board board;

	public AudioClip boxSwitch;
	public AudioClip boxDrop;
	public AudioSource sfxPlayer;

    public  void UpdateBoardMark()
    {
        StartCoroutine(Settle());
	}

	/// <summary>
	/// Runs Mark until the board has settled, then lets BoardBuilder end the level or the game.
	/// </summary>
	IEnumerator Settle()
	{
		yield return StartCoroutine(Mark());
		boardB.BoardSettled();
	}

	IEnumerator Mark()
	{
		Block[][] matrix;
		
		bool tempStable;
		List<Block> drops;
		while(true)
		{
			tempStable=true;
			matrix=board.matrix;
			// Every block that stands in a run of three and more of its type, across or down, clears;
			// runs that cross clear together.
			drops=new List<Block>();
			for(int y=0; y<board.rows; y++)
				for(int x=0; x<board.columns; x++)
				{
					// Type 0 marks an empty cell; it is never part of a run.
					if(board.InRun(x, y)) drops.Add(matrix[x][y]);
				}
			if(drops.Count>0)
			{
				foreach(Block drop in drops)
				{
					drop.type=0;
					drop.Refresh();
					drop.stable=false;
				}
				tempStable=false;
				// _Wait drops the blocks, and the drop looks for runs again; this pass then checks
				// the board once more.
				yield return StartCoroutine(_Wait(0.3f)); 
			}
			// A pass without any clear marks every block still present as stable and ends the
			// loop.
			if(tempStable==true)
			{
				foreach(Block[] column in board.matrix) foreach(Block block in column) if(block.type!=0) block.stable=true;
				yield break;
			}
		}
	}

	IEnumerator _Wait(float delayTime)
	{
		if(board.matrix[0][0].type!=0)sfxPlayer.PlayOneShot(boxSwitch);
		yield return new WaitForSeconds(delayTime);
		yield return StartCoroutine(_Drop());
	}

	IEnumerator _Drop()
	{
		bool ifClear = true;
		sfxPlayer.Stop();
		yield return new WaitForSeconds(0.1f);
		if(board.matrix[0][0].type!=0)sfxPlayer.PlayOneShot(boxDrop);
		// Each block in play moves down by its drop distance; an empty cell does not fall.
		for(int block = 0;block < board.numberInPlay;++block)
		{
			int x = board.matrixX[block] - 1, y = board.matrixY[block] - 1;
			if(board.matrix[x][y].type != 0)
				iTween.MoveAdd(board.matrix[x][y].gameObject, new Vector3(0, -NumOfZero(board, x, y), 0), 0.4f);
		}
		yield return new WaitForSeconds(0.4f);
		for(int i = 0; i < board.columns; ++i)
		{
			if(board.matrix[i][0].type != 0)
				ifClear = false;
		}
		// If row 0 has nothing left, the board refills it rather than compacting.
		if(ifClear)
		{
        	Refill();
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
			while (true)
			{
				bool done = true ;
				 for (int i = 0; i < board.columns; i++)
				 {
				 	float second=0f;
					for(int j=1;j<board.rows;j++)
					{
						// NumOfZero is the count of empty cells below (i,j); that count is the
						// drop distance of a block. An empty cell does not fall.
						if( board.matrix[i][j].type == 0 || NumOfZero(board, i, j) == 0)	continue ;
						done = false ;
		                second += Time.deltaTime;
	
						if(!sfxPlayer.isPlaying)sfxPlayer.PlayOneShot(boxDrop);
				 		int temp = NumOfZero(board, i, j);
				 		Block empty = board.matrix[i][j - temp];
						iTween.MoveUpdate(board.matrix[i][j].gameObject, empty.transform.position, 0.5f);
				 		board.matrix[i][j - temp] = board.matrix[i][j];
				 		board.matrix[i][j] = empty;
				 		board.UpdateBlock(board.matrix[i][j - temp], i, j - temp, false);
				 		board.UpdateBlock(empty, i, j);
			            ReSetMatrixXY(i + 1, j + 1, i + 1, j - temp + 1);
	
						yield return new WaitForSeconds(0.001f);
					}
	                if(done == false)
	                    yield return new WaitForSeconds(0.2f);
				 }
				 yield return 0;
				 
				 if (done == true)
				 {
				     stable=true;
				     break;
				 }
			}
       		yield return StartCoroutine(Mark());
		}	
	}

    /// <summary>
    /// matrixX/matrixY hold 1-based positions; every entry at (x1,y1) moves to (x2,y2).
    /// </summary>
    void ReSetMatrixXY(int x1, int y1, int x2, int y2)
    {
        for (int i = 0; i < board.matrixX.Length; ++i)
            if (board.matrixX[i] == x1 && board.matrixY[i] == y1)
            {
                if (y2 == 0) Debug.Log("SETTEST");
                board.matrixX[i] = x2;
                board.matrixY[i] = y2;
            }
    }

	/// <summary>
	/// Row 0 is empty. With nothing left the board is cleared; blocks that still stand above the empty
	/// row fall to the bottom of their columns, and Mark looks for runs again.
	/// </summary>
	void Refill()
	{
		for(int i = 0; i < board.columns; i++)
		{
			int bottom = 0;
			for(int j = 0; j < board.rows; j++)
			{
				if(board.matrix[i][j].type == 0) continue;
				if(j != bottom)
				{
					Block empty = board.matrix[i][bottom];
					iTween.MoveUpdate(board.matrix[i][j].gameObject, empty.transform.position, 0.5f);
					board.matrix[i][bottom] = board.matrix[i][j];
					board.matrix[i][j] = empty;
					board.UpdateBlock(board.matrix[i][bottom], i, bottom, false);
					board.UpdateBlock(empty, i, j);
					ReSetMatrixXY(i + 1, j + 1, i + 1, bottom + 1);
				}
				bottom++;
			}
		}
	}

	/// <summary>
	/// Counts empty cells in column x below row y.
	/// </summary>
	int NumOfZero(Board board, int x, int y){
		int counter = 0;
		for(int i = 0;i < y;++i)
		{
			if(board.matrix[x][i].type == 0)counter++;
		}
		return counter;
	} 
}
