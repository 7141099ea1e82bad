/*
 * Moves blocks by swipe. Swipe finds the block's cell; if the neighbouring cell lies on the board,
 * Swap exchanges the two in the board matrix at once and then slides them past each other frame by
 * frame. When they have crossed, their positions snap to the target cells and Reactor is told to
 * look for runs. While a swap runs, locked stops new swipes, and Update turns onemove into one
 * BoardBuilder.OneMove call per swipe.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model;

public class Controller : MonoBehaviour {
    public Block currentBlock;
    public Block otherBlock;

    public bool pressed = false;
    public bool horizon = false;
    public bool directed = false;
    public float velocity = 0;

    public bool locked = false;
    public bool onemove = false;

    public BoardBuilder boardB;

    private Board _board;
    private Reactor _reactor;

	// Use this for initialization
	void Start () {
        _board = (Board)transform.GetComponent(typeof(Board));
        _reactor = (Reactor)transform.GetComponent(typeof(Reactor));
	}

    void OnEnable(){

    }

    /// <summary>
    /// A swipe on a block, one cell towards dx, dy: unless a swap is under way, the block swaps with the
    /// neighbouring cell there, block or empty cell, and the move is counted.
    /// </summary>
    public void Swipe(Block block, int dx, int dy)
    {
        // Empty cells (type 0) cannot be swiped, and no swipe is taken while locked is set.
        if (locked || block.type == 0) return;
        for (int x = 0; x < _board.matrix.Length; x++)
        {
            for (int y = 0; y < _board.matrix[x].Length; y++)
            {
                if (_board.matrix[x][y] != block) continue;
                if (x + dx < 0 || x + dx >= _board.matrix.Length || y + dy < 0 || y + dy >= _board.matrix[x].Length) return;
                horizon = dx != 0;
                // A negative dx+dy means a move toward lower x or y, so Swap receives a negative
                // velocity and the swiped block moves down that axis.
                directed = dx + dy < 0;
                onemove = true;
                StartCoroutine(Swap(x, y, x + dx, y + dy, directed ? -velocity : velocity));
                return;
            }
        }
    }

    IEnumerator Swap(int x1, int y1, int x2, int y2, float v)
    {
		locked=true;
        float clock = 0;
        // Each frame moves the blocks by a tenth of v, a fixed step that does not scale with the
        // frame time.
        float velocity = v * 0.1f;
		int swapflag=0;
        currentBlock = _board.matrix[x1][y1];
        otherBlock = _board.matrix[x2][y2];
        _board.matrix[x2][y2] = currentBlock;
        _board.matrix[x1][y1] = otherBlock;
        while (true)
        {
            if (horizon == true)
            {
                currentBlock.x = currentBlock.x + velocity;
                otherBlock.x = otherBlock.x - velocity;
            }
            else
            {
                currentBlock.y = currentBlock.y+velocity;
                otherBlock.y = otherBlock.y - velocity;
            }
            currentBlock.Refresh();
            otherBlock.Refresh();

            clock += Time.deltaTime;
            // The blocks have crossed once the one moving up the axis comes within 0.05 of the
            // other. For a rightward swap from x 1 to x 2, current rises from 1 and other falls
            // from 2, and the test passes near 1.5.
            if (directed == true)
            {
                if (horizon == true )
                {
                    if (otherBlock.x >= currentBlock.x - 0.05f)
                        swapflag = 1;
                }
                else
                {
                    if (otherBlock.y >= currentBlock.y - 0.05f)
                        swapflag = 1;
                }
            }
            else
            {
                if (horizon == true )
                {
                    if (currentBlock.x >= otherBlock.x - 0.05f) 
                        swapflag = 1;
                }
                else
                {
                    if (currentBlock.y >= otherBlock.y - 0.05f) 
                        swapflag = 1;
                }
            }
            // Waits one frame before snapping, so the last step is drawn first.
            yield return 0;
            if (swapflag == 1)
            {
                if (horizon == true)
                {
                    currentBlock.x = x2;
                    otherBlock.x = x1;
                }
                else
                {
                    currentBlock.y = y2;
                    otherBlock.y = y1;
                }
                currentBlock.Refresh();
                otherBlock.Refresh();
				locked=false;
                pressed = false;
				_reactor.UpdateBoardMark();
                yield break;
            }
                
        }
	}

    void Update()
    {
    	if (!locked) return;
        // Update only acts while a swap holds the lock. onemove, set by Swipe, produces exactly
        // one OneMove call and is then cleared.
        if (!Input.GetMouseButton(0) && onemove == false)
        {
            locked = false;
        }
        if(onemove == true)
        {
            onemove = false;
            boardB.OneMove();
        }
    }
}
