/// <summary>
/// Keeps a fixed set of 30 rooms and the door links between them, and sends each new link out
/// through NetworkListen. Setdoor writes each link into both rooms so it can be walked from either
/// side. Networkobj must be assigned before setdoor is called.
/// </summary>
[System.Serializable]
public class networkgridclassp2
{
    public UnityScript.Lang.Array networkroom;
    public NetworkListen networkobj;

    public networkgridclassp2()
    {
        networkroom = new UnityScript.Lang.Array();
        for (int i = 0; i < 30; ++i)
        {
            networkroom.push(new networkroomclassp2());
        }
    }

    public void clear()
    {
        for (int i = 0; i < 30; ++i)
        {
            UnityScript.Lang.UnityRuntimeServices.Invoke(networkroom[i], "reset", new object[0], typeof(UnityEngine.MonoBehaviour));
        }
    }

    public void setdoor(int d1, int dir1, int d2, int dir2)
    {
        // Example: setdoor(3,0,7,1) sets room 3's doors[0]=7 and doorsdir[0]=1. It sets room 7's
        // doors[1]=3 and doorsdir[1]=0, then sends "link,3,0,7,1".
        Boo.Lang.Runtime.RuntimeServices.SetSlice(networkroom[d1], "doors", new object[] {dir1, d2});
        Boo.Lang.Runtime.RuntimeServices.SetSlice(networkroom[d1], "doorsdir", new object[] {dir1, dir2});
        Boo.Lang.Runtime.RuntimeServices.SetSlice(networkroom[d2], "doors", new object[] {dir2, d1});
        Boo.Lang.Runtime.RuntimeServices.SetSlice(networkroom[d2], "doorsdir", new object[] {dir2, dir1});
        networkobj.sendcommand("link," + d1.ToString() + "," + dir1.ToString() + "," + d2.ToString() + "," + dir2.ToString());
    }
}
