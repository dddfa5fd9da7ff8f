/*
 * Plays a footstep sound when arrow keys are pressed, with volume and pitch re-randomized each
 * frame for variation.
 */
using UnityEngine;

public class StepSoundHelpScript : MonoBehaviour
{
	public AudioSource walkSound;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		walkSound.volume = Random.Range (0.4f, 0.5f);
		walkSound.pitch = Random.Range (0.95f, 1.0f);
	
		if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) 
			|| Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
		{
				walkSound.Play ();
		}

		// Stops only once no arrow key is held.
		if (!Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow)
		    && !Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
		{
			walkSound.Stop ();
		}
	}
}
