/*
 * Drives a desktop button's visuals on top of ButtonBase's input handling. Initialize runs once,
 * captures the starting colours and rest position and starts the idle animation at a random
 * offset; each public entry point calls it first if Start has not yet run. Gaining focus can tint
 * the background, slide the button sideways, show a text shadow and pause the idle animation, and
 * losing focus reverses each step. Update eases the position toward whatever target the focus
 * calls set.
 */
using UnityEngine;
public enum ButtonType
{
	ColorChange,
	FocusColorMove
}
public class Button : ButtonBase
{
	public Renderer background;
	public SpriteText text;
	public Animation animation_idle;
	public Animation animation_click;
	public AnimationPlayer animationPlayer_idle;
	public AnimationPlayer animationPlayer_click;
	/// <summary>
	/// Also read by ButtonMobile through SelectColor as its gamepad highlight.
	/// </summary>
	public static Color gamepadFocusColor = new Color(0.46f, 0.57f, 0.08f, 1f);
	public static Color gamepadFocusColorInactive = new Color(0.4627451f, 0.07058824f, 0.007843138f, 1f);
	private Color normalColor;
	private Color focusColor;
	private Color backgroundColor = default(Color);
	private Color textColor = default(Color);
	private bool initialized;
	public ButtonType buttonType;
	public Transform shadow;
	public float focusPositionDeltaX = -10f;
	public Vector2 shadowTranslation = Vector2.zero;
	private bool focusOnce;
	/// <summary>
	/// Where Update is moving the button; needPositionUpdate stays true until it arrives.
	/// </summary>
	protected Vector3 targetPos;
	protected Vector3 normalPos;
	protected Vector3 focusedPos;
	protected bool needPositionUpdate;
	public float selectedHorizontalWidth = 10f;
	protected bool selected;
	protected Vector3 startPosition;
	protected Vector3 selectedPosition;
	protected override void Awake()
	{
		base.Awake();
		if (animationPlayer_idle == null && animation_idle != null)
		{
			animationPlayer_idle = animation_idle.GetComponent<AnimationPlayer>();
		}
		if (animationPlayer_click == null && animation_click != null)
		{
			animationPlayer_click = animation_click.GetComponent<AnimationPlayer>();
		}
	}
	public override void Start()
	{
		base.Start();
		Initialize();
	}
	public override void Initialize()
	{
		if (initialized)
		{
			return;
		}
		SetStarterColors();
		if (animation_idle != null)
		{
			if (animationPlayer_idle != null)
			{
				// A random start time keeps several buttons on screen from animating in step.
				animationPlayer_idle.Play(animation_idle.clip.name, UnityEngine.Random.value * animation_idle.clip.length, 1f, -1f);
			}
			else
			{
				animation_idle.Play();
				animation_idle[animation_idle.clip.name].time = UnityEngine.Random.value * animation_idle.clip.length;
				animation_idle[animation_idle.clip.name].speed = 1f;
				animation_idle.Sample();
			}
		}
		initialized = true;
		// Rest position used by OnFocusOff and SetOnNormalPosition.
		normalPos = base.transform.localPosition;
	}
	private void SetStarterColors()
	{
		if (background != null && background.material != null)
		{
			backgroundColor = background.material.color;
			normalColor = backgroundColor;
			focusColor = gamepadFocusColor;
			// Alpha is forced to 1 so enabling restores a fully opaque button even if the material
			// started translucent.
			normalColor.a = 1f;
			focusColor.a = 1f;
		}
		if (text != null)
		{
			textColor = text.GetComponent<Renderer>().material.color;
			textColor.a = 1f;
		}
	}
	public override void SetEnable(bool state)
	{
		if (!initialized)
		{
			Initialize();
		}
		base.SetEnable(state);
		if (state)
		{
			if (background != null)
			{
				backgroundColor = normalColor;
				background.material.color = backgroundColor;
			}
			if (text != null)
			{
				textColor.a = normalColor.a;
				text.GetComponent<Renderer>().material.color = textColor;
			}
			if (animation_idle != null)
			{
				animation_idle[animation_idle.clip.name].speed = 1f;
			}
			if (animation_click != null)
			{
				animation_click.Rewind();
			}
		}
		else
		{
			if (background != null)
			{
				// The disabled look is 35% alpha on background and text plus a frozen idle
				// animation; the click animation is rewound only when enabling.
				backgroundColor.a = 0.35f;
				background.material.color = backgroundColor;
			}
			if (text != null)
			{
				textColor.a = 0.35f;
				text.GetComponent<Renderer>().material.color = textColor;
			}
			if (animation_idle != null)
			{
				animation_idle[animation_idle.clip.name].speed = 0f;
			}
		}
	}
	public override void OnFocusOn()
	{
		if (!initialized)
		{
			Initialize();
		}
		// Stops repeated focus events from restarting the slide, tint or shadow.
		if (!hasFocus)
		{
			hasFocus = true;
			base.OnFocusOn();
			if (buttonType == ButtonType.FocusColorMove)
			{
				// The focused position is computed only on first focus, from wherever the button
				// sits then; if the layout moves the button later, RecalFocusPosition must be
				// called or it slides relative to the old spot.
				if (!focusOnce)
				{
					RecalFocusPosition();
					focusOnce = true;
				}
				targetPos = focusedPos;
				needPositionUpdate = true;
				if (background != null)
				{
					background.material.color = focusColor;
				}
			}
			if (shadow != null && text != null)
			{
				shadow.gameObject.SetActive(value: true);
				// Text moves by shadowTranslation and the shadow by the opposite amount at z 0.1,
				// so their gap is twice the translation.
				text.transform.localPosition = new Vector3(shadowTranslation.x, shadowTranslation.y, 0f);
				shadow.transform.localPosition = new Vector3(0f - shadowTranslation.x, 0f - shadowTranslation.y, 0.1f);
			}
			if (animation_idle != null)
			{
				if (animationPlayer_idle != null)
				{
					animationPlayer_idle.StopAnimation();
				}
				else
				{
					animation_idle[animation_idle.clip.name].speed = 0f;
				}
			}
		}
	}
	public void RecalFocusPosition()
	{
		normalPos = base.transform.localPosition;
		focusedPos = normalPos;
		focusedPos.x += focusPositionDeltaX;
	}
	public override void OnFocusOff()
	{
		if (!initialized)
		{
			Initialize();
		}
		// Unlike OnFocusOn, this runs even without focus, so every call resets colour, target and
		// shadow.
		hasFocus = false;
		base.OnFocusOff();
		if (buttonType == ButtonType.FocusColorMove)
		{
			targetPos = normalPos;
			needPositionUpdate = true;
			if (background != null)
			{
				background.material.color = normalColor;
			}
		}
		if (shadow != null && text != null)
		{
			shadow.gameObject.SetActive(value: false);
			text.transform.localPosition = Vector3.zero;
		}
		if (animation_idle != null)
		{
			if (animationPlayer_idle != null)
			{
				// Idle restarts from time 0 rather than the random offset used in Initialize.
				animationPlayer_idle.Play(animation_idle.clip.name, 0f, 1f, -1f);
			}
			else
			{
				animation_idle[animation_idle.clip.name].speed = 1f;
			}
		}
	}
	public void SetOnNormalPosition()
	{
		targetPos = normalPos;
		needPositionUpdate = false;
		base.transform.localPosition = targetPos;
		needPositionUpdate = false;
	}
	public override void OnBegin()
	{
		base.OnBegin();
		if (animation_click != null)
		{
			// The legacy Animation path is skipped while the game is paused with timeScale 0; the
			// AnimationPlayer path is not.
			if (animationPlayer_click != null)
			{
				animationPlayer_click.Play(animation_click.clip.name, 0f, 1f, -1f);
			}
			else if (Time.timeScale > 0f)
			{
				animation_click.Play();
			}
		}
	}
	protected virtual void Update()
	{
		if (needPositionUpdate)
		{
			// Unscaled time keeps the slide running while paused; at 60 fps each frame covers
			// about 22% (13/60) of the remaining distance.
			Vector3 vector = Vector3.Lerp(base.transform.localPosition, targetPos, Time.unscaledDeltaTime * 13f);
			// Snaps once the squared distance is under 0.1, about 0.32 units, ending the otherwise
			// endless approach.
			if (Vector3.SqrMagnitude(vector - targetPos) < 0.1f)
			{
				base.transform.localPosition = targetPos;
				needPositionUpdate = false;
			}
			else
			{
				base.transform.localPosition = vector;
			}
		}
	}
	public override void OnEnded()
	{
		base.OnEnded();
	}
	public override void SetSelectedState(bool state)
	{
		if (!initialized)
		{
			Initialize();
		}
		if (!state || !selected)
		{
			if (state)
			{
				// On a new selection, records the current position and one shifted right by
				// selectedHorizontalWidth.
				startPosition = base.transform.localPosition;
				selectedPosition = startPosition;
				selectedPosition.x += selectedHorizontalWidth;
			}
			selected = state;
		}
	}
	public override bool GetSelectedState()
	{
		return selected;
	}
	public void SetShadowsVisible(bool state)
	{
		// Requires shadow to be assigned and to carry a Renderer.
		shadow.GetComponent<Renderer>().enabled = state;
	}
}
