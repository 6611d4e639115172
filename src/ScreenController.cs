/*
 * Switches between the BaseScreen objects in screens by matching GameObject names, keeping a stack
 * so overlay screens can be closed back to the one beneath. ShowScreen hides and clears the whole
 * stack and activates one screen, ShowScreenOver pushes onto it, and HideCurrentScreen pops back.
 * Instance and the 60 fps target are set in Awake, and the menu screen is shown on Start and again
 * whenever the component is re-enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenController : MonoBehaviour {

    private bool isCreated = false;
    private bool allowToStart = false;

    public AudioSource audioSource;
    public Toast toast;

    public Stack<BaseScreen> screenStack = new Stack<BaseScreen>();
    private static ScreenController _instance;
    public BaseScreen[] screens;

    public GameObject blocker;

	void Awake()
	{
        _instance = this;
        Application.targetFrameRate = 60;
	}

    public static ScreenController Instance {
        get
        {
            return _instance;
        }
    }

    void Start()
	{
        PlayerPrefsHelper.SetupConfig();
        allowToStart = true;
        ShowScreen("MenuScreen");
	}

    /// <summary>
    /// OnEnable also runs before Start on first activation; allowToStart is still false then, so
    /// startup shows the menu once.
    /// </summary>
    public void OnEnable() {
        Debug.Log("enable");
        if (allowToStart)
        {
            ShowScreen("MenuScreen");
        }
    }

    public void OnDisable()
    {
        Debug.Log("disable");
        if (isCreated)
        {
            allowToStart = true;
        }
    }

    public void ShowScreen(string screenName)
    {
        ShowScreen(screenName, null);
    }

    public void ShowScreen(string screenName, Bundle bundle)
    {
       
        foreach (var screen in screenStack)
        {
            screen.OnHideScreen();
        }
        screenStack.Clear();

        for (int i = 0; i < screens.Length; i++)
        {
            // Every screen whose name matches is activated and pushed, and each non-matching
            // active screen is deactivated.
            if (screens[i].gameObject.name.Equals(screenName))
            {
                screens[i].gameObject.SetActive(true);
                screens[i].OnStartScreen(bundle);
                screenStack.Push(screens[i]);
            }
            else
            {
                if (screens[i].gameObject.activeSelf)
                {
                    screens[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void ShowScreenOver(string screenName)
    {
        ShowScreenOver(screenName, null);
    }

    public void ShowScreenOver(string screenName, Bundle bundle)
    {
        // Requires at least one screen on the stack, since Stack.Peek throws
        // InvalidOperationException when empty.
        if (screenStack.Peek().gameObject.activeSelf)
        {
            screenStack.Peek().OnHideScreen();
            screenStack.Peek().gameObject.SetActive(false);
        }

        for (int i = 0; i < screens.Length; i++)
        {
            if (screens[i].gameObject.name.Equals(screenName))
            {
                screens[i].gameObject.SetActive(true);
                screenStack.Push(screens[i]);
                screens[i].OnStartScreen(bundle);
            }
        }
    }

    public void HideCurrentScreen() {
        HideCurrentScreen(null);
    }

	public void HideCurrentScreen(Bundle bundle)
	{
		// The bottom screen is never popped here, so the stack keeps at least one entry; the
		// revealed screen receives bundle through OnStartScreen.
		if (screenStack.Count > 1 && screenStack.Peek().gameObject.activeSelf)
		{
			screenStack.Peek().gameObject.SetActive(false);
		}

		if (screenStack.Count > 1)
		{
            screenStack.Pop();

			screenStack.Peek().gameObject.SetActive(true); 
			screenStack.Peek().OnStartScreen(bundle);
		}
		else
		{
			Debug.Log("BaseScreen: only one screen in stack");
		}
	}

    public string GetCurrentScreenName() { 
        return screenStack.Peek().name;
    }
}
