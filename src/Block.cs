using UnityEngine;

public class Block : MonoBehaviour
{
	public int type;

	/// <summary>
	/// Grid coordinates, kept apart from the transform position.
	/// </summary>
	public int x;
	public int y;
	
	Transform _cachedTransform;
	public tk2dSprite newSprite;
	
	bool isDown = false;
	bool firstDrag = false;

	public Block()
	{ }

	void Start()
	{
	}
	
	public void Refresh()
	{
	}
}
