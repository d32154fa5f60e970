/// <summary>
/// Places, shows and hides a cursor model on one face of a grid cell. Awake looks up the cursor
/// object and its mesh renderer by name, so Awake must run before the other methods. After that,
/// movecursor puts the cursor on the face given by one of six direction codes. Show and hide toggle
/// the renderer's visibility and keep the cursoractive flag in step with it.
/// </summary>
[System.Serializable]
public class cursorlogic : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The direction codes are 0 to 5 in the order north, south, west, east, up, down, and are set
    /// in the constructor.
    /// </summary>
    private int NORTH;
    private int SOUTH;
    private int WEST;
    private int EAST;
    private int UP;
    private int DOWN;
    private UnityEngine.GameObject cursormodel;
    private UnityEngine.MeshRenderer cursormodelmesh;
    public bool cursoractive;

    public cursorlogic()
    {
        NORTH = 0;
        SOUTH = 1;
        WEST = 2;
        EAST = 3;
        UP = 4;
        DOWN = 5;
    }

    public void Awake()
    {
        cursormodel = UnityEngine.GameObject.Find("cursor");
        cursormodelmesh = (UnityEngine.MeshRenderer)UnityEngine.GameObject.Find("cursor_mesh").GetComponent(typeof(UnityEngine.MeshRenderer));
        cursoractive = false;
    }

    public void movecursor(UnityEngine.Vector3 v, int t)
    {
        // Resetting the position and rotation first means each call places the cursor from
        // scratch. A code outside 0 to 5 leaves it at v with no rotation.
        cursormodel.transform.position = v;
        cursormodel.transform.rotation = UnityEngine.Quaternion.identity;
        UnityEngine.Vector3 p;
        if (t == NORTH)
        {
            p = cursormodel.transform.position;
            p.x += 0.5f;
            p.y -= 0.5f;
            p.z += 0.6f;
            cursormodel.transform.position = p;
        }
        else if (t == SOUTH)
        {
            p = cursormodel.transform.position;
            p.x += 0.5f;
            p.y -= 0.5f;
            p.z -= 0.5f;
            cursormodel.transform.position = p;
        }
        else if (t == WEST)
        {
            // West and east faces turn the cursor 90 degrees about the vertical axis, and up and
            // down faces turn it about the x axis. This lays the cursor flat against that face.
            cursormodel.transform.Rotate(UnityEngine.Vector3.up, 90);
            p = cursormodel.transform.position;
            p.x -= 0.5f;
            p.y -= 0.5f;
            p.z -= 0.5f;
            cursormodel.transform.position = p;
        }
        else if (t == EAST)
        {
            cursormodel.transform.Rotate(UnityEngine.Vector3.up, 90);
            p = cursormodel.transform.position;
            // Each face moves half a unit on the two axes along the face and 0.6 on the axis
            // across it. For east from (0,0,0) the cursor ends at (0.6,-0.5,-0.5). The extra 0.1
            // matches north (+0.6 z) and down (-0.6 y).
            p.x += 0.6f;
            p.y -= 0.5f;
            p.z -= 0.5f;
            cursormodel.transform.position = p;
        }
        else if (t == UP)
        {
            cursormodel.transform.Rotate(UnityEngine.Vector3.right, 90);
            p = cursormodel.transform.position;
            p.x += 0.5f;
            p.y += 0.5f;
            p.z -= 0.5f;
            cursormodel.transform.position = p;
        }
        else if (t == DOWN)
        {
            cursormodel.transform.Rotate(UnityEngine.Vector3.right, 90);
            p = cursormodel.transform.position;
            p.x += 0.5f;
            p.y -= 0.6f;
            p.z -= 0.5f;
            cursormodel.transform.position = p;
        }
    }

    public void hide()
    {
        cursormodelmesh.enabled = false;
        cursoractive = false;
    }

    public void show()
    {
        cursormodelmesh.enabled = true;
        cursoractive = true;
    }

    public void update()
    {
    }
}
