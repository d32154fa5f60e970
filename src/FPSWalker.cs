/*
 * Drives a CharacterController from the Horizontal, Vertical and Jump inputs on each physics step.
 * Velocity is kept in moveDirection between steps, so gravity builds up and a body in the air
 * keeps its last horizontal velocity. The grounded flag comes from the previous Move's collision
 * flags, so steering and jumping depend on last step's contact. The resulting speed drives an idle
 * timer that calls sendcommand on the NetworkListen component.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker : MonoBehaviour {
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;

	private Vector3 moveDirection = Vector3.zero;
	private bool grounded = false;

	public float resetidletime = 0.0f;
	public float resetidlemode = 0.0f;

	public float absvel = 0.0f;

	public void FixedUpdate() {
		if (grounded) {
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection( moveDirection );
			moveDirection *= speed ;                         
					
			if (Input.GetButton("Jump"))
				moveDirection.y = jumpSpeed;
		}
		
		// Apply gravity
		moveDirection.y -= gravity * Time.deltaTime;
		
		// Move the controller
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;
				
				
				
		
		// Normalises speed to 0..1; at the default speed of 6 a straight walk gives 6 / 80 =
		// 0.075, over the 0.05 movement threshold.
		absvel = moveDirection.magnitude / 80;
		
		if( absvel > 1 ) { absvel = 1; }
		
		// Standing still counts as idle because y then holds only one step of gravity: with a 0.02
		// s step that is 20 * 0.02 = 0.4, and 0.4 / 80 = 0.005.
		if( absvel > 0.05f ) {
			resetidletime = 0;
			// resetidlemode is 100 after an idle report and 0 after an active one, so each message
			// is sent once per change of state rather than on every step.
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
