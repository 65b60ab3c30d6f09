/*
 * Runs a three-button game-over menu: each frame it holds time at zero, redraws the buttons with
 * the chosen one highlighted, moves the choice with the vertical axis and acts on Submit. Choices
 * 1, 2 and 3 restart the current scene, load "Main_Menu" or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeathMenu : MonoBehaviour
{
    
    public GameObject Menu; //Death Menu in the scene
    public GameObject RestartB;
    public GameObject MainMenuB;
    public GameObject ExitB;
    
    public Sprite ButtonRestart;
    public Sprite ButtonRestartSelected;
    public Sprite ButtonMainMenu;
    public Sprite ButtonMainMenuSelected;
    public Sprite ButtonExit;
    public Sprite ButtonExitSelected;

    private int optionSelected;
    private float waitTime;
    /// <summary>
    /// Unscaled seconds since the last menu step; a step needs 0.25, and counting stops once it
    /// reaches 1.
    /// </summary>
    private float controllerDelay;

    // Start is called before the first frame update
    void Start()
    {
        optionSelected = 1;
        waitTime = 0f;
        controllerDelay = 0f;
        Menu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Time is frozen here, so the timers below advance with unscaled delta time.
        Time.timeScale = 0f;
        DrawUI();
        if (Input.GetButtonDown("Submit"))
        {
            OptionHandler();
        }
        // Down (negative axis) moves to the next option and up to the previous one; DrawUI wraps
        // the result on the next frame.
        if(Input.GetAxis("Vertical") < 0 && controllerDelay >= 0.25f)
        {
            controllerDelay = 0;
            optionSelected++;
        }
        else if(Input.GetAxis("Vertical") > 0 && controllerDelay >= 0.25f)
        {
            controllerDelay = 0;
            optionSelected--;
        }
        if(waitTime < 0.25f)
        {
            waitTime += Time.unscaledDeltaTime;
        }
        if (controllerDelay < 1f)
        {
            controllerDelay += Time.unscaledDeltaTime;
        }
    }

    private void DrawUI()
    {
        
        RestartB.GetComponent<Image>().sprite = ButtonRestart;
        MainMenuB.GetComponent<Image>().sprite = ButtonMainMenu;
        ExitB.GetComponent<Image>().sprite = ButtonExit;
        
            // All three sprites are reset first, then one is highlighted. Out-of-range values are
            // folded back, 0 to 3 and 4 or anything else to 1, and that frame shows no highlight;
            // the next frame does.
            switch (optionSelected)
            {
                case 1:
                    
                    RestartB.GetComponent<Image>().sprite = ButtonRestartSelected;
                    break;
                case 2:
                    
                    MainMenuB.GetComponent<Image>().sprite = ButtonMainMenuSelected;
                    break;
                case 3:
                    
                    ExitB.GetComponent<Image>().sprite = ButtonExitSelected;
                    break;
                case 0:
                    optionSelected = 3;
                    break;
                case 4:
                    optionSelected = 1;
                    break;
                default:
                    optionSelected = 1;
                    break;
            }
        
    }

    private void OptionHandler()
    {
        switch (optionSelected)
        {
            case 1:
                // Time scale is global and survives a scene load, so it is set back to 1 first or
                // the reloaded scene would start frozen.
                Time.timeScale = 1;
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case 2:
                Time.timeScale = 1;
                SceneManager.LoadScene("Main_Menu");
                break;
            case 3:
                Application.Quit();
                break;
            default:
                Application.Quit();
                break;
        }

    }
    
}
