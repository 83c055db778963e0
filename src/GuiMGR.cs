using UnityEngine;


/*
GuiMGR.cs: This script keeps track of the current main state of the menu
*/

public class GuiMGR : MonoBehaviour
{

    public enum MainStates
    {

          START
        , MENU
        , GAME
        , GAMEOVER
        , PAUSE
        , MISSIONCOMPLETE
        , OPTIONS
        , LOAD
        , QUIT
        , WEAPONS
        , LEVELS
        , INFO
        , STORE



    }; // end main states

     /// <summary>
     /// Holds whichever GuiMGR ran Awake last; no duplicate check is made.
     /// </summary>
     private static GuiMGR instance;
    public static GuiMGR Instance { get { return instance; } }
   

    public MainStates mainstate;

    // Use this for initialization
    void Awake()
    {

        instance = this;

    } // end awake()

    void Start()
    {
        
        // Every session begins in START, then moves on to the menu through ShowMenu.
        mainstate = MainStates.START;
        ShowMenu();


    } // end start


    private void ShowMenu()
    {
        mainstate = MainStates.MENU;

    }

    void Update()
    {

    } // end update

        
        



} // end guimgr
