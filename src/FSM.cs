/*
 * Makes an animal wander near its home through three states (Search, Idle and BackHome) that a
 * coroutine steps once per frame. Search walks toward random points near the current position,
 * picking a new one after a random wait of 1 to 4 seconds. After a random number of picks it goes
 * to Idle. Straying more than 10 units from home, which Awake records, switches it to BackHome
 * until it is within 1 unit, and then it idles. Idle counts down idlingTime and returns to Search.
 * Update picks the legacy "walk" or "eat" animation from speed and idling.
 */
using UnityEngine;
using System.Collections;

public class FSM : MonoBehaviour {
	private enum State {Idle, Search, BackHome}	// fsmach states
	private State state;
	private float timeCheck;
	private bool idling;

	public bool iamACow;

	private CharacterController charContrl;
	private Vector3 target;
	private Vector3 homePosition;
	private Vector3 moveDirection;
	private Vector3 lookDirection;
	public float gravity = 10.0f;
	private float speed = 6.0f;
	private float timer = 1.0f;
	private float idlingTime = 5.0f;
	public float idleTimeReset = 5f;
	
	private bool alive = true;

	void Awake()
	{
		// Home is recorded in Awake, before Start and before any movement.
		homePosition = transform.position;

	}
	// Use this for initialization
	void Start () {
		timeCheck = Time.time;
		charContrl = GetComponent<CharacterController>();
		state = State.Search;
		StartCoroutine("FSMach");
	}
	
	// finite state machine
	IEnumerator FSMach()
	{
		while(alive)
		{
			switch(state)
			{
			case State.Search:	Search();	break;
			case State.Idle:	Idle();		break;
			case State.BackHome: BackHome();break;
				
			}
			yield return null;
		}
	}
	//stany

	void Search()
	{
		speed = 2.0f;

		Moving ();

		if((homePosition - transform.position).magnitude > 10.0f)
		{
			// idling is cleared here because Moving does nothing while it is true.
			idling = false;
			state = State.BackHome;
		}

		// The integer overload of Random.Range(1, 5) returns 1 to 4, and a new value is drawn
		// every frame, so the effective wait changes from frame to frame.
		if (Time.time - timeCheck > Random.Range (1, 5)) 
		{
			// insideUnitSphere is a Vector3 implicitly converted to Vector2, which drops z. Its x
			// and y become a horizontal offset of up to 10 units, and target.y is kept.
			Vector2 offset = Random.insideUnitSphere * 10;
			target = new Vector3(offset.x, target.y, offset.y) + transform.position;
			timeCheck = Time.time;
			// timer counts new targets. It starts at 1 and is reset to 0 when the animal idles.
			timer++;
		}

		// A new value from 1 to 9 is drawn every frame. For example, with timer at 3, any frame
		// whose draw is 1 or 2 ends Search.
		if (timer > Random.Range (1, 10)) 
		{
			state = State.Idle;
			timer = 0f;
			idling = true;
		}

	
	}

	void Idle()
	{
		if (idling) 
		{
			// The countdown is clamped to exactly 0 so the equality test below can fire. It is
			// then refilled from idleTimeReset, while the first idle uses the starting 5 seconds.
			if(idlingTime > 0)
			{
				idlingTime -= Time.deltaTime;
			}

			if(idlingTime < 0)
			{
				idlingTime = 0;
			}

			if(idlingTime == 0)
			{
				idling = false;
				state = State.Search;
				idlingTime = idleTimeReset;
				speed = 2.0f;

			}
		}

	}

	void BackHome()
	{
		speed = 2.0f;

		target = homePosition;

		Moving ();
		
		if((homePosition - transform.position).magnitude <=1.0f)
		{

			// Reaching home reuses the same idle countdown before searching again.
			state = State.Idle;
			idling = true;



		}
	}

	// methody
	void Moving()
	{
		if(!idling)
		{
			moveDirection = transform.TransformDirection(Vector3.forward);
			moveDirection.y -=gravity * Time.deltaTime * 10;
			charContrl.Move(moveDirection * speed * Time.deltaTime);
			lookDirection = target - transform.position;
			lookDirection.y=0;
			Quaternion rotation = Quaternion.LookRotation(lookDirection);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*3f);
		}

	}


	// Update is called once per frame
	
	void Update () {
		if(GetComponent<Animation>().enabled)
		{
			// Every state sets speed to 2.0 and Idle leaves it there, so while idling both
			// CrossFade calls run and "eat" is the last one issued each frame. A cow plays "walk"
			// at double speed.
			if(speed == 2.0f)
			{
				GetComponent<Animation>().CrossFade("walk");
				
				if(iamACow)
				{
					GetComponent<Animation>()["walk"].speed = 2f;
				}
				
			}
			if (idling) 
			{
				GetComponent<Animation>().CrossFade ("eat");
			}
		}
	}


}
