using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Starts the game by loading the "Cutscene" scene, which must be in the build settings.
        if (Input.GetButtonDown("Submit")) //submit is the "A" button for xbox controller
        {
            SceneManager.LoadScene("Cutscene"); //loads cutscene
        }
    }
}
