/*
 * Serves as the base step for all cutscenes. It holds the id and flag bits, the playing state, and
 * links to the root and the parent group. Callers start a step, then poll Update until it returns
 * false. Update finalizes once IsPlaying is cleared, and Stop finalizes at once. Subclasses finish
 * by clearing IsPlaying, while OnFinished and OnCustom report to the root and raise events.
 */
using UnityEngine;

public class Cutscene
{
	/// <summary>
	/// int.MinValue marks a step that has no id from the data; both constants share this value.
	/// </summary>
	public static readonly int IgnoreCutsceneId = int.MinValue;
	public static readonly int IgonreCustomEvent = int.MinValue;

	public int Id;
	public CutsceneFlags Flags;
	public bool IsPlaying;
	public bool IsFastForward;
	public RootCutscene Root;
	public GroupCutscene Parent;

	public event CutsceneFinishedEventHandler Finished;
	public event CutsceneCustomFinishedEventHandler Custom;


	public Cutscene() : this(IgnoreCutsceneId, CutsceneFlags.Default)
	{

	}

	/// <summary>
	/// Every step's binary record begins with the id and then the flags as 32-bit integers, before
	/// any subclass fields.
	/// </summary>
	public Cutscene(GameBinaryReader reader)
	{
		Id = reader.ReadInt32();
		Flags = (CutsceneFlags)reader.ReadInt32();
	}

	public Cutscene(int id, CutsceneFlags flags)
	{
		Id = id;
		Flags = flags;
	}

	/// <summary>
	/// Each flag property tests or sets one bit of Flags and leaves the others intact; for example,
	/// clearing Blocker leaves AllowFastForward set.
	/// </summary>
	public bool IsBlocker
	{
		get
		{
			return (Flags & CutsceneFlags.Blocker) == CutsceneFlags.Blocker;
		}
		set
		{
			if (value)
			{
				Flags |= CutsceneFlags.Blocker;
			}
			else
			{
				Flags &= ~CutsceneFlags.Blocker;
			}
		}
	}

	public bool AllowFastForward
	{
		get
		{
			return (Flags & CutsceneFlags.AllowFastForward) == CutsceneFlags.AllowFastForward;
		}
		set
		{
			if (value)
			{
				Flags |= CutsceneFlags.AllowFastForward;
			}
			else
			{
				Flags &= ~CutsceneFlags.AllowFastForward;
			}
		}
	}

	public bool IsGroupCutscene
	{
		get
		{
			return (Flags & CutsceneFlags.GroupCutscene) == CutsceneFlags.GroupCutscene;
		}
		set
		{
			if (value)
			{
				Flags |= CutsceneFlags.GroupCutscene;
			}
			else
			{
				Flags &= ~CutsceneFlags.GroupCutscene;
			}
		}
	}

	public bool IsRootCutscene
	{
		get
		{
			return (Flags & CutsceneFlags.RootCutscene) == CutsceneFlags.RootCutscene;
		}
		set
		{
			if (value)
			{
				Flags |= CutsceneFlags.RootCutscene;
			}
			else
			{
				Flags &= ~CutsceneFlags.RootCutscene;
			}
		}
	}

	public bool IsFastForwardMarker
	{
		get
		{
			return (Flags & CutsceneFlags.FastForwardMarker) == CutsceneFlags.FastForwardMarker;
		}
		set
		{
			if (value)
			{
				Flags |= CutsceneFlags.FastForwardMarker;
			}
			else
			{
				Flags &= ~CutsceneFlags.FastForwardMarker;
			}
		}
	}

	public bool IsAmbientCutscene
	{
		get
		{
			return (Flags & CutsceneFlags.AmbientCutscene) == CutsceneFlags.AmbientCutscene;
		}
		set
		{
			if (value)
			{
				Flags |= CutsceneFlags.AmbientCutscene;
			}
			else
			{
				Flags &= ~CutsceneFlags.AmbientCutscene;
			}
		}
	}

	public bool IsBreakable
	{
		get
		{
			return (Flags & CutsceneFlags.CanBreak) == CutsceneFlags.CanBreak;
		}
		set
		{
			if (value)
			{
				Flags |= CutsceneFlags.CanBreak;
			}
			else
			{
				Flags &= ~CutsceneFlags.CanBreak;
			}
		}
	}

	public bool IsElseCutscene
	{
		get
		{
			return (Flags & CutsceneFlags.ElseCutscene) == CutsceneFlags.ElseCutscene;
		}
		set
		{
			if (value)
			{
				Flags |= CutsceneFlags.ElseCutscene;
			}
			else
			{
				Flags &= ~CutsceneFlags.ElseCutscene;
			}
		}
	}

	public virtual void Initialize()
	{
		IsFastForward = false;
		IsPlaying = false;
	}

	public virtual void Reset()
	{
		IsFastForward = false;
		IsPlaying = false;
	}

	public virtual void Start()
	{
		IsPlaying = true;
	}

	/// <summary>
	/// FinalizeCutscene runs on every Update call made while IsPlaying is false, not just the
	/// first, so overrides see repeated calls.
	/// </summary>
	public virtual bool Update()
	{
		if (!IsPlaying)
		{
			FinalizeCutscene();
		}

		return IsPlaying;
	}

	/// <summary>
	/// Finalization runs before IsPlaying is cleared. Subclasses read IsPlaying before calling
	/// base.Stop because it is false afterwards.
	/// </summary>
	public virtual void Stop()
	{
		FinalizeCutscene();
		IsPlaying = false;
	}

	public virtual void FastForward()
	{
	}

	public virtual void FinalizeCutscene()
	{
	}

	public virtual bool CheckRequirements()
	{
		return true;
	}

	/// <summary>
	/// The root is told first, then the listeners, so Root must be set before this is called.
	/// </summary>
	public virtual void OnFinished()
	{
		Root.AddFinishedCutscene(this);

		if (Finished != null)
		{
			Finished(this);
		}
	}

	public virtual void OnCustom(int customId)
	{
		Root.AddCustomEvent(this, customId);

		if (Custom != null)
		{
			Custom(this, customId);
		}
	}

	/// <summary>
	/// A plain step matches only its own id and returns null otherwise.
	/// </summary>
	public virtual Cutscene FindCutscene(int id)
	{
		return Id == id ? this : null;
	}

	public override string ToString()
	{
		return string.Format("[{0}] {1}", Id, GetType().Name);
	}

	/// <summary>
	/// An asterisk before the id marks a step that is still playing.
	/// </summary>
	public virtual void Log(string indent)
	{
		Debug.Log(string.Format("{0}{1}[{2}] {3}", indent, IsPlaying ? "*" : string.Empty, Id, GetType().Name));
	}
}
