using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Scene 1 is the game scene; this and QuitButton are meant to be hooked to UI buttons.
    /// </summary>
    public void StartButton()
    {
        SceneManager.LoadScene(1);
    }

    public void QuitButton()
    {
        // Has no effect in the editor, only in a built player.
        Application.Quit();
    }
}
