/*
 * Drives the pause screen once GamePaused is set: while paused it holds time at zero, shows one of
 * four panels chosen by currentMenu (1 main, 2 options, 3 controls, 4 credits) and, on the main
 * panel, highlights one of seven buttons chosen by optionSelected. Submit on the main panel runs
 * the highlighted action; on any other panel it returns to the main one, rewinding the credits
 * first. A Pause press or the Resume button clears the state through Resume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    
    public bool GamePaused; //Is game paused?
    
    public GameObject Pause; //Pause Menu in the scene
    
    public GameObject MainUI;
    public GameObject Options; //OptionMenu in the scene
    public GameObject Controls;
    public GameObject Credits;

    public GameObject ResumeB; //Resume Button in the Pause menu
    public GameObject RestartB;
    public GameObject OptionsB; //Options Button in the Pause Menu
    public GameObject ControlsB;
    public GameObject CreditsB;
    public GameObject MainMenuB; //Main Menu Button in the Pause Menu
    public GameObject ExitB; //Exit Button in the Pause Menu

    
    public Sprite ButtonResume;
    public Sprite ButtonResumeSelected;
    public Sprite ButtonRestart;
    public Sprite ButtonRestartSelected;
    public Sprite ButtonOptions;
    public Sprite ButtonOptionsSelected;
    public Sprite ButtonControls;
    public Sprite ButtonControlsSelected;
    public Sprite ButtonCredits;
    public Sprite ButtonCreditsSelected;
    public Sprite ButtonMainMenu;
    public Sprite ButtonMainMenuSelected;
    public Sprite ButtonExit;
    public Sprite ButtonExitSelected;

    private int optionSelected;
    private int currentMenu;
    /// <summary>
    /// Unscaled seconds since the last resume; counting stops once it passes 0.25.
    /// </summary>
    private float waitTime;
    /// <summary>
    /// Unscaled seconds since the last menu step; a step needs 0.25.
    /// </summary>
    private float controllerDelay;

    // Start is called before the first frame update
    void Start()
    {
        optionSelected = 1;
        GamePaused = false;
        Pause.SetActive(false);
        waitTime = 0f;
        currentMenu = 1;
        controllerDelay = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // The 0.25 second wait after resuming stops the same press from reopening and closing at
        // once; PlayerController sets GamePaused to true on a pause press.
        if (Input.GetButtonDown("Pause") && GamePaused == true && waitTime >= 0.25f)
        {
            // Resetting here makes the next pause open on Resume; choosing Resume with Submit
            // already leaves it at 1.
            optionSelected = 1;
            Resume();
        }

        // Checked after the resume test, so the frame that resumes draws nothing and reads no
        // Submit.
        if(GamePaused == true)
        {
            
            Time.timeScale = 0f;
            DrawUI();
            // Only one branch runs per press, so when OptionHandler opens a subpanel the same
            // press cannot go on to close it again.
            if (Input.GetButtonDown("Submit") && currentMenu == 1)
            {
                OptionHandler();
            }
            else if(Input.GetButtonDown("Submit") && currentMenu == 4)
            {
                // Rewinds the credits to their start of -10 and restores their speed of 2 before
                // leaving the panel.
                GameObject.Find("CreditText").GetComponent<CreditScroll>().setCurrent(GameObject.Find("CreditText").GetComponent<CreditScroll>().getStart());
                GameObject.Find("CreditText").GetComponent<CreditScroll>().fixSpeed();
                currentMenu = 1;
            }
            else if (Input.GetButtonDown("Submit") && currentMenu != 1)
            {
                
                currentMenu = 1;
            }
        }
        
        // Navigation runs paused or not and on every panel, so optionSelected may hold any value
        // when the main panel next draws; DrawUI folds it back into 1 to 7.
        if (Input.GetAxis("Vertical") < 0 && controllerDelay >= 0.25f)
        {
            controllerDelay = 0;
            optionSelected++;
        }
        else if (Input.GetAxis("Vertical") > 0 && controllerDelay >= 0.25f)
        {
            controllerDelay = 0;
            optionSelected--;
        }
        if (waitTime < 0.25f)
        {
            waitTime += Time.unscaledDeltaTime;
        }
        if (controllerDelay < 1f)
        {
            controllerDelay += Time.unscaledDeltaTime;
        }
    }

    void Resume()
    {
        
        GamePaused = false;
        // Returning to panel 1 makes the next pause open on the main buttons.
        Pause.SetActive(false);
        Time.timeScale = 1f;
        waitTime = 0f;
        currentMenu = 1;
    }

    //Pause Buttons
    private void DrawUI()
    {
        switch (currentMenu)
        {
            case 1:
                MainUI.SetActive(true);
                Options.SetActive(false);
                Controls.SetActive(false);
                Credits.SetActive(false);
                ResumeB.GetComponent<Image>().sprite = ButtonResume;
                RestartB.GetComponent<Image>().sprite = ButtonRestart;
                OptionsB.GetComponent<Image>().sprite = ButtonOptions;
                ControlsB.GetComponent<Image>().sprite = ButtonControls;
                CreditsB.GetComponent<Image>().sprite = ButtonCredits;
                MainMenuB.GetComponent<Image>().sprite = ButtonMainMenu;
                ExitB.GetComponent<Image>().sprite = ButtonExit;
                // Every button is reset first, then one is highlighted. 0 wraps to 7, and 8 or any
                // other stray value to 1, with no highlight on that frame.
                switch (optionSelected)
                {
                    case 1:
                        ResumeB.GetComponent<Image>().sprite = ButtonResumeSelected;
                        break;
                    case 2:
                        RestartB.GetComponent<Image>().sprite = ButtonRestartSelected;
                        break;
                    case 3:
                        OptionsB.GetComponent<Image>().sprite = ButtonOptionsSelected;
                        break;
                    case 4:
                        ControlsB.GetComponent<Image>().sprite = ButtonControlsSelected;
                        break;
                    case 5:
                        CreditsB.GetComponent<Image>().sprite = ButtonCreditsSelected;
                        break;
                    case 6:
                        MainMenuB.GetComponent<Image>().sprite = ButtonMainMenuSelected;
                        break;
                    case 7:
                        ExitB.GetComponent<Image>().sprite = ButtonExitSelected;
                        break;
                    case 0:
                        optionSelected = 7;
                        break;
                    case 8:
                        optionSelected = 1;
                        break;
                    default:
                        optionSelected = 1;
                        break;
                }
                break;
            // Panels 2 to 4 only toggle which panel is visible; no button is highlighted on them.
            case 2:
                MainUI.SetActive(false);
                Options.SetActive(true);
                Controls.SetActive(false);
                Credits.SetActive(false);
                break;
            case 3:
                MainUI.SetActive(false);
                Options.SetActive(false);
                Controls.SetActive(true);
                Credits.SetActive(false);
                break;
            case 4:
                MainUI.SetActive(false);
                Options.SetActive(false);
                Controls.SetActive(false);
                Credits.SetActive(true);
                break;
        }
        
    }

    /// <summary>
    /// Choices 3, 4 and 5 open the options, controls and credits panels; 2 and 6 restore time scale
    /// before loading because it persists across scene loads; any other value does nothing.
    /// </summary>
    private void OptionHandler()
    {
        switch (optionSelected)
        {
            case 1:
                Resume();
                break;
            case 2:
                Time.timeScale = 1;
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case 3:
                currentMenu = 2;
                break;
            case 4:
                currentMenu = 3;
                break;
            case 5:
                currentMenu = 4;
                break;
            case 6:
                Time.timeScale = 1;
                SceneManager.LoadScene("Main_Menu");
                break;
            case 7:
                // Application.Quit has no effect when running inside the Unity editor.
                Application.Quit();
                break;
            default:
                break;
        }
      
    }

}
