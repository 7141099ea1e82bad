/*
 * On every OnDown of its UI item, it sends an OnTouchDown message back to that item with no
 * receiver required. Start also finds the parent LevelSelection and its BoardBuilder.
 */
using UnityEngine;

public class ButtonBack : MonoBehaviour {
    public bool status = false;
    public GameObject target;
    private LevelSelection _levelSelection;
    private tk2dUIItem _uiitem;
    BoardBuilder _bb;

    // Use this for initialization
    void Start()
    {
        _levelSelection=(LevelSelection)GetComponentInParent(typeof(LevelSelection));
        _bb=(BoardBuilder)_levelSelection.transform.GetComponent(typeof(BoardBuilder));

        _uiitem=(tk2dUIItem)GetComponent(typeof(tk2dUIItem));
        _uiitem.OnDown += OnClick;
    }

    public void OnClick()
    {
        _uiitem.SendMessage("OnTouchDown",SendMessageOptions.DontRequireReceiver);
    }
}
