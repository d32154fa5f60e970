/*
 * Moves the player's CharacterController every frame from keyboard axes, and handles walk and
 * landing sounds, jumps, gravity, Escape to quit and an idle reset. The value in grounded decides
 * between two kinds of steering. On the ground the player has full control, can jump and hears
 * sounds; in the air only horizontal input is applied. superjump and supersuperjump only raise
 * flags, and the next ground frame uses them in place of a normal jump. After 180 seconds of
 * near-stillness it reads p1idlemode from the Logic object and, if it is 1 or more, sends
 * hardreset and resets the game.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker_PlayerTwo : MonoBehaviour
{
	public float speed = 6f;
	public float jumpSpeed = 8f;
	public float gravity = 20f;
	public AudioClip[] clip;
	public int landed = 0;
	public int playlanded = 0;
	public int firstplay = 0;
	public int wannaquit = 0;
	public float absvel = 0f;
	public int xpos = 0;
	public int ypos = 0;
	public int zpos = 0;
	public int savetimer = 0;
	public Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Set to 15 whenever Move reports a collision below; the ground branch clears it to 0, so any
	/// positive value only means the last Move touched ground.
	/// </summary>
	public int grounded = 15;
	public bool dosuperjump = false;
	public bool dosupersuperjump = false;
	public bool bunnyhopping = false;
	public float resetidletime = 0f;
	public float resetidlemode = 0f;

	public void superjump()
	{
		dosuperjump = true;
	}

	public void supersuperjump()
	{
		dosupersuperjump = true;
	}
	
	public void wrapper()
	{
		transform.position = transform.position + (Vector3.up * 80);
	}

	public void teleport()
	{
		transform.position = new Vector3(-7.544734f, 0, 1.242565f);
		transform.rotation = Quaternion.identity;
	}

	public void Update()
	{
		// Decrement and clamp before the test: a 15 from last frame becomes 14 and selects the
		// ground branch, while a 0 stays 0 and selects the air branch.
		grounded--;
		if (grounded <= 0) { grounded = 0; }
		if (grounded > 0)
		{
			// For 15 ground frames after the landing clip starts, the walk-sound logic is skipped
			// so its Stop call cannot cut that clip off.
			if (playlanded > 0)
				playlanded--;
			else {
			// The walk loop in clip[0] starts only when an axis exceeds 0.5 in magnitude; gentler
			// input stops any clip.
			if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.5f || Mathf.Abs(Input.GetAxis("Vertical")) > 0.5f)
			{
				if (!audio.isPlaying)
				{
					audio.clip = clip[0];
					audio.Play();
				}
			}
			else
				audio.Stop();
			}
			// On the ground y starts at 0 every frame, so vertical speed comes only from a jump
			// chosen below plus this frame's gravity.
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			// Pending super jumps override the Jump button: 3x jumpSpeed (24 with the default 8)
			// or 1.5x (12); each flag is cleared when used, so one call gives one jump.
			if (dosupersuperjump)
			{
				dosupersuperjump = false;
				moveDirection.y = jumpSpeed * 3;
				audio.Stop();
			}
			else if (dosuperjump)
			{
				dosuperjump = false;
				moveDirection.y = jumpSpeed * 1.5f;
				audio.Stop();
			}
			else {
				// bunnyhopping blocks a new jump until Jump is released, so holding the button
				// does not jump again on every landing.
				if (Input.GetButton("Jump")&&!bunnyhopping)
				{
					bunnyhopping = true;
					moveDirection.y = jumpSpeed;
					audio.Stop();
				}
				if (!Input.GetButton("Jump"))
					bunnyhopping = false;
			}
			// Cleared so that the next frame stays in the ground branch only if this frame's Move
			// collides below.
			grounded = 0;
			// Counts ground frames only; every 60th one stores the position, truncated to whole
			// units, in xpos, ypos and zpos.
			savetimer--;
			if (savetimer <= 0)
			{
				savetimer = 60;
				xpos = (int)transform.position.x;
				ypos = (int)transform.position.y;
				zpos = (int)transform.position.z;
			}
			// landed is raised by air frames; the first landing after start is silent through
			// firstplay, and later ones play clip[1].
			if (landed == 1)
			{
				landed = 0;
				if (firstplay == 0)
					firstplay = 1;
				else
				{
					audio.Stop();
					audio.clip = clip[1];
					audio.Play();
					playlanded = 15;
				}
			}			
		}
		else
		{
			// In the air x and z are rebuilt from input while y is kept, so gravity builds up
			// across frames.
			landed = 1;
			moveDirection.x = Input.GetAxis("Horizontal") * speed;
			moveDirection.z = Input.GetAxis("Vertical") * speed;
			moveDirection = transform.TransformDirection(moveDirection);
			if (audio.isPlaying)
				audio.Stop();
		}
		
		if (Input.GetKey("escape")) wannaquit = 1;
		if (wannaquit == 1) Application.Quit();

		moveDirection.y -= gravity * Time.deltaTime;
		// Falling speed is capped at 50 units per second.
		if (moveDirection.y < -50) { moveDirection.y = -50; }

		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags controllerflags = controller.Move(moveDirection * Time.deltaTime);
		if ((controllerflags & CollisionFlags.CollidedBelow) != CollisionFlags.None)
		{ grounded = 15; }

		// Speed scaled against 80, so under 0.05 means below 4 units per second.
		absvel = moveDirection.magnitude / 80;
		if (absvel > 1) { absvel = 1; }
		if (absvel > 0.05f) { resetidletime = 0; }
		else
		{
			resetidletime += Time.deltaTime;
			// The timer is not cleared here, so once 180 seconds pass this check repeats on every
			// frame while the player stays slow.
			if (resetidletime >= 180)
			{
				Debug.Log(GameObject.Find("Logic").GetComponent<p2_gamelogic>().p1idlemode);
				if (GameObject.Find("Logic").GetComponent<p2_gamelogic>().p1idlemode >= 1)
				{
					GameObject.Find("Logic").GetComponent<p2_gamelogic>().networkgrid.networkobj.sendcommand("hardreset,0");
					GameObject.Find("GlobalLogic").GetComponent<p2globallogic>().resetgame();
				}
			}
		}
	}
}
