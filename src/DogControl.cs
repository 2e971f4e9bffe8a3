/*
 * Makes a companion follow the object tagged "Player" through a two-state machine that a coroutine
 * steps once per frame. In Follow it turns toward the player, walks forward at 0, 3 or 6 depending
 * on distance, and goes to Idle beyond 30 units. Idle stops it until the player is within 30 units
 * again. FixedUpdate copies the current speed into the Animator "Speed" parameter.
 */
using UnityEngine;
using System.Collections;

public class DogControl : MonoBehaviour {
	private enum State {Idle, Follow}	// fsmach states
	private State state;

	private CharacterController charContrl;
	protected Animator animator;
	private GameObject Player;
	private Vector3 target;
	private Vector3 moveDirection;
	private Vector3 lookDirection;
	public bool idling;

	private bool alive = true;
	public float gravity = 10.0f;
	public float speed = 6.0f;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		charContrl = GetComponent<CharacterController> ();
		Player = GameObject.FindGameObjectWithTag("Player");
		state = State.Follow;
		// The coroutine is started by its name string; its loop runs as long as alive is true.
		StartCoroutine("FSMach");
	}
	// finite state machine
	IEnumerator FSMach()
	{
		while(alive)
		{
			switch(state)
			{
			case State.Idle:	Idle();		break;
			case State.Follow:	Follow();	break;
			
			}
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Idle()
	{
		// On the first Idle frame, idling is usually still false, so the state flips straight back
		// to Follow. The distance test below then sets idling, and while it stays true, Follow's
		// Moving does nothing and the next Follow frame returns to Idle.
		speed = 0.0f;
		if(!idling)
		{
			state = State.Follow;
		}
		idling = (Player.transform.position - transform.position).magnitude > 30.0f;
	}

	void Follow()
	{
		target = Player.transform.position;

		Moving ();

		// The checks run in order and later ones override earlier ones. At 4 units speed is 0; at
		// 7 it is 3; at 12 it is first set to 3 and then to 6.
		if ((Player.transform.position - transform.position).magnitude < 5.0f) 
		{
			speed = 0.0f;
		} else 
		{
			speed = 3.0f;
		}

		if ((Player.transform.position - transform.position).magnitude > 10.0f) 
		{
			speed = 6.0f;
		}

		if ((Player.transform.position - transform.position).magnitude > 30.0f) 
		{
			state = State.Idle;
		}


	}

	void Moving()
	{
		if(!idling)
		{
			moveDirection = transform.TransformDirection(Vector3.forward);
			// moveDirection is rebuilt from forward every frame, so this downward term does not
			// build up. With gravity 10 at 60 fps it adds about -1.67 to y, and that is then
			// scaled by speed, giving no downward push when speed is 0.
			moveDirection.y -=gravity * Time.deltaTime * 10f;
			charContrl.Move(moveDirection * speed * Time.deltaTime);
			lookDirection = target - transform.position;
			lookDirection.y=0f;
			Quaternion rotation = Quaternion.LookRotation(lookDirection);
			// Movement follows the current facing while the rotation slerps toward the target, so
			// the dog moves in arcs rather than straight lines.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*3f);
		}
	}

	void FixedUpdate()
	{
		animator.SetFloat ("Speed", speed);
	}
}
