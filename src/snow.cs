using UnityEngine;
using UnityEngine.UI;

public class snow : MonoBehaviour
{
    private RawImage img;
    private float speed;

    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update()
    {
        // The UV window shifts by 0.001 per frame, which scrolls the texture vertically.
        speed += 0.001f;
        img.uvRect = new Rect(0, speed, 1f, 1f);
    }
}
