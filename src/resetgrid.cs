/*
 * A trigger button that asks the p2_gamelogic component on the object named "Logic" to reset its
 * grid, then stays locked out for 60 physics steps.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class resetgrid : MonoBehaviour
{
    public GameObject gridobj;

    public float springtimer = 0f;

    public float timer = 0f;

    public float buttonpos = 23.16823f;

    public void OnTriggerEnter()
    {
        if (!(springtimer > 0))
        {
            springtimer = 60f;
            UnityRuntimeServices.Invoke(gridobj.GetComponent("p2_gamelogic"), "resetgrid", new object[] {  }, typeof(MonoBehaviour));
            audio.Play();
        }
    }

    public void Awake()
    {
        gridobj = GameObject.Find("Logic");
        springtimer = 0;
    }

    public void FixedUpdate()
    {
        timer = timer + Time.deltaTime;
        // Lowers the button by springtimer/180, which is 60/180 ≈ 0.33 units just after a press,
        // and it rises back as the timer reaches zero.
        transform.localPosition = new Vector3(transform.localPosition.x, buttonpos - springtimer / 180, transform.localPosition.z);
        if (springtimer > 0) springtimer -= 1;
    }
}
