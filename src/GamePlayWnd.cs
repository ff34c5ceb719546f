/*
 * Drives the in-game HUD: the start countdown, timer, score, star indicator, pursuit sliders and
 * warnings, throttle slider, and reverse, brake, drop and pause buttons. Other scripts reach it
 * through the static Instance set in Awake and call its show/hide and setter methods; most setters
 * check their inspector reference and log an error instead of throwing when it is missing. Input
 * goes the other way: the throttle slider, reverse and brake handlers write to ControlManager,
 * drop goes to CtrlPlayerDrop, and pause goes to PauseGame and WndCtrl. RefreshValues resets
 * per-session state, and the brake buttons hide after a delay that showing them again cancels.
 */
using UnityEngine;
using System.Collections;

public class GamePlayWnd : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points at the last GamePlayWnd that woke.
    /// </summary>
    public static GamePlayWnd Instance;

	/// <summary>
	/// Written only by OnClickedReverse, as the inverse of ControlManager's forward-gear flag after
	/// the toggle.
	/// </summary>
	private bool isReversed;

    public GameObject RootOfBrakesObj;
    public GameObject RootOfReverseObj;

    public UISprite SpriteReverseOFF;
    public UISprite SpriteReverseON;

    public GameObject JoystickRootObj;

    //catched star
    public GameObject CathedStarObj;

    //warning timer
    public GameObject RedWarningTimerObj;

    public UILabel TimerValueLabel;

    public UISlider SpeedUpSlider;
    public GameObject SpeedUpStickRoot;

    [Header("Start counter")]
    public GameObject CounterRoot;

    public UILabel CounterValue;

    public GameObject GOObject;
    public TweenScale GoEffect;
    public TweenScale CounterAddEffect;

    [Header("Drop any Button")]
    public GameObject DropAnyButton;

    [Header("Pursuit UI")]
    public GameObject PursuitRootUI;
    public UISlider RightSliderDistance;
    public UISlider LeftSliderDistance;

    public GameObject WarningRight;
    public GameObject WarningLeft;

    public UILabel PointsValueLabel;

    public void ShowPursuitUI(bool b)
    {
        if (PursuitRootUI)
        {
            PursuitRootUI.SetActive(b);
        }
        else
        {
            Debug.LogError("PursuitRootUI == null");
        }
    }

    /// <summary>
    /// Writes the value straight to the slider; the left and right setters work the same way and
    /// only log when their slider is missing.
    /// </summary>
    public void SetRightSliderVal(float f)
    {
        if (RightSliderDistance)
        {
            RightSliderDistance.value = f;
        }
        else
        {
            Debug.LogError("slider null");
        }
    }

    public void SetLeftSliderVal(float f)
    {
        if (LeftSliderDistance)
        {
            LeftSliderDistance.value = f;
        }
        else
        {
            Debug.LogError("slider null");
        }
    }

    /// <summary>
    /// Unlike the slider setters, both warning toggles do nothing and log nothing when their object
    /// is missing.
    /// </summary>
    public void ShowLeftWarning(bool isshow)
    {
        if (WarningLeft)
        {
            WarningLeft.SetActive(isshow);
        }
    }

    public void ShowRightWarning(bool isshow)
    {
        if (WarningRight)
        {
            WarningRight.SetActive(isshow);
        }
    }

    public void ShowDropButton(bool isShow)
    {
        if (DropAnyButton)
        {
            DropAnyButton.SetActive(isShow);
        }
        else
        {
            Debug.LogError("DropAnyButton == null");
        }
    }

    public void StartCounterRootObjShow()
    {
        if (CounterRoot)
        {
            CounterRoot.SetActive(true);
        }
    }

    public void StartCounterRootObjHide()
    {
        if (CounterRoot)
        {
            CounterRoot.SetActive(false);
        }
    }

    /// <summary>
    /// The label shows the number as is, so 3 displays "3". The pop tween is rewound and re-enabled
    /// on every call, so each new count replays the effect from its start even if the previous one
    /// is still running.
    /// </summary>
    public void SetStartCounterVal(int val)
    {
        if (CounterValue)
        {
            CounterValue.text = val.ToString();
        }
        else
        {
            Debug.LogError("SetStartCounterVal : CounterValue label == null");
        }

        if (CounterAddEffect)
        {
            CounterAddEffect.ResetToBeginning();
            CounterAddEffect.enabled = true;
        }
    }

    /// <summary>
    /// Shows the GO object and replays its scale tween from the beginning; each missing reference
    /// logs its own error.
    /// </summary>
    public void ShowGOcounter()
    {
        if (GOObject)
        {
            GOObject.SetActive(true);
        }
        else
        {
            Debug.LogError("error");
        }

        if (GoEffect)
        {
            GoEffect.ResetToBeginning();
            GoEffect.enabled = true;
        }
        else
        {
            Debug.LogError("error");
        }
    }

    public void HideGOcounter()
    {
        if (GOObject)
        {
            GOObject.SetActive(false);
        }
        else
        {
            Debug.LogError("error");
        }
    }

    /// <summary>
    /// Toggles only the number label, while CounterRoot stays as StartCounterRootObjShow or
    /// StartCounterRootObjHide left it.
    /// </summary>
    public void StartCounterValueShow(bool isShow)
    {
        if (CounterValue)
        {
            CounterValue.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Forwards the slider's current value to ControlManager.SetThortle, so the throttle always
    /// follows the slider.
    /// </summary>
    public void OnSliderValueChange()
    {
        if (SpeedUpSlider)
        {
            ControlManager.Instance.SetThortle(SpeedUpSlider.value);
        }
        else
        {
            Debug.LogError("SpeedUpSlider == null");
        }
    }

    public void SpeedSliderHide()
    {
        if (SpeedUpStickRoot)
        {
            SpeedUpStickRoot.SetActive(false);
        }
    }
    public void SpeedSliderShow()
    {
        if (SpeedUpStickRoot)
        {
            SpeedUpStickRoot.SetActive(true);
        }
    }

    /// <summary>
    /// After setting the slider to 1 it calls OnSliderValueChange itself, so this call pushes the
    /// throttle to ControlManager. If the slider is missing, the forward still runs and logs a
    /// second error.
    /// </summary>
    public void SetSpeedUpMax()
    {
        if (SpeedUpSlider)
        {
            SpeedUpSlider.value = 1.0f;
        }
        else { Debug.LogError("!!!"); }

        OnSliderValueChange();
    }

    public void SetSpeedUpMin()
    {
        if (SpeedUpSlider)
        {
            SpeedUpSlider.value = 0.0f;
        }
        else { Debug.LogError("!!!"); }

        OnSliderValueChange();
    }

    /// <summary>
    /// The red warning is shown for any value up to 59 except 0. For example, 45 or -3 shows it,
    /// while 0 or 60 hides it.
    /// </summary>
    public void SetTimerValue(int val)
    {
        if (TimerValueLabel != null)
        {
            TimerValueLabel.text = val.ToString();
        }
        else
        {
            Debug.LogError("GamePlayWnd : SetTimerValue : TimerValueLabel == null ");
        }

        if (val <= 59 && val != 0)
        {
            if (RedWarningTimerObj)
            {
                RedWarningTimerObj.SetActive(true);
            }
        }
        else
        {
            if (RedWarningTimerObj)
            {
                RedWarningTimerObj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Joystick visibility comes first. The star refresh also re-shows the throttle slider, and the
    /// timer label is reset to "--" until the next SetTimerValue.
    /// </summary>
    public void RefreshValues()
    {
        RefreshNeedShowJoystick();
        RefreshCatchedStar();
        if (TimerValueLabel)
        {
            TimerValueLabel.text = "--";
        }

    }

    public void SetStarCatched(bool val)
    {
        if (CathedStarObj)
        {
            CathedStarObj.SetActive(val);
        }
        else
        {
            Debug.LogError("CathedStarObj == null");
        }
    }

    /// <summary>
    /// With no CtrlGamePlayCatchStar the flag stays false, so the star indicator is hidden. Each
    /// call ends by showing the throttle slider.
    /// </summary>
    private void RefreshCatchedStar()
    {
        bool isCatched = false;

        if (CtrlGamePlayCatchStar.Instance)
        {
            isCatched = CtrlGamePlayCatchStar.Instance.GetStarCatched();
        }
        else
        {
            Debug.LogError("CtrlGamePlayCatchStar.Instance == null");
        }

        if (CathedStarObj)
        {
            CathedStarObj.SetActive(isCatched);
        }
        else
        {
            Debug.LogError("CathedStarObj == null");
        }

        SpeedSliderShow();
    }

    /// <summary>
    /// Only a controls value of 2 hides the joystick. Any other value, or a missing GameData,
    /// leaves it visible.
    /// </summary>
    private void RefreshNeedShowJoystick()
    {
        bool isHideJoystick = false;

        if (GameData.Instance)
        {
            int controls = GameData.Instance.GetControls();

            if (controls == 2)
            {
                isHideJoystick = true;
            }
            else
            {
                isHideJoystick = false;
            }
        }
        else
        {
            Debug.LogError("object message");
            isHideJoystick = false;
        }

        if (JoystickRootObj)
        {
            JoystickRootObj.SetActive(!isHideJoystick);
        }
        else
        {
            Debug.LogError("JoystickRootObj == null");
        }
    }

    /// <summary>
    /// Formats as "current / all", for example 3 and 10 give "3 / 10".
    /// </summary>
    public void SetPointsValue(int valCurrent, int valAll)
    {
        if (PointsValueLabel != null)
        {
            PointsValueLabel.text = valCurrent.ToString() + " / " + valAll.ToString();
        }
        else
        {
            Debug.LogError("GamePlayWnd : PointsValueLabel : PointsValueLabel == null ");
        }
    }

    void Awake()
    {
        Instance = this;
    }

	void Start () {
        if (!RedWarningTimerObj)
        {
            Debug.LogError("RedWarningTimerObj == null");
        }

    }

	/// <summary>
	/// PauseGame.Instance is used without a check, while the pause window is shown only when
	/// WndCtrl exists.
	/// </summary>
	public void OnClickedPause (){
		PauseGame.Instance.PauseDo ();
		if (WndCtrl.Instance != null)
		{
			WndCtrl.Instance.ShowPauseWnd ();
		}
	}

	// Main game wnd

	public void OnClickedReverse()
	{
		// The gear is toggled first and then read back, so the sprites show ON when the resulting
		// gear is not forward.
		ControlManager.Instance.ToggleGear ();
		isReversed = !ControlManager.Instance.IsGearForward;
		RefreshReverseSprites (isReversed);
	}

    public void OnClickedDrop ()
    {
        if (CtrlPlayerDrop.Ins)
        {
            CtrlPlayerDrop.Ins.DropPressed();
        }
    }
	
	/// <summary>
	/// The brake flag stays true from press until OnReleasedBrake clears it.
	/// </summary>
	public void OnPressedBrake()
	{
		ControlManager.Instance.IsBrakeActive = true;
	}

	
	public void OnReleasedBrake()
	{
		ControlManager.Instance.IsBrakeActive = false;
	}

	public void ShowReverce(bool isShow)
	{
		if (RootOfReverseObj != null)
		{
			RootOfReverseObj.SetActive (isShow);
		}
	}
	/// <summary>
	/// StopAllCoroutines cancels a pending HideBrakes, so showing soon after a hide keeps the root
	/// active. It would stop any coroutine on this component, but HideBrakes is the only one this
	/// class starts.
	/// </summary>
	public void ShowBrakes(bool isShow)
	{
		if(RootOfBrakesObj != null && isShow)
		{
			RootOfBrakesObj.SetActive(isShow);
		}

		// Only showing switches the root at once; hiding waits timeToHide seconds before
		// deactivating, through HideBrakeDelayed.
		if(!isShow)
		{
			HideBrakeDelayed();
		}

		if(isShow)
		{
			StopAllCoroutines();
		}
	}

	/// <summary>
	/// Exactly one of the ON/OFF sprite objects is active for a given flag when both exist.
	/// </summary>
	public void RefreshReverseSprites(bool isReverseOn)
	{
		if (SpriteReverseON != null)
		{
			SpriteReverseON.gameObject.SetActive(isReverseOn);
		}
		if (SpriteReverseOFF != null)
		{
			SpriteReverseOFF.gameObject.SetActive(!isReverseOn);
		}
	}

    /// <summary>
    /// Zeroes the slider without calling OnSliderValueChange, so ControlManager's throttle is not
    /// updated here, unlike SetSpeedUpMin. Unity's editor also sends a method named Reset when the
    /// component is reset or added.
    /// </summary>
    public void Reset()
    {
        if (SpeedUpSlider)
        {
            SpeedUpSlider.value = 0.0f;
        }
        else
        {
            Debug.LogError("SpeedUpSlider == null");
        }
    }

    /// <summary>
    /// Delay in seconds before HideBrakes deactivates the brake root.
    /// </summary>
    private float timeToHide = 2.0f;

	/// <summary>
	/// Returns early if the root is already inactive, so no coroutine is started. Each call while
	/// it is active starts its own HideBrakes.
	/// </summary>
	private void HideBrakeDelayed(){
		if(!RootOfBrakesObj.activeSelf)
		{
			return;
		}
		StartCoroutine(HideBrakes());
	}

	private IEnumerator HideBrakes(){
		yield return new WaitForSeconds(timeToHide);
		// The reference is checked again after the wait, because the object may have been
		// destroyed during the two seconds.
		if (RootOfBrakesObj != null)
		{
			RootOfBrakesObj.SetActive(false);
		}
	}
}
