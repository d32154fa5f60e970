/// <summary>
/// Turns on one of five door objects, chosen by index, but only when a given level has been
/// discovered. Awake fetches the p2_gamelogic component from the "Logic" object. Lockdoor then
/// reads that level's discovered flag through it.
/// </summary>
[System.Serializable]
public class doorlockerscript : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject door0;
    public UnityEngine.GameObject door1;
    public UnityEngine.GameObject door2;
    public UnityEngine.GameObject door3;
    public UnityEngine.GameObject door4;
    private p2_gamelogic logic;

    /// <summary>
    /// Here t picks the door (0 to 4) and t2 is an index into logic.level. Any other t, or a level
    /// that is not yet discovered, leaves every door unchanged.
    /// </summary>
    public void lockdoor(int t, int t2)
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(logic.level[t2], "discovered"), true))
        {
            if (t == 0)
            {
                door0.SetActiveRecursively(true);
            }
            if (t == 1)
            {
                door1.SetActiveRecursively(true);
            }
            if (t == 2)
            {
                door2.SetActiveRecursively(true);
            }
            if (t == 3)
            {
                door3.SetActiveRecursively(true);
            }
            if (t == 4)
            {
                door4.SetActiveRecursively(true);
            }
        }
    }

    public void Awake()
    {
        logic = (p2_gamelogic)UnityEngine.GameObject.Find("Logic").GetComponent("p2_gamelogic");
    }
}
