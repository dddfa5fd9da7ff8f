/*
 * Drives a fixed sequence of interactions: touching any 2D trigger shows the cloud prompt, and
 * pressing Space while it shows runs the current step. Each step plays a sound, toggles props or
 * the door, hides the current entry of triggerArrays, shows the next one, then advances the
 * triggers counter. After every step the hint image switches to the matching sprite and the OCD
 * slider drops by 0.5. Update ties the OCD sound volume to the slider and loads scene 2 once the
 * slider reaches its maximum.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterTriggerScript : MonoBehaviour
{
    private HintImageScript script;
    public GameObject hintImage;
    public GameObject doorCollide;

    public GameObject OCDBar;
    private Slider slider;

    public GameObject cloud;

    public GameObject cof1;
    public GameObject cof2;
    public GameObject new1;
    public GameObject new2;

    public Animator DoorAnim;

    public AudioSource coffeeMakeSound;
    public AudioSource toiletSound;
    public AudioSource newsPickupSound;
    public AudioSource balconyRest;
    public AudioSource bathSound;
    public AudioSource lockSound;
    public AudioSource pickCoffee;

    public AudioSource doorOpenSound;
    public AudioSource doorCloseSound;

    public AudioSource TvSound;
    public AudioSource ocdSound;
    /// <summary>
    /// Index of the current step; it also selects the triggerArrays entry to swap and the hint
    /// sprite, and climbs to 16 at most.
    /// </summary>
    private int triggers = 0;

    /// <summary>
    /// True while inside a trigger; only then does Update check for Space.
    /// </summary>
    private bool cloudBoolean = false;

    /// <summary>
    /// Ordered step triggers; needs at least 17 entries, because step 15 activates index 16.
    /// </summary>
    public GameObject[] triggerArrays;


    void Awake()
    {
        // Cached in Awake so Start can already call SelectHint and Update can read the slider.
        script = hintImage.GetComponent<HintImageScript>();
        slider = OCDBar.GetComponent<Slider>();
    }

    // Use this for initialization
    void Start()
    {
        // Sets up step 0 to match triggers starting at 0: first trigger on, hint 0 shown.
        triggerArrays[0].SetActive(true);
        script.SelectHint(0);
    }

    // Update is called once per frame
    void Update()
    {
        // The OCD sound's loudness follows the bar every frame.
        ocdSound.volume = slider.value;
        Debug.Log(ocdSound.volume+" "+slider.value);
        if (cloudBoolean)
        {
            DoYourStuff();
        }

        // A full bar ends play by loading scene 2; in this class only Space steps lower it.
        if(slider.value >= slider.maxValue)
        {
            SceneManager.LoadScene(2);
        }
    }

    // For cloud

    void OnTriggerEnter2D(Collider2D other)
    {
        // Any 2D trigger contact shows the prompt and arms Space handling in Update.
        cloud.SetActive(true);
        cloudBoolean = true;
    }

    void OnTriggerStay2D(Collider2D other)
    {
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving hides the prompt and disarms Space.
        cloud.SetActive(false);
        cloudBoolean = false;
    }

    void DoYourStuff()
    {
        // GetKeyDown is true only on the press frame, so holding Space runs one step.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // The flag is cleared, so the next step needs a new trigger entry before Space works
            // again.
            cloud.SetActive(false);
            cloudBoolean = false;
            // Each case handles one step and ends with ++triggers; a value above 15 matches no
            // case, leaving only the hint update and OCD decrease.
            switch (triggers)
            {
                case 0:
                    coffeeMakeSound.Play();
                    triggerArrays[0].SetActive(false);
                    triggerArrays[1].SetActive(true);
                    ++triggers;
                    break;
                case 1:
                    cof1.SetActive(true);
                    toiletSound.Play();
                    triggerArrays[1].SetActive(false);
                    triggerArrays[2].SetActive(true);
                    ++triggers;
                    break;
                case 2:
                    pickCoffee.Play();
                    cof1.SetActive(false);
                    new1.SetActive(true);
                    cof2.SetActive(true);
                    triggerArrays[2].SetActive(false);
                    triggerArrays[3].SetActive(true);
                    ++triggers;
                    break;
                case 3:
                    // Steps 3 to 7 and 12 open or close the door; doorCollide is disabled while
                    // open and re-enabled on close.
                    DoorAnim.SetTrigger("OpenDoor");
                    doorOpenSound.Play();
                    doorCollide.SetActive(false);
                    triggerArrays[3].SetActive(false);
                    triggerArrays[4].SetActive(true);
                    ++triggers;
                    break;
                case 4:
                    DoorAnim.SetTrigger("CloseDoor");
                    doorCloseSound.Play();
                    doorCollide.SetActive(true);
                    triggerArrays[4].SetActive(false);
                    triggerArrays[5].SetActive(true);
                    ++triggers;
                    break;
                case 5:
                    DoorAnim.SetTrigger("OpenDoor");
                    doorOpenSound.Play();
                    doorCollide.SetActive(false);
                    triggerArrays[5].SetActive(false);
                    triggerArrays[6].SetActive(true);
                    ++triggers;
                    break;
                case 6:
                    DoorAnim.SetTrigger("CloseDoor");
                    doorCloseSound.Play();
                    doorCollide.SetActive(true);
                    triggerArrays[6].SetActive(false);
                    triggerArrays[7].SetActive(true);
                    ++triggers;
                    break;
                case 7:
                    DoorAnim.SetTrigger("OpenDoor");
                    doorOpenSound.Play();
                    doorCollide.SetActive(false);
                    triggerArrays[7].SetActive(false);
                    triggerArrays[8].SetActive(true);
                    ++triggers;
                    break;
                case 8:
                    new1.SetActive(false);
                    new2.SetActive(true);
                    newsPickupSound.Play();
                    triggerArrays[8].SetActive(false);
                    triggerArrays[9].SetActive(true);
                    ++triggers;
                    break;
                case 9:
                    balconyRest.Play();
                    cof2.SetActive(false);
                    new2.SetActive(false);
                    triggerArrays[9].SetActive(false);
                    triggerArrays[10].SetActive(true);
                    ++triggers;
                    break;
                case 10:
                    triggerArrays[10].SetActive(false);
                    bathSound.Play();
                    triggerArrays[11].SetActive(true);
                    ++triggers;
                    break;
                case 11:
                    TvSound.Play();
                    triggerArrays[11].SetActive(false);
                    triggerArrays[12].SetActive(true);
                    ++triggers;
                    break;
                case 12:
                    DoorAnim.SetTrigger("CloseDoor");
                    doorCloseSound.Play();
                    doorCollide.SetActive(true);
                    triggerArrays[12].SetActive(false);
                    triggerArrays[13].SetActive(true);
                    ++triggers;
                    break;
                case 13:
                    lockSound.Play();
                    triggerArrays[13].SetActive(false);
                    triggerArrays[14].SetActive(true);
                    ++triggers;
                    break;
                case 14:
                    lockSound.Play();
                    triggerArrays[14].SetActive(false);
                    triggerArrays[15].SetActive(true);
                    ++triggers;
                    break;
                case 15:
                    lockSound.Play();
                    // LoadScene completes on the next frame, so the lines below and the hint and
                    // OCD updates still run.
                    SceneManager.LoadScene(3);
                    triggerArrays[15].SetActive(false);
                    triggerArrays[16].SetActive(true);
                    ++triggers;
                    break;
            }
            // triggers has already advanced, so this shows the hint for the next step.
            script.SelectHint(triggers);
            DeacreaseOCD();
        }
    }

    void DeacreaseOCD()
    {
        // Lowers by 0.5, floored at 0: 0.7 becomes 0.2, 0.3 becomes 0.
        if (slider.value < 0.5f)
        {
            slider.value = 0;
        }
        else
        {
            slider.value -= 0.5f;
        }
    }
}
