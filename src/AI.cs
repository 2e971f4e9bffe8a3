/*
 * Drives an enemy that measures its distance to the player each frame. Within 2 units it plays
 * attack audio and calls GameController.Hit; within 13 it chases at a faster speed. In all other
 * cases it walks toward followObject on a CharacterController with its own gravity. Die and
 * Respawn switch the alive flag, physics, collider, animator parameters and blood effects
 * together. Respawn runs 3 seconds after Die and returns the enemy to the position stored in
 * Start. While not alive, Update still plays attack audio near the player but skips Hit, the chase
 * speed and movement.
 */
using System.Collections;
using UnityEngine;

public class AI : MonoBehaviour
{
    private Animator _anim;
    private Vector3 _deltaPosition;
    private Vector3 _moveSpeed;
    private float distance;
    private CharacterController characterController;
    public Transform followObject;
    public bool correctVelocity;
    private Vector3 desiredVelocity = Vector3.zero;
    public GameObject Blood1;
    public GameObject Blood2;
    private bool tempSoundFlag;
    private Vector3 startPosition;
    public AudioClip attackAudio;
    public AudioClip chaseAudio;
    public bool alive = true;

    private IEnumerator ChangeFlag()
    {
        yield return new WaitForSeconds(1f);

        tempSoundFlag = true;
    }

    private void Start()
    {
        characterController = GetComponent<CharacterController>();
        _anim = GetComponent<Animator>();
        // Respawn moves the enemy back to this position.
        startPosition = transform.position;
    }

    public void Die()
    {
        Game.GameController.AddScore();
        // Die removes the Rigidbody entirely, and Respawn adds a new one and freezes its rotation
        // again, so no other setting of the first Rigidbody survives a death.
        Destroy (GetComponent<Rigidbody> ());
        GetComponent<Collider>().enabled = false;
        _anim.SetTrigger("Die");
        _anim.SetBool("Death", true);
        Blood1.SetActive(true);
        Blood2.SetActive(true);
        alive = false;

        // Respawn is called by name after 3 seconds; GameController.RespawnEnemy can also call it
        // sooner.
        Invoke("Respawn", 3f);
    }

    private void Respawn()
    {
        transform.position = startPosition;
        gameObject.AddComponent<Rigidbody>();

        GetComponent<Rigidbody>().freezeRotation = true;
        _anim.SetBool("Death", false);
        GetComponent<Collider>().enabled = true;
        _anim.SetTrigger("Alive");
        Blood1.SetActive(false);
        Blood2.SetActive(false);
        alive = true;
    }

    private void Update()
    {
        var movingSpeed = 1.5f;
        // This distance sets the Animator "Distance" parameter and picks the behaviour: below 2
        // attack, below 13 chase at 2.5 instead of the default 1.5.
        distance = (Game.GameController.Player.position - transform.position).magnitude;
        _anim.SetFloat("Distance", distance);


        // Attack
        if (distance < 2)
        {
            // One AudioSource serves both clips, and a new clip is set only once the current one
            // has stopped, so a chase clip that is still playing holds back the attack clip.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = attackAudio;
                GetComponent<AudioSource>().Play();
            }
            if (alive)
            {
                // Hit is called on every frame spent in range; GameController's hitLock decides
                // how often it counts.
                Game.GameController.Hit();
            }
               
        }

        // Chase
        if (distance < 13&alive)
        {
            // The chase condition uses a non-short-circuit &, which gives the same result here as
            // &&.
            movingSpeed = 2.5f;
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = chaseAudio;
                GetComponent<AudioSource>().Play();
            }
        }

        if (alive == false)
            return;


        correctVelocity = false;
        Moving(movingSpeed);
    }

    private void FixedUpdate()
    {
    }

    private
        void Moving(float movingSpeed)
    {
        // Direction and speed are rebuilt only on grounded frames. In the air, the last horizontal
        // _moveSpeed is kept while the downward speed keeps growing.
        if (characterController.isGrounded)
        {
            _deltaPosition = followObject.transform.position - transform.position;
            _deltaPosition.y = 0f;

            // Zeroing y before normalizing keeps the enemy level and facing only horizontally
            // toward followObject.
            _deltaPosition.Normalize();

            transform.forward = _deltaPosition;

            _moveSpeed = _deltaPosition * movingSpeed;
        }
        // Gravity of 20 units per second squared builds up in _moveSpeed.y and resets on the next
        // grounded frame, because that frame rebuilds _moveSpeed from a direction with y set to 0.
        _moveSpeed.y -= 20 * Time.deltaTime;
        characterController.Move(_moveSpeed * Time.deltaTime);
    }
}
