/*
 * Moves a CharacterController from player input inside a wrapped cube of space, with footstep and
 * landing sounds, a capped fall speed and a static volume that rises while the player stands
 * still. Each physics step first wraps the position. It then uses last step's contact, held in the
 * grounded counter, either to rebuild velocity from input or to steer in the air. Next it applies
 * gravity, moves, and derives absvel. absvel drives both staticvol and the idle timer that
 * messages NetworkListen. A fall below y = -120 returns to positions saved every 60 grounded
 * steps.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker_Core : MonoBehaviour {
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public AudioClip[] clip;
	public int landed = 0;
	public int playlanded = 0;
	public int firstplay = 0;

	public int wannaquit = 0;

	public float absvel = 0.0f;
	public float staticvol = 0.0f;

	public int xpos = 0;
	public int ypos = 0;
	public int zpos = 0;
	
	public int savetimer = 0;

	public Vector3 moveDirection = Vector3.zero;
	public int grounded = 15;

	public float resetidletime = 0.0f;
	public float resetidlemode = 0.0f;
	
	public void FixedUpdate() {
		
		// For testing, let's wrap the camera around the level.
		if( transform.position.x <= 40 ) { Vector3 wrappos = transform.position; wrappos.x = transform.position.x + 100; transform.position = wrappos; }
		// Together with the line above, this keeps x in (40, 140] by shifting 100: x = 39 becomes
		// 139 and x = 141 becomes 41. The y and z checks below follow the same rule.
		if( transform.position.x > 140 ) { Vector3 wrappos = transform.position; wrappos.x = transform.position.x - 100; transform.position = wrappos; }
		
		if( transform.position.y <= 40 ) { Vector3 wrappos = transform.position; wrappos.y = transform.position.y + 100; transform.position = wrappos; }
		if( transform.position.y > 140 ) { Vector3 wrappos = transform.position; wrappos.y = transform.position.y - 100; transform.position = wrappos; }
		
		if( transform.position.z <= 40 ) { Vector3 wrappos = transform.position; wrappos.z = transform.position.z + 100; transform.position = wrappos; }
		if( transform.position.z > 140 ) { Vector3 wrappos = transform.position; wrappos.z = transform.position.z - 100; transform.position = wrappos; }
		
		
		
		
		
		Screen.showCursor = false;
		
		grounded--;
		if( !(grounded > 0) ) { grounded = 0; }
		
		// grounded is zeroed inside this branch, so it lasts one step, and the next Move must
		// report CollidedBelow to keep walking mode.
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
			// Every 60 grounded steps the position is saved truncated toward zero. The checked
			// cast throws OverflowException outside int range.
			if( savetimer <= 0 ) {
				savetimer = 60;
				xpos = checked( (int)transform.position.x );
				ypos = checked( (int)transform.position.y );
				zpos = checked( (int)transform.position.z );
			}
			
			if( landed == 1 ) {
				landed = 0;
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
		if( Input.GetKey("escape") ) { wannaquit = 1; }
		if( wannaquit == 1 ) { Application.Quit(); }
		
		
		// Apply gravity
		moveDirection.y -= gravity * Time.deltaTime;
		// Caps falling speed: at gravity 20, a fall from rest reaches -80 after 4 seconds, and a
		// straight fall then gives absvel 80 / 80 = 1.
		if( moveDirection.y < -80 ) { moveDirection.y = -80; }
		
		// Move the controller
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		if( (flags & CollisionFlags.CollidedBelow) != 0 ) { grounded = 15; }
		
		
		
		absvel = moveDirection.magnitude / 80;
		if( absvel > 1 ) { absvel = 1; }
		
		
		// Calculate static volume
		if( absvel < 0.05f ) {
			// Below 0.6 the volume gains 0.004 per step (0.002 twice), reaching 0.6 after about
			// 150 steps. Above that it gains 0.002 per step, taking about 200 more steps to hit
			// the cap of 1.
			staticvol = staticvol + 0.002f;
			if( staticvol <= 0.6f ) { staticvol = staticvol + 0.002f; }
			if( staticvol >= 1 ) { staticvol = 1; }
		} else {
			// Any movement drains the volume by 0.1 per step, so it falls from 1 to 0 in 10 steps.
			// An absvel of exactly 0.05 lands here, yet the idle timer below counts it as idle.
			staticvol = staticvol - 0.1f;
			if( staticvol <= 0 ) { staticvol = 0; }
		}
		
		
		// For testing, if the camera falls into the void, we're going to store our starting point and return to it.
		if( transform.position.y < -120 ) {
			// Each axis is replaced in turn from the saved integers, so the body returns to the
			// last checkpoint taken on the ground.
			Vector3 temppos = transform.position;
			temppos.x = xpos;
			transform.position = temppos;
			
			temppos = transform.position;
			temppos.y = ypos;
			transform.position = temppos;
			
			temppos = transform.position;
			temppos.z = zpos;
			transform.position = temppos;
		}
		
		
		// Reset their idle timer
		if( absvel > 0.05f ) {
			resetidletime = 0;
			if( resetidlemode >= 10 ) {
				resetidlemode = 0;
                UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[]{"p1idle,0"}, typeof(MonoBehaviour));
			}
		} else {
			resetidletime += Time.deltaTime;
			// Idle is reported after 180 seconds below the 0.05 movement threshold.
			if( resetidletime >= 180 ) {
				if( resetidlemode < 1 ) {
					resetidlemode = 100;
                    UnityRuntimeServices.Invoke(GameObject.Find("NetworkListen").GetComponent("NetworkListen"), "sendcommand", new object[]{"p1idle,1"}, typeof(MonoBehaviour));
				}
			}
		}
	}
}
