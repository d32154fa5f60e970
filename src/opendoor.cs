/// <summary>
/// Opens a door when something enters this trigger while p2_gamelogic's keyholding equals this
/// door's number. The number comes from the object's name. On success it calls opendoor and
/// destroys its own object, so the door can open only once. Without the matching key nothing
/// happens and the trigger stays in place.
/// </summary>
[System.Serializable]
public class opendoor : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject gridobj;
    public int springtimer;
    public int thislevel;

    public void OnTriggerEnter()
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(gridobj.GetComponent("p2_gamelogic"), "keyholding"), thislevel))
        {
            UnityScript.Lang.UnityRuntimeServices.Invoke(gridobj.GetComponent("p2_gamelogic"), "opendoor", new object[] {thislevel}, typeof(UnityEngine.MonoBehaviour));
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public void Awake()
    {
        gridobj = UnityEngine.GameObject.Find("Logic");
        // The door number is the part of the name after the first five characters, for example
        // "abcde4" gives 4.
        thislevel = UnityScript.Lang.UnityBuiltins.parseInt(transform.name.Substring(5));
    }

    public void FixedUpdate()
    {
    }
}
