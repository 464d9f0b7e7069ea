/*
 * Plays the scene entrance. StartScene disables the hero's controller and drives it along a curve
 * with a custom animator value, choosing the curve, looker settings and animation by whether the
 * previous location was Labirynt. While this runs, the controller's update events call
 * mover.MakeMove and push customAnimation into the animator. Reached handlers wait until the mover
 * has no path left, then BackToNormal restores the controller and clears variable 30154.
 * CanPlayCutscene is also blocked while macamLyche is true.
 */
using UnityEngine;


public class CzajnikScene : AdventureScene
{

	////////////////////////////


	//ELEMENTY GRY DO WYPELNIENIA

	//////////////////

	public CurvePaths curve;
	public CurvePaths curve_stairs;

	//////////////////

	//Nowe zmienne

	/////////////////
	[System.NonSerialized]
	public bool macamLyche = false;
	///////////////////



	int customAnimationId;
	int customAnimation;
	CurvePathMover mover;

	//////////////////////////////


	public override bool CanPlayCutscene {

		get {
			return base.CanPlayCutscene && !macamLyche;
		}

	}


	///////////////////

	//FUNKCJE GRY

	////////////////////////

	public override void Start()
	{
		base.Start();
	}

	public void StartScene(string s, int i)
	{


		AdventureManager.Instance.SetVariable(30154, 1);

		CutsceneManager.Instance.PlayCutsceneChecked(3, true);

		mover = ctrl.GetComponent<CurvePathMover>();


		ctrl.Reset();

		// These handlers are removed only in BackToNormal, so calling StartScene again before that
		// adds them a second time.
		ctrl.AnimatorUpdated += OnAnimationUpdate;
		ctrl.ObjectUpdated += OnObjectUpdate;

		ctrl.DisableController();

		if(AdventureManager.Instance.PreviousLocation != Location.Labirynt) {

			mover.Reached += ReachedNode;
			mover.curvePaths.Add(curve);
			mover.looker.enabled = true;

			// OnObjectUpdate reapplies customAnimation on each update and sets it to 0 once the
			// next state is tagged custom, so each value takes effect once.
			customAnimationId = Animator.StringToHash("CustomAnimation");
			customAnimation = 46;
			ctrl.Animator.SetInteger(customAnimationId, customAnimation);
		} else {
			
			mover.Reached += ReachedNode2;
			mover.curvePaths.Add(curve_stairs);
			mover.looker.enabled = true;

			mover.looker.onlyY = true;
			mover.looker.reverse = true;

			customAnimationId = Animator.StringToHash("CustomAnimation");
			customAnimation = 49;
			ctrl.Animator.SetInteger(customAnimationId, customAnimation);
		}
	
	}



	/// <summary>
	/// Only the stored value changes; OnObjectUpdate passes it to the animator on its next run.
	/// </summary>
	public void SetCustomAnimToRollBackStand()
	{
		customAnimation = 47;
	}

	public void SetCustomAnimToStand()
	{
		customAnimation = 1;
	}

	/// <summary>
	/// A null curvePath means the mover has run out of paths. The default route then waits 2.8 s
	/// before handing control back, while ReachedNode2 returns control at once.
	/// </summary>
	public void ReachedNode()
	{
		if(mover.curvePath == null) {
			Invoke("BackToNormal", 2.8f);
			// The handler removes itself, so later Reached events do nothing.
			mover.Reached -= ReachedNode;
		}
	}


	public void ReachedNode2()
	{
		if(mover.curvePath == null) {
			BackToNormal();
			mover.Reached -= ReachedNode2;
		}
	}



	public void BackToNormal()
	{


		ctrl.EnableController();

		ctrl.AnimatorUpdated -= OnAnimationUpdate;
		ctrl.ObjectUpdated -= OnObjectUpdate;

		// The looker stays enabled, but onlyY goes back to false.
		mover.looker.enabled = true;
		mover.looker.onlyY = false;



		AdventureManager.Instance.SetVariable(30154, 0);
	}





	public void OnAnimationUpdate()
	{
		mover.MakeMove();
	}

	void OnObjectUpdate()
	{
		if(ctrl.Animator.GetNextAnimatorStateInfo(0).IsTag("custom")) {
			customAnimation = 0;
		}

		ctrl.Animator.SetInteger(customAnimationId, customAnimation);
	}



}
