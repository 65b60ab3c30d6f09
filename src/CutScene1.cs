/*
 * Plays the opening sequence in FixedUpdate as a phase machine: it moves this object forward along
 * z and swaps the narration text as z crosses set one-unit bands, then tilts it (phase 1), lowers
 * the object named "Player" to the ground while tilting back (phase 2), and loads "Test_Area"
 * (phase 3). Phases only move forward, each one set when the step before it finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CutScene1 : MonoBehaviour
{
    int cutscenePhase;
    float updateRotation;
    public Text scenetext;
    // Start is called before the first frame update
    void Start()
    {
        cutscenePhase = 0;
        updateRotation = -4;
        scenetext.text = "A ye old, old time ago in a land fareth away";
    }

    void FixedUpdate()
    {
        if (transform.position.z < 60)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.1f);
        }
        else
        {
            // The phase check keeps reaching z 60 from pushing a later phase back to 1.
            if (cutscenePhase == 0) cutscenePhase = 1;
        }
        print(transform.position.z);
        // At 0.1 per step, z stays in each band for about ten steps; the text is rewritten on each
        // of them and stays until the next band.
        if (transform.position.z > -20 && transform.position.z < -19)
        {
            scenetext.text = "All was well in the place where people live";
        }
        if (transform.position.z > 11 && transform.position.z < 12)
        {
            scenetext.text = "A nefarious necromancer threatened the sanctity of the land";
        }
        if (transform.position.z > 42 && transform.position.z < 43)
        {
            scenetext.text = "All seemed lost, until...";
        }
        if (cutscenePhase == 1)
        {
            transform.rotation = Quaternion.Euler(transform.rotation.x + updateRotation, 0, 0);
            updateRotation = updateRotation - 4;
            print(updateRotation);
            // updateRotation is applied and then lowered by 4, so the tilts use -4 through -56, 14
            // steps, before it reaches -60.
            if (updateRotation == -60)
            {
                cutscenePhase = 2;
            }
        }
        if (cutscenePhase == 2)
        {
            if (GameObject.Find("Player").transform.position.y > 1)
            {
                GameObject.Find("Player").transform.position = new Vector3(GameObject.Find("Player").transform.position.x, GameObject.Find("Player").transform.position.y - 1, GameObject.Find("Player").transform.position.z);
            }
            else
            {
                GameObject.Find("Player").transform.position = new Vector3(GameObject.Find("Player").transform.position.x, 0.25f, GameObject.Find("Player").transform.position.z);
                cutscenePhase = 3;
            }
            // Tilting back adds 1 per step from -60 and stops once the value reaches 0.
            if (GameObject.Find("Player").transform.position.y < 60 && !updateRotation.Equals(0))
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + updateRotation, 0, 0);
                updateRotation = updateRotation + 1;
            }
        }
        // This check follows phase 2 in the same step, so the scene loads on the step the player
        // is set to 0.25.
        if (cutscenePhase == 3)
        {
            SceneManager.LoadScene("Test_Area");
        }
    }

    // Submit skips the cutscene at any phase; it is read each frame, as a press lasts one frame.
    void Update()
    {
        if (Input.GetButtonDown("Submit"))
        {
            SceneManager.LoadScene("Test_Area");
        }
    }
}
