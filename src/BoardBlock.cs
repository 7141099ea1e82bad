using UnityEngine;
using Model;

/// <summary>
/// The view of a cell: its block sprite and frame. On the board object it also places the boxes of the
/// level being built, one per PlaceNextBox call.
/// </summary>
public class BoardBlock : MonoBehaviour
{
    public tk2dSprite baseSprite;
    public tk2dSprite frame;

    // The box that the next PlaceNextBox call places; 0 starts a new board.
    private int next;

    /// <summary>
    /// The cells' BoardBlocks, [x][y], in the order of the Board's matrix.
    /// </summary>
    public BoardBlock[][] matrix
    {
        get
        {
            Block[][] blocks = GetComponent<Board>().matrix;
            BoardBlock[][] cells = new BoardBlock[blocks.Length][];
            for (int x = 0; x < blocks.Length; x++)
            {
                cells[x] = new BoardBlock[blocks[x].Length];
                for (int y = 0; y < blocks[x].Length; y++)
                    cells[x][y] = blocks[x][y].GetComponent<BoardBlock>();
            }
            return cells;
        }
    }

    /// <summary>
    /// Places the next box of the level being built in its cell, with the type BoardBuilder.blockTypes
    /// holds. The first box empties the board.
    /// </summary>
    public void PlaceNextBox()
    {
        BoardBuilder builder = GetComponent<BoardBuilder>();
        Board board = GetComponent<Board>();
        Box[] boxes = GameData.Instance.levels[builder.package][builder.level].boxes;
        if (next == 0)
        {
            foreach (Block[] column in board.matrix)
            {
                foreach (Block cell in column)
                {
                    cell.type = 0;
                    cell.GetComponent<BoardBlock>().baseSprite.SetSprite(cell.name(0), "block");
                }
            }
            board.numberInPlay = 0;
            board.matrixX = new int[boxes.Length];
            board.matrixY = new int[boxes.Length];
        }
        Box box = boxes[next];
        Block block = board.matrix[box.x][box.y];
        block.type = builder.blockTypes;
        block.stable = true;
        block.GetComponent<BoardBlock>().baseSprite.SetSprite(block.name(block.type), "block");
        board.matrixX[board.numberInPlay] = box.x + 1;
        board.matrixY[board.numberInPlay] = box.y + 1;
        board.numberInPlay++;
        next = (next + 1) % boxes.Length;
    }
}
