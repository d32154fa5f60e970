/// <summary>
/// Stores one room's six door slots. Doors holds the index of the linked room, with -1 meaning no
/// door. Doorsdir holds the direction on the far side. Slot order is north, south, west, east, up,
/// down. Setdoors fills the slots from 1-based room numbers, reset overwrites every used slot with
/// 12, and connectedto checks whether any slot leads to a given room.
/// </summary>
[System.Serializable]
public class networkroomclassp2
{
    public UnityScript.Lang.Array doors;
    public UnityScript.Lang.Array doorsdir;

    public networkroomclassp2()
    {
        doors = new UnityScript.Lang.Array();
        doorsdir = new UnityScript.Lang.Array();
        for (int i = 0; i < 6; ++i)
        {
            doors.push(-1);
            doorsdir.push(0);
        }
    }

    /// <summary>
    /// The arguments are 1-based and 0 means no door. So n=5 stores 4 in the north slot and n=0
    /// stores -1. Doorsdir is not touched here.
    /// </summary>
    public void setdoors(int n, int s, int w, int e, int u, int d)
    {
        doors[0] = n - 1;
        doors[1] = s - 1;
        doors[2] = w - 1;
        doors[3] = e - 1;
        doors[4] = u - 1;
        doors[5] = d - 1;
    }

    /// <summary>
    /// Only slots holding a value above -1 are changed, so empty slots stay -1. Doorsdir is left as
    /// it is.
    /// </summary>
    public void reset()
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", doors[0], -1)))
        {
            doors[0] = 12;
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", doors[1], -1)))
        {
            doors[1] = 12;
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", doors[2], -1)))
        {
            doors[2] = 12;
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", doors[3], -1)))
        {
            doors[3] = 12;
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", doors[4], -1)))
        {
            doors[4] = 12;
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", doors[5], -1)))
        {
            doors[5] = 12;
        }
    }

    /// <summary>
    /// Slots are checked in order north to down, and the first match returns true. Because empty
    /// slots hold -1, connectedto(-1) is true for any room that has at least one empty slot.
    /// </summary>
    public bool connectedto(int t)
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(doors[0], t))
        {
            return true;
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(doors[1], t))
        {
            return true;
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(doors[2], t))
        {
            return true;
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(doors[3], t))
        {
            return true;
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(doors[4], t))
        {
            return true;
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(doors[5], t))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
