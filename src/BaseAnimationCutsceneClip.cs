/// <summary>
/// Holds one clip entry of an animation sequence, read from a binary stream as a clip name, a flags
/// word, and then only the values whose flags are set. The Has properties each test one bit of that
/// word. A consumer such as AnimationSequencer checks them before using a value, since unset
/// numeric fields stay 0.
/// </summary>
public class BaseAnimationCutsceneClip
{
    /// <summary>
    /// The reads follow a fixed order, so the stream must list values in exactly this order; one
    /// missing or extra value misaligns every later read.
    /// </summary>
    public BaseAnimationCutsceneClip(GameBinaryReader reader)
    {
        this.clipName = reader.ReadString();
        this.clipParameters = (ClipParameters)reader.ReadInt32();
        // Start and NormalizedStart share one stored value, as do Length and NormalizedLength, so
        // setting both flags of a pair still reads only one float.
        if (this.HasStart || this.HasNormalizedStart)
        {
            this.start = reader.ReadSingle();
        }
        if (this.HasLength || this.HasNormalizedLength)
        {
            this.length = reader.ReadSingle();
        }
        if (this.HasSpeed)
        {
            this.speed = reader.ReadSingle();
        }
        if (this.HasWrapMode)
        {
            this.wrapMode = (UnityEngine.WrapMode)reader.ReadInt32();
        }
        if (this.HasBlendWeight)
        {
            this.blendWeight = reader.ReadSingle();
        }
        if (this.HasTransitionTime)
        {
            this.transitionTime = reader.ReadSingle();
        }
        if (this.HasBlendMode)
        {
            this.blendMode = (UnityEngine.AnimationBlendMode)reader.ReadInt32();
        }
    }

    public bool HasStart
    {
        get
        {
            // Each Has property is true when its own bit is set, independent of the others.
            return (this.clipParameters & ClipParameters.Start) != ClipParameters.None;
        }
    }

    public bool HasNormalizedStart
    {
        get
        {
            return (this.clipParameters & ClipParameters.NormalizedStart) != ClipParameters.None;
        }
    }

    public bool HasLength
    {
        get
        {
            return (this.clipParameters & ClipParameters.Length) != ClipParameters.None;
        }
    }

    public bool HasNormalizedLength
    {
        get
        {
            return (this.clipParameters & ClipParameters.NormalizedLength) != ClipParameters.None;
        }
    }

    public bool HasSpeed
    {
        get
        {
            return (this.clipParameters & ClipParameters.Speed) != ClipParameters.None;
        }
    }

    public bool HasTransitionTime
    {
        get
        {
            return (this.clipParameters & ClipParameters.TransitionTime) != ClipParameters.None;
        }
    }

    public bool HasBlendWeight
    {
        get
        {
            return (this.clipParameters & ClipParameters.BlendWeight) != ClipParameters.None;
        }
    }

    public bool HasWrapMode
    {
        get
        {
            return (this.clipParameters & ClipParameters.WrapMode) != ClipParameters.None;
        }
    }

    public bool HasBlendMode
    {
        get
        {
            return (this.clipParameters & ClipParameters.BlendMode) != ClipParameters.None;
        }
    }

    public ClipParameters clipParameters;
    public string clipName;
    public float start;
    public float length;
    public float speed;
    public float transitionTime;
    public float blendWeight;
    public UnityEngine.WrapMode wrapMode;
    public UnityEngine.AnimationBlendMode blendMode;
}
