/// <summary>
/// Lets the player pick up a key when something enters this trigger. It takes the key number from
/// the object's name and hands it to the p2_gamelogic component on the object named "Logic". That
/// component decides whether the pickup happens, and the key sound plays only when its keyholding
/// afterwards equals this key number.
/// </summary>
[System.Serializable]
public class collectkey : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject gridobj;
    public int springtimer;
    public int thislevel;

    public void OnTriggerEnter()
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(gridobj.GetComponent("p2_gamelogic"), "keyholding"), thislevel))
        {
            // already holding this
            return;
        }
        UnityScript.Lang.UnityRuntimeServices.Invoke(gridobj.GetComponent("p2_gamelogic"), "collectkey", new object[] {thislevel}, typeof(UnityEngine.MonoBehaviour));
        // Checking again after the call means the sound plays only when p2_gamelogic has actually
        // accepted this key.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(gridobj.GetComponent("p2_gamelogic"), "keyholding"), thislevel))
        {
            audio.Play();
        }
    }

    public void Awake()
    {
        gridobj = UnityEngine.GameObject.Find("Logic");
        // The key number is the part of the name after the first four characters, so a name such
        // as "abcd7" gives 7.
        thislevel = UnityScript.Lang.UnityBuiltins.parseInt(transform.name.Substring(4));
    }

    public void FixedUpdate()
    {
    }
}
