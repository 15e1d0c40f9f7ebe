/*
 * A room with index 0 whose left and right closed flags decide whether an arriving creep triggers
 * the screamer.
 */
using UnityEngine;

public class FirstRoomB : RoomB
{
    private bool _isLeftClosed;
    private bool _isRightClosed;

    public bool IsLeftClosed
    {
        set { _isLeftClosed = value; }
        get { return _isLeftClosed; }
    }

    public bool IsRightClosed
    {
        set { _isRightClosed = value; }
        get { return _isRightClosed; }
    }

    void Start()
    {
        RoomIndex = 0;
    }

    /// <summary>
    /// An index of 1 or 2 is checked against the left flag and 9 against the right; other indices
    /// do nothing, and no creep is placed here.
    /// </summary>
    public override void CreepEnter(int index)
    {
        if (index == 2 || index == 1)
        {
            if (!_isLeftClosed)
            {
                UiManager.Instance.ShowScreamer();
            }
        }
        else if (index == 9)
        {
            if (!_isRightClosed)
            {
                UiManager.Instance.ShowScreamer();
            }
        }
    }
}
