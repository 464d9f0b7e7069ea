/*
 * A touch-style button whose look is driven every frame by ButtonState. Update eases the
 * background colour and scale, the hint bars and an optional child material's tint toward targets
 * for enabled, disabled or normal; Hidden and InvisibleTrigger leave everything as it is.
 * normalColor is the colour target: SetStarterColors saves it, SetGamePadSelected swaps it for the
 * highlight, and the lerp methods overwrite its alpha. Child objects of the background form a glow
 * layer shown only for EnabledWithGlow.
 */
using UnityEngine;
public enum ButtonState
{
	Enabled,
	Normal,
	Disabled,
	Hidden,
	InvisibleTrigger,
	NormalWithoutScale,
	EnabledWithGlow
}
public class ButtonMobile : ButtonBase
{
	public Renderer background;
	public SpriteText text;
	public Animation animation_idle;
	public Animation animation_click;
	public GameObject[] hintUseBar;
	public Renderer childRen;
	protected Material childMat;
	private Color saveNormalColor;
	private Color normalColor;
	private Color focusColor;
	private Color childMatColor;
	private Color saveChildMatColor;
	/// <summary>
	/// Serves both as the target scale for enabled and disabled and as a colour lerp rate; at 60
	/// fps a rate of 15 moves 25% of the way per frame.
	/// </summary>
	public float scale = 15f;
	public float scaleSpeed = 10f;
	private Color backgroundColor = default(Color);
	private Color textColor = default(Color);
	private Shader glowShader;
	private ButtonState buttonState = global::ButtonState.Normal;
	private bool readyForClick;
	private bool initialized;
	/// <summary>
	/// Stays -1 until an Update pass meets a child under background while childMat is set, then
	/// holds the _TintColor id.
	/// </summary>
	private int tintMatID = -1;
	public bool CanShowHint;
	public ButtonState ButtonState
	{
		get
		{
			return buttonState;
		}
		set
		{
			buttonState = value;
		}
	}
	public bool ReadyForClick
	{
		get
		{
			return readyForClick;
		}
		set
		{
			readyForClick = value;
		}
	}
	public override void Start()
	{
		base.Start();
		Initialize();
		// Set after Initialize, but Update does not run before Start, so the lerps always see it.
		glowShader = Shader.Find("Particles/Additive");
	}
	public Color SelectColor
	{
		get
		{
			// Disabled buttons use the inactive highlight unless CanShowHint is set.
			if (!IsButtonEnabled && !CanShowHint)
			{
				return Button.gamepadFocusColorInactive;
			}
			return Button.gamepadFocusColor;
		}
	}
	public void SetGamePadSelected(bool state)
	{
		if (background != null && background.GetComponent<Renderer>() != null)
		{
			Color selectColor = SelectColor;
			// Only changes targets; Update then fades toward them, and false restores the colours
			// saved by SetStarterColors.
			normalColor = (state ? selectColor : saveNormalColor);
			childMatColor = (state ? selectColor : saveChildMatColor);
		}
	}
	public override void Initialize()
	{
		// Not guarded by initialized, so each call re-saves colours from the material as it is now
		// and restarts idle at a new random time.
		SetStarterColors();
		if (animation_idle != null)
		{
			animation_idle.Play();
			animation_idle[animation_idle.clip.name].time = UnityEngine.Random.value * animation_idle.clip.length;
			animation_idle[animation_idle.clip.name].speed = 1f;
			animation_idle.Sample();
		}
		initialized = true;
	}
	private void Update()
	{
		// Each branch reapplies its look every frame, so outside writes are overwritten while the
		// state lasts.
		if (buttonState == global::ButtonState.Enabled || buttonState == global::ButtonState.EnabledWithGlow)
		{
			LerpToEnabled();
		}
		if (buttonState == global::ButtonState.Disabled)
		{
			LerpToDisabled();
		}
		if (buttonState == global::ButtonState.Normal || buttonState == global::ButtonState.NormalWithoutScale)
		{
			LerpToNormal();
		}
	}
	private void Lerp(ButtonState bs)
	{
		buttonState = bs;
	}
	private void LerpToEnabled()
	{
		if (buttonState == global::ButtonState.EnabledWithGlow)
		{
			// Glow children switch to the additive shader and are shown, and their own children
			// get white at 70% alpha.
			foreach (Transform transform in background.transform)
			{
				transform.GetComponent<Renderer>().material.shader = glowShader;
				if (tintMatID < 0 && childMat != null)
				{
					tintMatID = Shader.PropertyToID("_TintColor");
					childMatColor = childMat.GetColor(tintMatID);
					saveChildMatColor = childMatColor;
				}
				transform.gameObject.SetActive(value: true);
				foreach (Transform transform2 in transform)
				{
					transform2.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.7f);
				}
			}
		}
		background.material.color = Color.Lerp(background.material.color, normalColor, scale * Time.deltaTime);
		if (childRen != null)
		{
			childMat.SetColor(tintMatID, Color.Lerp(childMat.GetColor(tintMatID), childMatColor, scale * Time.deltaTime));
		}
		GameObject[] array = hintUseBar;
		foreach (GameObject gameObject in array)
		{
			// Each bar steps from the background's scale, not its own, so the bars track the
			// background.
			gameObject.transform.localScale = Vector3.Lerp(background.transform.localScale, new Vector3(scale, scale, scale), scaleSpeed * Time.deltaTime);
		}
		background.transform.localScale = Vector3.Lerp(background.transform.localScale, new Vector3(scale, scale, scale), scaleSpeed * Time.deltaTime);
	}
	private void LerpToDisabled()
	{
		foreach (Transform transform in background.transform)
		{
			transform.GetComponent<Renderer>().material.shader = glowShader;
			transform.gameObject.SetActive(value: false);
			if (tintMatID < 0 && childMat != null)
			{
				tintMatID = Shader.PropertyToID("_TintColor");
				childMatColor = childMat.GetColor(tintMatID);
				saveChildMatColor = childMatColor;
			}
		}
		// Disabled fades to 10% alpha while still scaling toward scale.
		normalColor.a = 0.1f;
		background.material.color = Color.Lerp(background.material.color, normalColor, scale * Time.deltaTime);
		if (childRen != null)
		{
			childMat.SetColor(tintMatID, Color.Lerp(childMat.GetColor(tintMatID), childMatColor, scale * Time.deltaTime));
		}
		background.transform.localScale = Vector3.Lerp(background.transform.localScale, new Vector3(scale, scale, scale), scaleSpeed * Time.deltaTime);
		GameObject[] array = hintUseBar;
		foreach (GameObject gameObject in array)
		{
			gameObject.transform.localScale = Vector3.Lerp(background.transform.localScale, new Vector3(scale, scale, scale), scaleSpeed * Time.deltaTime);
		}
	}
	public void Choose()
	{
		normalColor.a = 1f;
		// Jumps instantly to scale 12 and full alpha; the next Update resumes easing toward the
		// current state's targets.
		background.transform.localScale = new Vector3(12f, 12f, 12f);
	}
	private void LerpToNormal()
	{
		foreach (Transform transform in background.transform)
		{
			transform.GetComponent<Renderer>().material.color = Color.white;
			transform.GetComponent<Renderer>().material.shader = glowShader;
			transform.gameObject.SetActive(value: false);
			if (tintMatID < 0 && childMat != null)
			{
				tintMatID = Shader.PropertyToID("_TintColor");
				childMatColor = childMat.GetColor(tintMatID);
				saveChildMatColor = childMatColor;
			}
		}
		if (IsButtonEnabled)
		{
			// Normal targets 90% alpha when enabled and 30% when not; at scaleSpeed 10 and 60 fps
			// each frame closes about 17% of the gap.
			normalColor.a = 0.9f;
			background.material.color = Color.Lerp(background.material.color, normalColor, scaleSpeed * Time.deltaTime);
		}
		else
		{
			normalColor.a = 0.3f;
			background.material.color = Color.Lerp(background.material.color, normalColor, scaleSpeed * Time.deltaTime);
		}
		if (childRen != null)
		{
			childMat.SetColor(tintMatID, Color.Lerp(childMat.GetColor(tintMatID), childMatColor, scale * Time.deltaTime));
		}
		// NormalWithoutScale keeps the current size, so a button left large by Enabled stays
		// large.
		if (buttonState == global::ButtonState.Normal)
		{
			background.transform.localScale = Vector3.Lerp(background.transform.localScale, new Vector3(9f, 9f, 9f), scaleSpeed * Time.deltaTime);
			GameObject[] array = hintUseBar;
			foreach (GameObject gameObject in array)
			{
				gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, new Vector3(9f, 9f, 9f), scaleSpeed * Time.deltaTime);
			}
		}
	}
	private void SetStarterColors()
	{
		if (background != null && background.material != null)
		{
			backgroundColor = background.material.color;
			normalColor = backgroundColor;
			focusColor = normalColor;
			normalColor.a = 1f;
			focusColor.a = 1f;
			saveNormalColor = normalColor;
		}
		if (text != null)
		{
			textColor = text.GetComponent<Renderer>().material.color;
			textColor.a = 1f;
		}
		if (childRen != null)
		{
			childMat = childRen.material;
		}
	}
	public override void SetEnable(bool state)
	{
		if (!initialized)
		{
			Initialize();
		}
		base.SetEnable(state);
		// The collider is switched back on after the base call, so a disabled mobile button still
		// gets input, which ButtonBase ignores unless NewHints is set.
		broadCollider.GetComponent<Collider>().enabled = true;
		if (state)
		{
			if (background != null)
			{
				// Uses normalColor as last written, so its alpha may be one the lerp methods set
				// rather than 1.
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
		base.OnFocusOn();
	}
	public override void OnFocusOff()
	{
		base.OnFocusOff();
	}
	public override void OnBegin()
	{
		base.OnBegin();
		// The click animation is skipped while timeScale is 0.
		if (animation_click != null && Time.timeScale > 0f)
		{
			animation_click.Play();
		}
	}
	public override void OnEnded()
	{
		base.OnEnded();
	}
}
