using UnityEngine;

/// <summary>
/// Holds no logic; it only marks the object the script is on.
/// </summary>
public class TriggerScript : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{}
}
