/*
 * Runs the same walker in FixedUpdate, adding mouse-X turning, ground snapping by a downward
 * raycast, and number keys 1–4 that load levels 0–3. The justjumped counter replaces the jump
 * latch. The ground branch runs whenever justjumped is 0, and it is skipped only while a jump, or
 * a fall of more than 5 units found by the raycast, keeps justjumped above 0 with no recent
 * collision below. Idle reporting goes through NetworkListen: p1idle,1 is sent once after 180
 * still seconds, and p1idle,0 once movement resumes, with resetidlemode as the latch.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker_airport : MonoBehaviour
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
	/// <summary>
	/// 10 after a jump or a drop of more than 5 units; 0 means snapping and turning are active.
	/// </summary>
	public int justjumped = 0;
	public float resetidletime = 0f;
	public float resetidlemode = 0f;

	public void FixedUpdate()
	{
		Screen.showCursor = false;

		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));

		// Counts from 10 down to 1, then holds at 1 until grounded (here still the value from the
		// last Move) is positive. A jump therefore gets at least 9 steps before ground control and
		// snapping return.
		if (justjumped > 0)
		{
			if (justjumped > 1)
				justjumped--;
			if (justjumped == 1&&grounded>0)
				justjumped = 0;
		}

		grounded--;
		if (grounded <= 0) { grounded = 0; }
		// Unlike the other walkers, ground steering also applies in mid-air whenever justjumped is
		// 0.
		if (grounded > 0||justjumped==0)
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
			// There is no release latch, so holding Jump jumps again on every ground step and
			// resets justjumped to 10 each time.
			if (Input.GetButton("Jump"))
			{
				moveDirection.y = jumpSpeed;
				audio.Stop();
				justjumped = 10;
			}
			grounded = 0;
			savetimer--;
			if (savetimer <= 0)
			{
				savetimer = 60;
				xpos = (int)transform.position.x;
				ypos = (int)transform.position.y;
				zpos = (int)transform.position.z;
			}
			if (landed == 1) {
				landed = 0;
				if (firstplay == 0)
					firstplay = 1;
				else
				{
					audio.Stop ();
					audio.clip = clip [1];
					audio.Play ();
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

		if (Input.GetKey("1")) Application.LoadLevel(0);
		if (Input.GetKey("2")) Application.LoadLevel(1);
		if (Input.GetKey("3")) Application.LoadLevel(2);
		if (Input.GetKey("4")) Application.LoadLevel(3);

		//LookRotation  
		if (justjumped <= 0) {
			float h = 0f; h += Input.GetAxis("Mouse X"); transform.Rotate(Vector3.up, h);
			RaycastHit hit = new RaycastHit(); Vector3 c = Vector3.zero;
			// If ground lies within 5 units, c.y is the distance minus half the controller height.
			// For example, a height of 2 and a hit at 1.5 give 0.5. Farther ground counts as a
			// fall and sets justjumped; no hit leaves c at zero.
			if (Physics.Raycast(transform.position, -Vector3.up, out hit)) { if (hit.distance < 5.0f) { c.y = hit.distance - controller.height / 2; } else { justjumped = 10; } }
			// Dividing by deltaTime turns the gap into a velocity, so this step's Move covers it.
			moveDirection -= c / Time.deltaTime;
		}

		moveDirection.y -= gravity * Time.deltaTime;
		CollisionFlags controllerflags = controller.Move(moveDirection * Time.deltaTime);
		if ((controllerflags & CollisionFlags.CollidedBelow) != CollisionFlags.None)
		{ grounded = 15; }

		absvel = moveDirection.magnitude / 80;
		if (absvel > 1) { absvel = 1; }
		if (absvel > 0.05f) { 
			resetidletime = 0; 

			// A value of 100 means p1idle,1 was sent; the first fast step afterwards sends
			// p1idle,0 once and clears the latch.
			if (resetidlemode >= 10)
			{
				resetidlemode = 0;
				GameObject.Find("NetworkListen").GetComponent<NetworkListen>().sendcommand("p1idle,0");
			}
		}
		else
		{
			resetidletime += Time.deltaTime;
			// The test against 1 makes the idle report go out only once per idle period.
			if (resetidletime >= 180 && resetidlemode < 1)
			{
				resetidlemode = 100;
				GameObject.Find("NetworkListen").GetComponent<NetworkListen>().sendcommand("p1idle,1");
			}
		}
	}
}
