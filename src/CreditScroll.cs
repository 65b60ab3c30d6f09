/*
 * Scrolls this object up two units per frame from -10 until it reaches screen height plus 1210,
 * then wraps back to -10; the pause menu rewinds it and resets its speed through the public
 * methods.
 */
using UnityEngine;

public class CreditScroll : MonoBehaviour
{
    private float startPosition;
    private float currentPosition;
    private float endPosition;
    private float scrollSpeed;
    
    // Start is called before the first frame update
    void Start()
    {
        startPosition = -10f;
        currentPosition = startPosition;
        // On a screen 1080 pixels high the end is 2290.
        endPosition = Screen.height + 1210;
        scrollSpeed = 2f;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, currentPosition, transform.position.z);
        // The step is per frame and not scaled by time, so the text keeps moving while the game is
        // frozen at time scale zero.
        currentPosition += scrollSpeed;
        if (currentPosition >= endPosition)
        {
            currentPosition = startPosition;
        }
    }

    public void setCurrent(float current)
    {
        currentPosition = current;
    }

    public float getCurrent()
    {
        return currentPosition;
    }

    public float getStart()
    {
        return startPosition;
    }

    public void fixSpeed()
    {
        scrollSpeed = 2f;
    }
}
