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
        StartCoroutine(Mark());
	}

	IEnumerator Mark()
	{
		Block[,] matrix;
		
		int tempType;
		int temp;
		int count;
		bool tempStable;
		int [][] drops;	
		while(true)
		{
			tempStable=true;
			matrix=board.matrix;
			// Scans an 8-wide grid; the step wraps x modulo 8 and y modulo 10.
			for(int y=0; y<8; y++)
				for(int x=0; x<8; x++)
				{
					temp=1;tempType=0;count=0;
					// Type 0 marks an empty cell; these are skipped both as start cells and along
					// the path.
					if(matrix[x, y].type==0) continue;
					while((x+temp)%8!=x && (y+temp)%10!=y)
					{
						if(matrix[(x+temp)%8, (y+temp)%10].type==0) { ++temp; continue; }
						drops=new int[2][];
						drops[0]=new int[2];
						drops[1]=new int[2];
						if(tempType==0)
						{
							tempType=matrix[x, y].type;
							drops[0][0]=x;
							drops[0][1]=y;
							count++;
						}
						if(matrix[(x+temp)%8, (y+temp)%10].type==tempType)//drop
						{
							drops[count][0]=(x+temp)%8;
							drops[1][1]=(y+temp)%10;
							count++;
							// Three matching cells clear; the board is checked again after each
							// drop.
							if(count>=3)                        
							{
								for(int i=0; i<count; i++)
								{
									board.matrix[drops[i][0]][drops[i][1]].type=0;
									board.matrix[drops[i][0]][drops[i][1]].stable=false;
								}
								tempStable=false;
								yield return StartCoroutine(_Wait(0.3f)); 
								break;
							}
						}
						++temp;
					}
                     
				}
			// A pass without any clear marks every block still present as stable and ends the
			// loop.
			if(tempStable==true)
			{
				foreach(Block block in board.matrix) if(block.type!=0) block.stable=true;
				yield break;
			}
			yield return  StartCoroutine(_Drop());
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
		for(int block = 0;block < board.numberInPlay;++block)
		{
			iTween.MoveAdd(board.matrix[board.matrixX[block] - 1][board.matrixY[block] - 1].gameObject, new Vector3(0, -1, 0), 0.4f);
		}
		yield return new WaitForSeconds(0.4f);
		for(int i = 0; i < board.matrixX.Length; ++i)
		{
			if(board.matrix[i][0].type != 0)
				ifClear = false;
		}
		// If row 0 has nothing left, the board refills rather than compacting.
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
				 for (int i = 0; i < board.colum; i++)
				 {
				 	float second=0f;
					for(int j=1;j<board.raw;j++)
					{
						// NumOfZero is the count of empty cells below (i,j); that count is the
						// drop distance.
						if( NumOfZero(board, i, j) == 0)	continue ;
						done = false ;
		                second += Time.deltaTime;
						iTween.MoveUpdate(board.matrix[i][j].gameObject, new Vector3(0, -NumOfZero( board,i,j ), 0), 0.5f);
	
						if(!sfxPlayer.isPlaying)sfxPlayer.PlayOneShot(boxDrop);
				 		int temp = board.matrix[i][j].type;
				 		board.matrix[i][j - NumOfZero(board, i, j)] = board.matrix[i][j];
				 		board.matrix[i][j].type = temp;
			            ReSetMatrixXY(i + 1, j + 1, i + 1, j - NumOfZero(board,i,j) + 1);
	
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
