using UnityEngine;
using Model;

/// <summary>
/// Marks a suggested move; its parent is chosen from the LxBoard/RxBoard objects in the scene.
/// </summary>
public class Hint : MonoBehaviour
{

    public Model.Move oneHint;
    public tk2dSprite newSprite;
    public Board board;
    private Transform _cachedTransform;

    // Use this for initialization
    void Awake()
    {
         _cachedTransform=transform;
        // GameObject.Find returns null when the object is absent, so either board may be missing.
        GameObject LeftBoard=GameObject.Find("LxBoard");
        GameObject RightBoard=GameObject.Find("RxBoard");
        if(LeftBoard != null){
            _cachedTransform.parent=LeftBoard.transform;
        }
        // When both boards exist, the right one wins because it is assigned last.
        if(RightBoard != null){
            _cachedTransform.parent=RightBoard.transform;
        }
    }

    void Start()
    {
        newSprite=(tk2dSprite)GetComponent("tk2dSprite");
        board=(Board)board.GetComponent("Board");
    }
	void Update () {
        
	}
    /// <summary>
    /// Puts the hint on the board, half-way between the move's two cells.
    /// </summary>
    public void UpdatePosition(Model.Move move)
    {
        Transform first=board.matrix[move.x1][move.y1].transform;
        Transform second=board.matrix[move.x2][move.y2].transform;
        _cachedTransform.parent=board.transform;
        _cachedTransform.position=(first.position + second.position) / 2;
    }
}
