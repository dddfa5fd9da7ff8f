/*
 * Moves the object with the arrow keys at playerSpeed units per second, one direction at a time,
 * and feeds the Animator a Facing value and Moving flag. Left flips the sprite by negating the x
 * scale; right, up and down flip it back.
 */
using UnityEngine;

public class TopDownController : MonoBehaviour
{
	private Animator anima;
	/// <summary>
	/// Tracks whether the scale is currently flipped, so FlipSprite runs only on a change.
	/// </summary>
	private bool facingLeft;
    public float playerSpeed = 10f;
	
    private Vector3 tempVec = new Vector3 (0.0f, 0.0f, 0.0f);
	
	// Use this for initialization
	void Start ()
    {
		anima = GetComponent<Animator>();
		
		// Starts with Facing 3, the same value down input sets.
		anima.SetInteger("Facing", 3);
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		MoveTopDown();
	}
	
	void MoveTopDown()
	{
		// The else-if chain gives left priority, then right, up, down; diagonal input moves on one
		// axis only.
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			if (!facingLeft)
			{
				facingLeft = true;
				FlipSprite();
			}
			
			tempVec = new Vector3(-playerSpeed * Time.deltaTime, 0, 0);
			transform.Translate(tempVec);

			anima.SetInteger("Facing", 1);
			anima.SetBool("Moving", true);
		}
		
		else if (Input.GetKey(KeyCode.RightArrow))
		{
			if (facingLeft)
			{
				facingLeft = false;
				FlipSprite();
			}
			
			tempVec = new Vector3(playerSpeed * Time.deltaTime, 0, 0);
			transform.Translate(tempVec);
			
			anima.SetInteger("Facing", 1);
			anima.SetBool("Moving", true);
		} 
		
		else if (Input.GetKey(KeyCode.UpArrow))
		{
			if (facingLeft)
			{
				facingLeft = false;
				FlipSprite();
			}
			
			tempVec = new Vector3(0, playerSpeed * Time.deltaTime, 0);
			transform.Translate(tempVec);
			
			anima.SetInteger("Facing", 2);
			anima.SetBool("Moving", true);
		} 
		
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			if (facingLeft)
			{
				facingLeft = false;
				FlipSprite();
			}
			
			tempVec = new Vector3(0, -playerSpeed * Time.deltaTime, 0);
			transform.Translate(tempVec);
			
			anima.SetInteger("Facing", 3);
			anima.SetBool("Moving", true);
		} 
		
		else
		{
			anima.SetBool("Moving",  false);
		}
	}
	
	void FlipSprite()
	{
		Vector3 localScale = transform.localScale;
		localScale.x *= -1;
		transform.localScale = localScale;
	}
}
