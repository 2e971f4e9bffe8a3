/*
 * Runs a play session. It keeps the score and shows it in two text fields. It counts player hits,
 * allowing at most one every 0.4 seconds, and fades a blood overlay in on each one. After the
 * fourth counted hit, the next call to Hit makes the player fall: the view switches to the fall
 * camera, and 2 seconds later GameOver stops time, saves the best and current scores to
 * PlayerPrefs and loads the "Scores" scene. Update handles Escape for the exit window and Jump to
 * respawn the enemy, and public methods serve the menu buttons.
 */
using System.Collections;
using Assets.Scripts.Helper;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public GameObject ExitWindow;

    public Text timeText;
    public Text scoreText;
    public Text scoreShadowText;
    private float time = 20;
    public bool isGameRunning = true;
    private int score;
    private int hitCounter;
    public Image blood;
    public Sprite blood1;
    public Sprite blood2;

    private bool hitLock;
	
    public AI ai;

    public bool alive = true;

    public AudioSource Music;

    public Camera mainCamera;
    public Camera fallCamera;
    public GameObject playerLight;
    public GameObject playerGameObject;

    private int soundCounter;


    public Transform Player;

    private IEnumerator ChangeHitLock()
    {
        yield return new WaitForSeconds(.4f);

        hitLock = false;
    }

    private void Start()
    {
        Debug.Log("dupa : " + PlayerPrefs.GetFloat("dupa"));

        // Creates BestScore with a value of 0 on first run.
        if (!PlayerPrefs.HasKey("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", 0);
        }
        ApplySettings();
    }

    private void ApplySettings()
    {
        // ignoreListenerVolume keeps the global listener volume from also scaling the music, so
        // SoundVolume affects only the other sounds.
        Music.volume = Settings.MusicVolume;
        Music.ignoreListenerVolume = true;
        AudioListener.volume = Settings.SoundVolume;
    }

    public void Hit()
    {
        // This check comes before the lock. Hits 1 to 4 raise hitCounter to 4, and the fifth call
        // falls even if it arrives during the lock.
        if(hitCounter > 3)
        {
            PlayerFall();
        }

        if (hitLock)
            return;

        // The lock is released 0.4 s later, so an enemy calling Hit every frame adds one hit about
        // every 0.4 s.
        hitLock = true;
        StartCoroutine(ScreenBloodCoroutine());
        hitCounter++;

        StartCoroutine(ChangeHitLock());

    }

    public void Die()
    {
        ai.Die();
    }

    /// <summary>
    /// Two 1-second waits, 2 seconds in total, before GameOver.
    /// </summary>
    private IEnumerator PlayFallSound()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        GameOver();
    }

    private void PlayerFall()
    {
        // The fall camera and player light are unparented so they stay active when the player
        // object is deactivated.
        fallCamera.transform.parent = null;
        fallCamera.transform.gameObject.SetActive(true);
        mainCamera.transform.gameObject.SetActive(false);
        playerLight.transform.parent = null;
        playerGameObject.SetActive(false);

        StartCoroutine(PlayFallSound());
        StartCoroutine(ScreenBloodCoroutine());

        alive = false;
    }

    private void Update()
    {
        if (Input.GetButtonDown("Fire1") && Camera.main != null)
        {
            // The ray goes through the centre of the screen.
            var ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0));
            RaycastHit hit;

            // Only objects named exactly "Melty Zombie" react to the ray.
            if (Physics.Raycast(ray, out hit))
                if (hit.transform.name == "Melty Zombie")
                    print("DIE BITCH");
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitWindow.SetActive(true);
        }

        if (Input.GetButtonDown("Jump"))
        {
            RespawnEnemy();
        }
    }

    private IEnumerator ScreenBloodCoroutine()
    {
        // Hit starts this coroutine before it increments hitCounter, so the first hit shows blood1
        // and every later one shows blood2.
        if (hitCounter == 0)
            blood.sprite = blood1;

        if (hitCounter > 0)
            blood.sprite = blood2;

        var tempColor = blood.color;
        tempColor.a = 1f;

        // Alpha drops by 0.005 per step, which takes 200 steps. Each wait lasts at least one
        // frame, so the fade takes at least 2 seconds, about 3.3 s at 60 fps.
        while (tempColor.a > 0f)
        {
            tempColor.a -= .005f;
            blood.color = tempColor;
            yield return new WaitForSeconds(.01f);
        }
    }

    private void RespawnEnemy()
    {
        // Invoke reaches AI's private Respawn by name.
        ai.Invoke("Respawn", 0f);
    }

    public void AddScore()
    {
        score++;
        scoreText.text = score.ToString();
        scoreShadowText.text = score.ToString();
    }

    private void GameOver()
    {
        isGameRunning = false;

        Screen.lockCursor = false;
        Cursor.visible = true;
        Time.timeScale = 0;

        // The best score changes only when it is strictly beaten, and CurrentScore is written
        // every time.
        if (score > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", score);
        }

        PlayerPrefs.SetInt("CurrentScore", score);

        Application.LoadLevel("Scores");
    }

    public void LoadMenu()
    {
        Application.LoadLevel("Menu");
    }

    public void ResumeGame()
    {
        ExitWindow.SetActive(false);
    }

    public void ShowExitWindow()
    {
        ExitWindow.SetActive(true);
    }
}
