/*
 * Implements the basic walker in FixedUpdate. A ground step gets full steering, a latched jump and
 * walk or landing sounds; an air step keeps vertical speed and steers horizontally. Gravity
 * follows, then CharacterController.Move, whose collision below puts grounded at 15 so the next
 * step counts as on the ground. Escape quits. After 180 seconds of near-stillness it sends
 * p1idle,1 through NetworkListen, and it sends p1idle,0 when movement resumes, with resetidlemode
 * ensuring each message goes out once per change.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker_template : MonoBehaviour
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
	public int grounded = 15;
	public bool bunnyhopping = false;
	public float resetidletime = 0f;
	public float resetidlemode = 0f;

	public void FixedUpdate()
	{
		// grounded is cleared in the ground branch, so the player counts as on the ground only if
		// the previous Move collided below.
		grounded--;
		if (grounded <= 0) { grounded = 0; }
		if (grounded > 0)
		{
			if (playlanded > 0)
				playlanded--;
			else {
			//sound on walk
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
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			// The latch allows one jump per press, and it clears only on a step where Jump is up.
			if (Input.GetButton("Jump")&&!bunnyhopping)
			{
				bunnyhopping = true;
				moveDirection.y = jumpSpeed;
				audio.Stop();
			}
			if (!Input.GetButton("Jump"))
				bunnyhopping = false;
			grounded = 0;
			// Position is saved as whole units every 60 ground steps.
			savetimer--;
			if (savetimer <= 0)
			{
				savetimer = 60;
				xpos = (int)transform.position.x;
				ypos = (int)transform.position.y;
				zpos = (int)transform.position.z;
			}
			if (landed == 1)
			{
				landed = 0;
				// The first landing after start is silent; later landings play clip[1] and hold
				// off walk sounds for 15 steps.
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
			landed = 1;
			moveDirection.x = Input.GetAxis("Horizontal") * speed;
			moveDirection.z = Input.GetAxis("Vertical") * speed;
			moveDirection = transform.TransformDirection(moveDirection);
			if (audio.isPlaying)
				audio.Stop();
		}
		
		if (Input.GetKey("escape")) wannaquit = 1;
		if (wannaquit == 1) Application.Quit();

		// Gravity is uncapped here, so a long fall keeps gaining speed.
		moveDirection.y -= gravity * Time.deltaTime;
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags controllerflags = controller.Move(moveDirection * Time.deltaTime);
		if ((controllerflags & CollisionFlags.CollidedBelow) != CollisionFlags.None)
		{ grounded = 15; }

		// Speed divided by 80 and clamped to 1; 0.05 therefore means 4 units per second.
		absvel = moveDirection.magnitude / 80;
		if (absvel > 1) { absvel = 1; }
		if (absvel > 0.05f) { 
			resetidletime = 0; 

			if (resetidlemode >= 10)
			{
				resetidlemode = 0;
				GameObject.Find("NetworkListen").GetComponent<NetworkListen>().sendcommand("p1idle,0");
			}
		}
		else
		{
			resetidletime += Time.deltaTime;
			// resetidlemode is set to 100 so the report is not repeated until movement clears it.
			if (resetidletime >= 180 && resetidlemode < 1)
			{
				resetidlemode = 100;
				GameObject.Find("NetworkListen").GetComponent<NetworkListen>().sendcommand("p1idle,1");
			}
		}
	}
}
