using UnityEngine;

public class Block : MonoBehaviour
{
	public int type;

	/// <summary>
	/// Grid coordinates, kept apart from the transform position.
	/// </summary>
	public float x;
	public float y;

	/// <summary>
	/// False from the moment a run clears the block until the board settles again.
	/// </summary>
	public bool stable;
	public Quaternion originalRotation;
	
	Transform _cachedTransform;
	public tk2dSprite newSprite;
	
	bool isDown = false;
	bool firstDrag = false;
	Vector3 downPosition;

	// How far a drag goes before it counts as a swipe.
	const float dragDistance = 0.3f;

	public Block()
	{ }

	void Start()
	{
		_cachedTransform = transform;
		originalRotation = _cachedTransform.localRotation;
	}
	
	/// <summary>
	/// Shows the sprite of the block's type at its grid coordinates.
	/// </summary>
	public void Refresh()
	{
		newSprite.SetSprite(name(type), "block");
		transform.localPosition = new Vector3(x, y, 0);
	}

	/// <summary>
	/// The sprite name of a block type.
	/// </summary>
	public new string name(int type)
	{
		return "block" + type;
	}

	void OnMouseDown()
	{
		isDown = true;
		firstDrag = true;
		downPosition = Input.mousePosition;
	}

	/// <summary>
	/// The first drag past dragDistance is a swipe in its main direction; the Controller swaps this block
	/// with its neighbour there.
	/// </summary>
	void OnMouseDrag()
	{
		if (!isDown || !firstDrag) return;
		Vector3 drag = Input.mousePosition - downPosition;
		if (drag.magnitude < dragDistance) return;
		firstDrag = false;
		Controller controller = (Controller)GetComponentInParent(typeof(Controller));
		if (Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
			controller.Swipe(this, drag.x > 0 ? 1 : -1, 0);
		else
			controller.Swipe(this, 0, drag.y > 0 ? 1 : -1);
	}

	void OnMouseUp()
	{
		isDown = false;
	}
}
