/// <summary>
/// Calls wrapper on the player's walker script when something enters this trigger. A short
/// cooldown, counted in physics steps, stops one entry from firing the call twice.
/// </summary>
[System.Serializable]
public class floorwrapper : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject playerobj;
    public int springtimer;

    public void OnTriggerEnter()
    {
        if (springtimer > 0)
        {
            return;
        }
        // With a value of 2, FixedUpdate counts it to 1 and then to 0, so a repeat entry within
        // two physics steps is ignored.
        springtimer = 2;
        UnityScript.Lang.UnityRuntimeServices.Invoke(playerobj.GetComponent("FPSWalker_PlayerTwo"), "wrapper", new object[0], typeof(UnityEngine.MonoBehaviour));
    }

    public void Awake()
    {
        playerobj = UnityEngine.GameObject.Find("First Person Controller");
        springtimer = 0;
    }

    public void FixedUpdate()
    {
        if (springtimer > 0)
        {
            --springtimer;
        }
    }
}
