/*
 * Scrolls the inventory strip sideways. The items sit on `nodes`, children of this object, so
 * moving this object moves the strip. At rest node 0 is at the window's left end, and
 * ITEMS_VISIBLE_ON_SIDE items on each side of the middle node fit in the window; with more items
 * than that the strip can be scrolled, between the first item and the last item at the ends of the
 * window. `Target` is where the strip glides to: a drag moves the strip with the pointer, a release
 * flings it on with the last drag step as power, and once it is let go it springs back between
 * the ends.
 */
using UnityEngine;

namespace Orrery
{
	public class GuiMover : GuiBase
	{
		public Transform Target;
		public Transform[] nodes;
		public int ITEMS_VISIBLE_ON_SIDE = 3;
		/// <summary>
		/// True while the pointer holds the strip; the strip then moves only through Scroll.
		/// </summary>
		public bool holding;
		/// <summary>
		/// Fling speed in units per frame; it slows down after the release.
		/// </summary>
		public float power;

		/// <summary>
		/// Distance from an end before an arrow shows.
		/// </summary>
		private const float ArrowMargin = 1.0f;

		private Vector3 restLocalPosition;

		void Awake()
		{
			restLocalPosition = transform.localPosition;
		}

		public bool DrawLeftArrow
		{
			get
			{
				return IsScrollingNeeded() && transform.position.x < MaxX() - ArrowMargin;
			}
		}

		public bool DrawRightArrow
		{
			get
			{
				return IsScrollingNeeded() && transform.position.x > MinX() + ArrowMargin;
			}
		}

		public bool IsScrollingNeeded()
		{
			return gui.inventory.items.Count > 2 * ITEMS_VISIBLE_ON_SIDE + 1;
		}

		/// <summary>
		/// Aims at the position that puts item i in the middle of the window, as far as the ends
		/// allow.
		/// </summary>
		public void ScrollToIndex(int i)
		{
			SetTargetX(Mathf.Clamp(CenteredX(i), MinX(), MaxX()));
		}

		public bool ScrollToItemIndex(GuiItem item)
		{
			ScrollToIndex(item.index);
			return true;
		}

		public bool ScrollToLastIndex()
		{
			ScrollToIndex(gui.inventory.items.Count - 1);
			return true;
		}

		/// <summary>
		/// Aims at the position that puts the item nearest to the middle of the window exactly in
		/// the middle.
		/// </summary>
		public void ScrollCenter()
		{
			float best = MaxX();
			for(int i = 0; i < gui.inventory.items.Count; i++)
			{
				float x = CenteredX(i);
				if(Mathf.Abs(x - transform.position.x) < Mathf.Abs(best - transform.position.x))
				{
					best = x;
				}
			}
			SetTargetX(best);
		}

		/// <summary>
		/// Pulls the target back between the ends.
		/// </summary>
		public void ScrollSpringSides()
		{
			SetTargetX(Mathf.Clamp(Target.position.x, MinX(), MaxX()));
		}

		/// <summary>
		/// Moves the strip and its target by dx at once.
		/// </summary>
		public void Scroll(float dx)
		{
			transform.position = new Vector3(transform.position.x + dx, transform.position.y, transform.position.z);
			Target.position = transform.position;
		}

		public void OnResolutionChanged()
		{
			ScrollSpringSides();
			JumpTo(Target);
		}

		protected override void Update()
		{
			base.Update();

			if(holding)
			{
				return;
			}

			if(power != 0f)
			{
				SetTargetX(Target.position.x + power);
				power = Mathf.Lerp(power, 0f, 5f * Time.deltaTime);
				if(Mathf.Abs(power) < 0.1f)
				{
					power = 0f;
					ScrollCenter();
				}
			}

			ScrollSpringSides();
			MoveTo(Target);
		}

		/// <summary>
		/// The strip's x at rest: node 0 at the window's left end.
		/// </summary>
		private float MaxX()
		{
			return (transform.parent != null ? transform.parent.TransformPoint(restLocalPosition) : restLocalPosition).x;
		}

		/// <summary>
		/// The strip's x with the last item at the window's right end.
		/// </summary>
		private float MinX()
		{
			int last = gui.inventory.items.Count - 1;
			int lastVisible = 2 * ITEMS_VISIBLE_ON_SIDE;
			if(last <= lastVisible)
			{
				return MaxX();
			}
			return MaxX() - (NodeX(last) - NodeX(lastVisible));
		}

		/// <summary>
		/// The strip's x that puts node i where the middle node is at rest.
		/// </summary>
		private float CenteredX(int i)
		{
			return MaxX() - (NodeX(i) - NodeX(ITEMS_VISIBLE_ON_SIDE));
		}

		/// <summary>
		/// x of node i relative to the strip.
		/// </summary>
		private float NodeX(int i)
		{
			return nodes[i].position.x - transform.position.x;
		}

		private void SetTargetX(float x)
		{
			Target.position = new Vector3(x, transform.position.y, transform.position.z);
		}
	}
}
