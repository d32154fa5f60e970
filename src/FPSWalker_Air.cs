/*
 * Moves a CharacterController from player input, with footstep and landing sounds, an integer
 * position checkpoint and a glide in which downward velocity is held at zero. Contact comes from
 * the previous Move through the grounded counter. On the ground, velocity is rebuilt from input;
 * in the air, x and z follow input and vertical velocity carries over. A glide ends by Jump or by
 * the triggeractive property of the aircollider component on the BoxCollider object. The speed
 * then feeds an idle timer that messages NetworkListen.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker_Air : MonoBehaviour {
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public AudioClip[] clip;
	public int landed = 0;
	public int playlanded = 0;
	public int firstplay = 0;

	public int wannaquit = 0;

	public float absvel = 0.0f;
	
	public int flying = 0;
	public GameObject boxcol;
	
	public int xpos = 0;
	public int ypos = 0;
	public int zpos = 0;
	
	public int savetimer = 0;

	public Vector3 moveDirection = Vector3.zero;
	public int grounded = 15;

	public float resetidletime = 0.0f;
	public float resetidlemode = 0.0f;
	
	public void Start() {
		boxcol = GameObject.Find("BoxCollider");
	}
	
	public void FixedUpdate() {
		Screen.showCursor = false;
		
		grounded--;
		if( !(grounded > 0) ) { grounded = 0; }
		
		// The grounded branch sets the counter to 0, so the 15 written after Move lasts one step,
		// and each later Move must report CollidedBelow again to stay on the ground.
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
				flying = 30;
			}
			
			grounded = 0;
			
			savetimer--;
			// Every 60 grounded steps the position is stored truncated toward zero (12.7 becomes
			// 12, -3.9 becomes -3). The checked cast throws OverflowException beyond int range.
			if( savetimer <= 0 ) {
				savetimer = 60;
				xpos = checked( (int)transform.position.x );
				ypos = checked( (int)transform.position.y );
				zpos = checked( (int)transform.position.z );
			}
			
			if( landed == 1 ) {
				landed = 0;
				// The first landing after load only sets firstplay, so no sound plays. Later
				// landings play clip[1] and suspend footstep handling for 15 grounded steps
				// through playlanded.
				if( firstplay == 0 ) {
					firstplay = 1;
				} else {
					audio.Stop();
					audio.clip = clip[1]; audio.Play();
					playlanded = 15;
				}
			}
		} else {
			
			
			
			if( Input.GetButton("Jump") ) { if( flying == 1 ) { flying = 0; } }
			
			
			landed = 1;
			moveDirection.x = Input.GetAxis("Horizontal") * speed;
			moveDirection.z = Input.GetAxis("Vertical") * speed;
			// The whole vector is rotated, so vertical velocity from the previous step is kept (a
			// yaw-only rotation leaves y as is), and gravity keeps accumulating.
			moveDirection = transform.TransformDirection( moveDirection );
			if(audio.isPlaying) { audio.Stop(); }
			
			
			
			
			
			
		}
		
		
		
		// wannaquit latches, so once Escape is seen Application.Quit is called on every later
		// step.
		if( Input.GetKey("escape") ) { wannaquit = 1; }
		if( wannaquit == 1 ) { Application.Quit(); }
		
		
		// Apply gravity
		moveDirection.y -= gravity * Time.deltaTime;
		
		// Flying? Use boxcol's trigger as a detector
		if( RuntimeServices.ToBool(RuntimeServices.GetProperty(boxcol.GetComponent("aircollider"),"triggeractive")) ) {
			if( flying == 1 ) {
				flying = 0;
				RuntimeServices.SetProperty(boxcol.GetComponent("aircollider"),"triggeractive",false);
			}
		}
		
		// While flying is positive, a negative y is clamped to 0 after gravity. The jump's upward
		// speed still decays, but the body never falls. The count stops at 1 rather than 0, so the
		// glide goes on until Jump or the trigger sets flying to 0. Both of these act only once
		// the 30-step countdown has reached 1.
		if( flying > 0 ) {
			flying--;
			if( flying == 0 ) { flying = 1; }
			if( moveDirection.y < 0 ) { moveDirection.y = 0; }
		}
		
		// Move the controller
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		if( (flags & CollisionFlags.CollidedBelow) != 0 ) { grounded = 15; }
		
		
		
		absvel = moveDirection.magnitude / 100;
		// Gliding adds 0.2, keeping absvel above the 0.05 threshold so a glide never counts as
		// idle.
		if( flying > 0 ) { absvel += 0.2f; }
		if( absvel > 1 ) { absvel = 1; }
		
		if( absvel > 0.05f ) {
			resetidletime = 0;
			if( resetidlemode >= 10 ) {
				resetidlemode = 0;
                UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[]{"p1idle,0"}, typeof(MonoBehaviour));
			}
		} else {
			resetidletime += Time.deltaTime;
			if( resetidletime >= 180 ) {
				if( resetidlemode < 1 ) {
					resetidlemode = 100;
                    UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[]{"p1idle,1"}, typeof(MonoBehaviour));
				}
			}
		}
	}
}
