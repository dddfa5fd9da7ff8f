/*
 * Fills the OCD slider over time and tints its fill from MinColor to MaxColor by how full it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class OcdBarColorChange : MonoBehaviour
{
    
    private Slider slider;
    public Image Fill;
    public Color MinColor = Color.green;
    public Color MaxColor = Color.red;
    public float duration = 33.0f;
    
    void Awake()
    {
        slider = gameObject.GetComponent<Slider>();
        slider.value = 0;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateBar(slider.value);

        // Rises 1/duration per second; with duration 33, one full unit takes 33 seconds.
        slider.value += (Time.deltaTime / duration);
    }

    public void UpdateBar(float val) {
        if (slider.value != slider.maxValue) {
            Fill.color = Color.Lerp(MinColor, MaxColor, val / slider.maxValue);
        }
    }
   

}
