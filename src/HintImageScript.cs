using UnityEngine;
using UnityEngine.UI;

public class HintImageScript : MonoBehaviour
{
    public Sprite[] imageTable;

    // Use this for initialization
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// hint must be a valid index into imageTable, otherwise the lookup throws.
    /// </summary>
    public void SelectHint(int hint)
    {
        Image img = GetComponent<Image>();

        img.sprite = imageTable[hint];
    }
}
