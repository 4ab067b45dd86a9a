/*
 * Moves a Rigidbody player: Left and Right push it along Z and flip it, Update jumps when a
 * ground-check sphere overlaps groundLayer, and LateUpdate caps its speed. Each tagged vowel
 * trigger is hidden, stored for the HUD and counted, with a sound. When count reaches 5, the final
 * coroutine freezes the body and quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour 
{
	private Rigidbody rb;

	public GameObject boton;

	[HideInInspector]
	public bool facingRight = true;
	[HideInInspector]
	public bool jump = true;
	public float moveAcceleration = 100f;
	public float maxSpeed = 5f;

    /// <summary>
    /// Recomputed at the end of every Update from the overlap sphere, so a jump depends on the
    /// ground check from the previous frame.
    /// </summary>
    private bool grounded;
	public LayerMask groundLayer;
	private float groundCheckRadius = 0.3f;
	public Transform groundCheck;
	private Collider[] groundCollisions;
	public float jumpAcceleration = 450f;
	public float movementSpeed = 25f;

    public int count;

    /// <summary>
    /// Counts U pickups; only the first one raises count, so extra U triggers cannot push count
    /// toward 5.
    /// </summary>
    private int countU;

    public Quaternion rotar = Quaternion.identity;

    public Text countText;

    public GameObject winText;
    private Text texto;

    public AudioClip letra;
    public AudioClip victory;

    private AudioSource fuenteAudio;

    public float maxJump = 15.3f;

    /// <summary>
    /// Each vowel string stays empty until its letter is picked up, then holds that letter for the
    /// HUD.
    /// </summary>
    private string A = string.Empty;
    private string E = string.Empty;
    private string I = string.Empty;
    private string O = string.Empty;
    private string U = string.Empty;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        fuenteAudio = GetComponent<AudioSource>();
        
    }

    /// <summary>
    /// Flips first when changing direction, then pushes along negative Z with a force scaled by
    /// mass, so the acceleration equals moveAcceleration whatever the mass.
    /// </summary>
    public void Left()
    {
        if(facingRight)
        {
            Flip();
        }
        rb.AddForce(new Vector3(0, 0, -rb.mass * moveAcceleration));
    }

    public void Right()
    {
        if (!facingRight)
        {
            Flip();
        }
        rb.AddForce(new Vector3(0, 0, rb.mass * moveAcceleration));
    }

	void Update() 
	{
        //	if jump is pressed and the player is grounded then jump

		if(Input.GetButtonDown("Jump") && (grounded)) 
		{
			grounded = false;
			rb.AddForce (0, rb.mass * jumpAcceleration, 0);
		
		}

		//	check if player is on ground so he can jump
		groundCollisions = Physics.OverlapSphere (groundCheck.position, 
												 groundCheckRadius, 
												 groundLayer);
		if(groundCollisions.Length > 0) 
			grounded = true;
		else 
			grounded = false;

    }

	void Flip() // rotates the player 180 degrees around the X axis
	{
		//	invert the boolean
		facingRight = !facingRight;

        // Rotating 180 degrees about X reverses which way the model faces along Z; two flips
        // restore it.
        transform.Rotate(new Vector3(180f, 0, 0));
    }

	void LateUpdate () 
	{
		// Clamps Z speed to plus or minus maxSpeed after forces are applied; when it clamps, X
		// velocity is zeroed as well, while Y is kept.
		float moveLimiter = rb.velocity.z;
		//	if velocity of player on Z axis is greater than speed then velocity to speed
		//  if velocity of player on Z axis is less than -speed then velocity to -speed
		if(rb.velocity.z > maxSpeed) {
			moveLimiter = maxSpeed;
			rb.velocity = new Vector3(0,rb.velocity.y,moveLimiter);
		
		}
		else if(rb.velocity.z < -maxSpeed) {
			moveLimiter = -maxSpeed;
			rb.velocity = new Vector3(0,rb.velocity.y,moveLimiter);
		
		}

        // Only upward speed is capped at maxJump; falling speed is left alone.
        float jumpLimiter = rb.velocity.y;

        if (rb.velocity.y > maxJump)
        {
            jumpLimiter = maxJump;
            rb.velocity = new Vector3(rb.velocity.x, jumpLimiter, rb.velocity.z);
        }
    }

	private void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.CompareTag("A"))
        {
            other.gameObject.SetActive(false);

            A = "A";

            count = count + 1;

            // A count below 5 plays the letter clip; the pickup that makes it 5 or more plays the
            // victory clip.
            if (count < 5)
            {
                fuenteAudio.clip = letra;

                fuenteAudio.Play();
            }

            else
            {
                fuenteAudio.clip = victory;

                fuenteAudio.Play();
            }

            SetCountText();

        }

        if (other.gameObject.CompareTag("E"))
        {
            other.gameObject.SetActive(false);

            E = "E";

            count = count + 1;

            if (count < 5)
            {
                fuenteAudio.clip = letra;

                fuenteAudio.Play();
            }

            else
            {
                fuenteAudio.clip = victory;

                fuenteAudio.Play();
            }

            SetCountText();
        }

        if (other.gameObject.CompareTag("I"))
        {
            other.gameObject.SetActive(false);

            I = "I";

            count = count + 1;

            if (count < 5)
            {
                fuenteAudio.clip = letra;

                fuenteAudio.Play();
            }

            else
            {
                fuenteAudio.clip = victory;

                fuenteAudio.Play();
            }

            SetCountText();
        }

        if (other.gameObject.CompareTag("O"))
        {
            other.gameObject.SetActive(false);

            O = "O";

            count = count + 1;

            if (count < 5)
            {
                fuenteAudio.clip = letra;

                fuenteAudio.Play();
            }

            else
            {
                fuenteAudio.clip = victory;

                fuenteAudio.Play();
            }

            SetCountText();
        }

        if (other.gameObject.CompareTag("U"))
        {
            other.gameObject.SetActive(false);

            U = "U";

            // Only the first U raises count and plays a sound, but the HUD still refreshes and
            // countU still grows.
            if(countU == 0)
            {
                count = count + 1;

                if (count < 5)
                {
                    fuenteAudio.clip = letra;

                    fuenteAudio.Play();
                }

                else
                {
                    fuenteAudio.clip = victory;

                    fuenteAudio.Play();
                }
            }

            SetCountText();

            countU = countU + 1;
        }

        if (other.gameObject.CompareTag("Pick Up"))
        {
            other.gameObject.SetActive(false);
        }
    }

    void SetCountText() //establecer texto del contador: HUD
    {
        // Missing vowels are empty strings, so only their separating spaces appear; with only A
        // collected, the text is LETRAS: A followed by four spaces.
        countText.text = "LETRAS: " + A + " " + E + " " + I + " " + O + " " + U;

        // Exact equality, so the ending starts only on the pickup that brings count to 5.
        if (count == 5) //Si se recogen todos los coleccionables Se aplica el codigo
        {
            StartCoroutine(final());
        }

    }

    IEnumerator final()
    {
        boton.SetActive(false);

        winText.SetActive(true);

        // Velocity is zeroed and rotation set before the freeze, so the body comes to rest in this
        // fixed pose.
        rb.velocity = new Vector3(0, 0, 0);
        rotar.eulerAngles = new Vector3(0, 140, 90);
        rb.rotation = rotar;

        yield return new WaitForSeconds(0.3f);

        rb.constraints = RigidbodyConstraints.FreezeAll;

        // The waits total 6.8 seconds from the start of the ending before the application quits.
        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(6);

        Application.Quit();
    }
}
