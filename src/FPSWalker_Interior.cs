/*
 * Runs first-person movement for a CharacterController in FixedUpdate, together with footstep and
 * landing audio, a periodic integer position checkpoint and an idle report to NetworkListen. The
 * grounded counter holds contact from the previous Move. On the ground, input sets the whole
 * velocity; in the air, input sets x and z while vertical velocity is kept, so gravity
 * accumulates.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker_Interior : MonoBehaviour {
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public AudioClip[] clip;
	public int landed = 0;
	public int playlanded = 0;
	public int firstplay = 0;

	public int wannaquit = 0;

	public float absvel = 0.0f;
	
	public int xpos = 0;
	public int ypos = 0;
	public int zpos = 0;
	
	public int savetimer = 0;

	public Vector3 moveDirection = Vector3.zero;
	public int grounded = 15;

	public float resetidletime = 0.0f;
	public float resetidlemode = 0.0f;
	
	public void FixedUpdate() {
		Screen.showCursor = false;
		
		grounded--;
		if( !(grounded > 0) ) { grounded = 0; }
		
		// The 15 set after Move is cleared inside this branch, so walking mode lasts one step
		// unless the next Move reports CollidedBelow again.
		if (grounded > 0) {
			if( playlanded > 0 ) {
				playlanded--;
			} else {
				if( ((Mathf.Abs(Input.GetAxis("Horizontal")) > 0.5f) || (Mathf.Abs(Input.GetAxis("Vertical")) > 0.5f)) ) {
					if(!audio.isPlaying) {	audio.clip = clip[0]; audio.Play(); }
				} else {
					audio.Stop();
				}
			}
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection( moveDirection );
			moveDirection *= speed ;                         
					
			if (Input.GetButton("Jump")) {
				moveDirection.y = jumpSpeed;
				audio.Stop();
			}
			
			grounded = 0;
			
			savetimer--;
			// Every 60 grounded steps the coordinates are stored truncated toward zero, e.g. -3.9
			// becomes -3. The checked cast throws OverflowException outside int range.
			if( savetimer <= 0 ) {
				savetimer = 60;
				xpos = checked( (int)transform.position.x );
				ypos = checked( (int)transform.position.y );
				zpos = checked( (int)transform.position.z );
			}
			
			if( landed == 1 ) {
				landed = 0;
				// The first touchdown only sets firstplay and plays nothing. Each later one plays
				// clip[1] and holds off footstep handling for 15 grounded steps.
				if( firstplay == 0 ) {
					firstplay = 1;
				} else {
					audio.Stop();
					audio.clip = clip[1]; audio.Play();
					playlanded = 15;
				}
			}
		} else {
			landed = 1;
			moveDirection.x = Input.GetAxis("Horizontal") * speed;
			moveDirection.z = Input.GetAxis("Vertical") * speed;
			moveDirection = transform.TransformDirection( moveDirection );
			if(audio.isPlaying) { audio.Stop(); }
		}
		// wannaquit latches, so Application.Quit is called on every step after Escape is first
		// seen.
		if( Input.GetKey("escape") ) { wannaquit = 1; }
		if( wannaquit == 1 ) { Application.Quit(); }
		
		
		// Apply gravity
		moveDirection.y -= gravity * Time.deltaTime;
		
		// Move the controller
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		if( (flags & CollisionFlags.CollidedBelow) != 0 ) { grounded = 15; }
		
		
		
		absvel = moveDirection.magnitude / 80;
		if( absvel > 1 ) { absvel = 1; }
		
		// Standing still counts as idle because only one step of gravity remains in y: 20 * 0.02 =
		// 0.4 at a 0.02 s step, and 0.4 / 80 = 0.005.
		if( absvel > 0.05f ) {
			resetidletime = 0;
			if( resetidlemode >= 10 ) {
				resetidlemode = 0;
                UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[]{"p1idle,0"}, typeof(MonoBehaviour));
			}
		} else {
			resetidletime += Time.deltaTime;
			// After 180 seconds without movement over 0.05 the player is reported idle.
			if( resetidletime >= 180 ) {
				if( resetidlemode < 1 ) {
					resetidlemode = 100;
                    UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[]{"p1idle,1"}, typeof(MonoBehaviour));
				}
			}
		}
	}
}
