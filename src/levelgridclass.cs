/// <summary>
/// Holds one level's state. That includes its casing object, whether it sits in the grid and at
/// what position, its orientation, and whether it has been discovered.
/// </summary>
[System.Serializable]
public class levelgridclass
{
    public UnityEngine.GameObject casing;
    public HierachySwitcher layercontrol;
    public bool ingrid;
    public UnityEngine.Vector3 gridpos;
    public UnityEngine.Vector3 outsidepos;
    public int orient;
    public bool discovered;

    public levelgridclass()
    {
        ingrid = false;
        gridpos = new UnityEngine.Vector3(0, 0, 0);
        outsidepos = new UnityEngine.Vector3(0, 0, 0);
        orient = 0;
        discovered = false;
    }

    public void setoutsidepos(UnityEngine.Vector3 v)
    {
        outsidepos = v;
    }

    /// <summary>
    /// Placing a level in the grid only records the position. It does not move the casing.
    /// </summary>
    public void pos(UnityEngine.Vector3 v)
    {
        ingrid = true;
        gridpos = v;
    }

    /// <summary>
    /// Taking a level out of play clears its grid state and orientation. It moves the casing back
    /// to outsidepos only for a discovered level, so an undiscovered one stays where it is.
    /// </summary>
    public void outofplay()
    {
        ingrid = false;
        gridpos = new UnityEngine.Vector3(0, 0, 0);
        if (discovered)
        {
            casing.transform.localPosition = outsidepos;
        }
        orient = 0;
    }

    public void inventorylayer()
    {
    }
}
