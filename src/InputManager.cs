/*
 * Turns touches, keys and mouse clicks into boxing commands for the game manager or the tutorial,
 * picking the handler from the current game state. Update checks the back key first, then, while
 * input is enabled, handles keyboard buttons and mouse clicks. LateUpdate handles touches only
 * while input is enabled and usingTouches is set. The touch handlers share _touchPositions, which
 * records where each finger went down so that its release can be measured as a tap or a slide.
 * Awake sets the tap threshold and the left/right screen split that these gestures are judged
 * against.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputManager : MonoBehaviour {

/// <summary>
/// singleton
/// </summary>
	public static InputManager instance;
	
	/// <summary>
	/// base rotaion data
	/// </summary>
	protected Vector3 _lastMousePos;
	protected Vector3 _baseArrowRot;
	
	protected bool _inputEnabled;
	protected bool _ignoreTouches;
	
	protected Vector3 _aimDir = new Vector3(0.0F, 0.0F, 1.0F);
	protected Vector3 _baseAccelDir = new Vector3(-1.0F, 0.0F, -1.5F);
	protected Vector3 _accelDir = new Vector3(-1.0F, 0.0F, 0.0F);
	
	public Vector3 aimDir {
		get {return _aimDir;}
	}
	
	public bool inputEnabled {
		get {return _inputEnabled;}
		set {_inputEnabled = value;}
	}
	
	protected bool _usingTouches = true;
	public bool usingTouches {
		get {return _usingTouches;}
		set {_usingTouches = value;}
	}
	
	/// <summary>
	/// attributes for the "thumb" like D-pad
	/// </summary>
	protected float THUMB_PIXEL_SIZE = 64.0F;
	/// <summary>
	/// end
	/// </summary>
	
	/// <summary>
	/// attributes for the advanced input system for iOS.
	/// </summary>
	protected Hashtable	_touchPositions = new Hashtable();
	/// <summary>
	/// Holds a squared pixel length once Awake runs, so it can be compared directly with a squared
	/// slide magnitude.
	/// </summary>
	protected float		_slideLength = 32.0F;
	public float _slideSensitivity = 1.0F;
	public float _uppercutAngle = 0.6F;
	protected Vector2	_slideDir = new Vector2(0.0F, 0.0F);
	protected float		_verticalCenter;
	/// <summary>
	/// end
	/// </summary>
	
	
	protected bool _multiTouched;
	protected void Awake() {
		instance = this;
		
		_baseAccelDir.Normalize();
		
		// Half of the longer side of the screen resolution splits taps into left and right. For a
		// 1920 by 1080 resolution the split is at x = 960.
		float longerSide	= Mathf.Max(Screen.currentResolution.width, Screen.currentResolution.height);
		_verticalCenter		= longerSide * 0.5F;
		// With the defaults, 64 pixels times sensitivity 1.0 gives 64, which is squared to 4096. A
		// release closer than 64 pixels to its start therefore counts as a tap.
		_slideLength		= THUMB_PIXEL_SIZE * _slideSensitivity;
		_slideLength		*= _slideLength;
	}

	// Use this for initialization
	protected void Start () {
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.Android) {
			_usingTouches = true;
		}
	}
	
	/// <summary>
	/// Drops all recorded touch starts, so a touch that is already down ends with no start and
	/// yields no action.
	/// </summary>
	public void ResetTouches() {
		_touchPositions.Clear();
	}

	protected bool _inputEnabledWeeving = true;
	protected ArrayList	_ignoreKeyList = new ArrayList();
	public void AddIgnoreKey(string key) {
		_ignoreKeyList.Add(key);
	}
	
	public void ClearIgnoreKey() {
		_ignoreKeyList.Clear();
	}
	
	/// <summary>
	/// The first touch that ends this frame triggers the ceremony once, however many fingers lift
	/// together.
	/// </summary>
	protected void AnalyzeTouchesInWonGame() {
		if (0 == Input.touchCount) {
			return;
		}
		
		foreach (Touch touch in Input.touches) {
			if (TouchPhase.Ended == touch.phase) {
				GameManager.instance.DoCeremony();
				break;
			}
		}
	}
	
	protected float _lastAccelWeeving;
	/// <summary>
	/// The first touch that ends this frame calls DoProvoke once, however many fingers lift
	/// together.
	/// </summary>
	protected void AnalyzeTouchesInWinning() {
		if (0 == Input.touchCount) {
			return;
		}
		
		foreach (Touch touch in Input.touches) {
			if (TouchPhase.Ended == touch.phase) {
				GameManager.instance.DoProvoke();
				break;
			}
		}
	}
	
	/// <summary>
	/// Classifies gestures the same way as the fighting handler, but reports the result to the
	/// tutorial every frame. It sends IDLE when nothing was recognised or the player is guarding.
	/// </summary>
	protected void AnalyzeTouchesInTutorial() {
		Athlete.NewActionID	actionID	= Athlete.NewActionID.IDLE;
		int numTouches					= Input.touchCount;
										
		bool isGuard					= GameManager.instance.player.CheckState(Athlete.StateID.GUARD);
		
		if (!isGuard && numTouches != 0) {
			bool attackEnabled			= false;
			
			// Only the first touch ending in a frame is classified. The flag is set before the
			// start lookup, so an ended touch with no recorded start still uses up that frame's
			// chance.
			foreach (Touch touch in Input.touches) {
				if (TouchPhase.Began == touch.phase) {
					_touchPositions[touch.fingerId] = touch.position;
				}
				
				else if (TouchPhase.Ended == touch.phase && !attackEnabled) {
					attackEnabled		= true;
					
					if (!_touchPositions.ContainsKey(touch.fingerId)) {
						continue;
					}
					
					object data			= _touchPositions[touch.fingerId];
					if (null == data) {
						continue;
					}
					
					Vector2 touchPosition = (Vector2)data;
					_slideDir			= touch.position - touchPosition;
					
					float sqrMagS		= _slideDir.SqrMagnitude();
					// Example: a touch from (100, 200) to (130, 210) gives 30² + 10² = 1000, which
					// is below 4096, so it is a jab. The side of the jab is set by the release x.
					if (sqrMagS < _slideLength) {
						actionID		= touch.position.x < _verticalCenter ? Athlete.NewActionID.JAB_L : Athlete.NewActionID.JAB_R;
					}
					
					else {
						// Example: a slide of (100, 20) normalises to about (0.98, 0.20). Since
						// |y| < 0.6 it is a hook, and x > 0 picks HOOK_L. A slide of (30, 90)
						// gives |y| of about 0.95, which makes an uppercut.
						_slideDir.Normalize();
						if (Mathf.Abs(_slideDir.y) < _uppercutAngle) {
							actionID	= _slideDir.x > 0.0F ? Athlete.NewActionID.HOOK_L : Athlete.NewActionID.HOOK_R;
						}
						else {
							actionID	= _slideDir.x > 0.0F ? Athlete.NewActionID.UPPER_L : Athlete.NewActionID.UPPER_R;
						}
					}
					
					_touchPositions.Remove(touch.fingerId);
				}
				
			}
			
			// Two or more fingers on screen with no release classified this frame means guard.
			if (2 <= numTouches && !attackEnabled) {
				actionID = Athlete.NewActionID.GUARD;
			}
		}
		
		Tutorial.Instance.OnUserCommand(actionID);
	}
	
	/// <summary>
	/// While the player is guarding, releases are ignored and the guard is dropped only once every
	/// finger is off the screen. Otherwise a release becomes an attack, and holding two fingers
	/// starts a guard.
	/// </summary>
	protected void AnalyzeTouchesInFighting() {
		int numTouches					= Input.touchCount;
		
		bool isGuard					= GameManager.instance.player.CheckState(Athlete.StateID.GUARD);
		
		if (isGuard) {
			if (0 == numTouches) {
				GameManager.instance.DoRelax();
			}
		}
		
		else if (numTouches != 0) {
			bool attackEnabled			= false;
			
			foreach (Touch touch in Input.touches) {
				if (TouchPhase.Began == touch.phase) {
					_touchPositions[touch.fingerId] = touch.position;
				}
				
				else if (TouchPhase.Ended == touch.phase && !attackEnabled) {
					attackEnabled		= true;
					Athlete.NewActionID		actionID		= Athlete.NewActionID.IDLE;
					
					if (!_touchPositions.ContainsKey(touch.fingerId)) {
						continue;
					}
					
					object data			= _touchPositions[touch.fingerId];
					if (null == data) {
						continue;
					}
					
					Vector2 touchPosition = (Vector2)data;
					_slideDir			= touch.position - touchPosition;
					
					float sqrMagS		= _slideDir.SqrMagnitude();
					if (sqrMagS < _slideLength) {
						actionID = touch.position.x < _verticalCenter ? Athlete.NewActionID.JAB_L : Athlete.NewActionID.JAB_R;
					}
					
					else {
						_slideDir.Normalize();
						if (Mathf.Abs(_slideDir.y) < _uppercutAngle) {
							actionID	= _slideDir.x > 0.0F ? Athlete.NewActionID.HOOK_L : Athlete.NewActionID.HOOK_R;
						}
						else {
							actionID	= _slideDir.x > 0.0F ? Athlete.NewActionID.UPPER_L : Athlete.NewActionID.UPPER_R;
						}
					}
					
					if(Athlete.NewActionID.IDLE != actionID) {
						GameManager.instance.DoAttack(actionID);
					}
					

					
					_touchPositions.Remove(touch.fingerId);
				}
				
			}
			
			if (2 <= numTouches && !attackEnabled) {
				GameManager.instance.DoGuard();
			}
		}
	}
	
	protected void LateUpdate() {
		// Touches are skipped while a keyboard guard is held, because usingTouches is cleared
		// then.
		if (!_inputEnabled || !_usingTouches) {
			return;
		}
		
		// Each state gets its own handler, and any other state ignores touches.
		GameManager.GameStateID stateID = (GameManager.GameStateID)GameManager.instance.stateMachine.CurState.ID;
		switch (stateID) {
		case GameManager.GameStateID.TUTORIAL:
			AnalyzeTouchesInTutorial();
			break;
		case GameManager.GameStateID.FIGHTING:
			AnalyzeTouchesInFighting();
			break;
		case GameManager.GameStateID.WAITING:
			AnalyzeTouchesInWinning();
			break;
		case GameManager.GameStateID.GAME_WIN:
			AnalyzeTouchesInWonGame();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Builds one command per frame from buttons. Guard acts on press, while weaving and attacks
	/// act on release. A release later in the chain replaces a guard press in the same frame. For
	/// attacks, the axis sign at release picks the side, with negative meaning left.
	/// </summary>
	protected	void AnaylizeKeyboardInputsInTutorial() {
		Athlete.NewActionID actionID		= Athlete.NewActionID.IDLE;
		if (Input.GetButtonDown("Guard")) {
			actionID						= Athlete.NewActionID.GUARD;
		}
		
		if (Input.GetButtonUp("WeevingLeft")) {
			actionID						= Athlete.NewActionID.WEAVING_R;
		}
		else if (Input.GetButtonUp("WeevingRight")) {
			actionID						= Athlete.NewActionID.WEAVING_L;
		}
		
		else if (Input.GetButtonUp("PlayerJab")) {
			bool left						= Input.GetAxis("PlayerJab") < 0.0F;
			actionID						= left ? Athlete.NewActionID.JAB_L : Athlete.NewActionID.JAB_R;
			
		}
		else if (Input.GetButtonUp("PlayerHook")) {
			bool left						= Input.GetAxis("PlayerHook") < 0.0F;
			actionID						= left ? Athlete.NewActionID.HOOK_L : Athlete.NewActionID.HOOK_R;
		}
		
		else if (Input.GetButtonUp("PlayerUppercut")) {
			bool left						= Input.GetAxis("PlayerUppercut") < 0.0F;
			actionID						= left ? Athlete.NewActionID.UPPER_L : Athlete.NewActionID.UPPER_R;
		}
		
		else if (Input.GetButtonUp("PlayerMegaPunch")) {
			actionID						= Athlete.NewActionID.MEGAPUNCH;
		}
		
		Tutorial.Instance.OnUserCommand(actionID);
	}
	
	/// <summary>
	/// Mouse clicks take the place of taps in the waiting and win states.
	/// </summary>
	protected	void AnaylizeKeyboardInputs() {
		switch (GameManager.instance.curStateID) {
		case GameManager.GameStateID.WAITING:
			if (Input.GetMouseButtonDown(0)) {
				GameManager.instance.DoProvoke();
			}
			break;
		case GameManager.GameStateID.GAME_WIN:
			if (Input.GetMouseButtonDown(0)) {
				GameManager.instance.DoCeremony();
			}
			break;
		case GameManager.GameStateID.TUTORIAL:
			AnaylizeKeyboardInputsInTutorial();
			break;
		case GameManager.GameStateID.FIGHTING:
			// Clearing usingTouches stops the touch handler. Otherwise it would see a guarding
			// player with no touches and relax the guard on the next frame. Releasing the key
			// turns touch input back on.
			if (Input.GetButtonDown("Guard")) {
				GameManager.instance.DoGuard();
				usingTouches = false;
			}
			else if (Input.GetButtonUp("Guard")) {
				// Relax is requested only while the player is still in the guard state.
				bool isGuard	= GameManager.instance.player.CheckState(Athlete.StateID.GUARD);
				if (isGuard) {
					GameManager.instance.DoRelax();
				}
				usingTouches = true;
			}
			else if (Input.GetButtonUp("WeevingLeft")) {
				GameManager.instance.DoWeaving(false);
				
			}
			else if (Input.GetButtonUp("WeevingRight")) {
				GameManager.instance.DoWeaving(true);
			}
			
			else if (Input.GetButtonUp("PlayerJab")) {
				bool left						= Input.GetAxis("PlayerJab") < 0.0F;
				Athlete.NewActionID actionID	= left ? Athlete.NewActionID.JAB_L : Athlete.NewActionID.JAB_R;
				GameManager.instance.DoAttack(actionID);
			}
			else if (Input.GetButtonUp("PlayerHook")) {
				bool left						= Input.GetAxis("PlayerHook") < 0.0F;
				Athlete.NewActionID actionID	= left ? Athlete.NewActionID.HOOK_L : Athlete.NewActionID.HOOK_R;
				GameManager.instance.DoAttack(actionID);
			}
			
			else if (Input.GetButtonUp("PlayerUppercut")) {
				bool left						= Input.GetAxis("PlayerUppercut") < 0.0F;
				Athlete.NewActionID actionID	= left ? Athlete.NewActionID.UPPER_L : Athlete.NewActionID.UPPER_R;
				GameManager.instance.DoAttack(actionID);
			}
			
			else if (Input.GetButtonUp("PlayerMegaPunch")) {
				GameManager.instance.DoMegaPunch();
			}
			break;
		default:
			break;
		}
	}
	
	// Update is called once per frame
	protected void Update () {
		// The back key is checked before the enabled flag, so it works even while input is
		// disabled. It also ends keyboard handling for that frame.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) {
			GUIEventHandler.instance.OnBackButton();
			return;
		}
		
		if (!_inputEnabled) {
			return;
		}
		AnaylizeKeyboardInputs();
	}
	
	public void ResetAimDir() {
	}

	protected void RotateArrowAndCamera(float rotX, float rotY, Vector3 baseRot) {
	}
}
