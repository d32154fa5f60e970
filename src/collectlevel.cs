/// <summary>
/// Lets the player pick up a level cube when something enters this trigger, in the same way as the
/// key pickup. It reads the level number from the object's name and passes the pickup to
/// p2_gamelogic through collectcube, then plays a sound once levelholding matches. Level 11 first
/// switches the courtyard: it swaps the start scenery for the final scenery and moves the grid to
/// the floor.
/// </summary>
[System.Serializable]
public class collectlevel : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject gridobj;
    public int springtimer;
    public int thislevel;

    public void OnTriggerEnter()
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(gridobj.GetComponent("p2_gamelogic"), "levelholding"), thislevel))
        {
            // already holding this
            return;
        }
        // This branch runs only while courtyardmode is 0, and it sets courtyardmode to 1 at once,
        // so a later level 11 pickup skips the switch and goes straight to collectcube.
        if (thislevel == 11 && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(gridobj.GetComponent("p2_gamelogic"), "courtyardmode"), 0))
        {
            Boo.Lang.Runtime.RuntimeServices.SetProperty(gridobj.GetComponent("p2_gamelogic"), "courtyardmode", 1);
            UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(gridobj.GetComponent("p2_gamelogic"), "courtyard_final"), "SetActiveRecursively", new object[] {true}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(gridobj.GetComponent("p2_gamelogic"), "courtyard_start"), "SetActiveRecursively", new object[] {false}, typeof(UnityEngine.MonoBehaviour));
            // The courtyard objects are switched and the grid is moved before collectcube is
            // called, so the pickup already runs in the final courtyard layout.
            UnityScript.Lang.UnityRuntimeServices.Invoke(gridobj.GetComponent("p2_gamelogic"), "movegridtofloor", new object[0], typeof(UnityEngine.MonoBehaviour));
        }
        UnityScript.Lang.UnityRuntimeServices.Invoke(gridobj.GetComponent("p2_gamelogic"), "collectcube", new object[] {thislevel}, typeof(UnityEngine.MonoBehaviour));
        // Levelholding is read again after collectcube, so the sound marks only a pickup that
        // p2_gamelogic accepted.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(gridobj.GetComponent("p2_gamelogic"), "levelholding"), thislevel))
        {
            audio.Play();
        }
    }

    public void Awake()
    {
        gridobj = UnityEngine.GameObject.Find("Logic");
        // The level number is the part of the name after the first six characters, so "abcdef11"
        // gives 11 and triggers the courtyard case.
        thislevel = UnityScript.Lang.UnityBuiltins.parseInt(transform.name.Substring(6));
    }

    public void FixedUpdate()
    {
    }
}
