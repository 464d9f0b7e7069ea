/*
 * Runs the island weather. A current and a previous weather index select among five weather
 * objects, whose show and hide clips cross-fade. Per-weather hooks switch rain and flies, set the
 * windmill speed and start eased changes of light and ambient intensity. OnBeforeEnter must run
 * first: it records the base light intensities, collects the shared materials, snaps to the
 * current weather and sets up four thunderbolts; later changes come in through OnDivaChangedMusic.
 * Update advances the three interpolators each frame. In storm weather it also fires random bolts
 * with a sound and a decaying light pulse that overrides the ambient and violet values. Read and
 * Write persist only the two weather indices.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class WeatherChanger : MonoBehaviour
{
    public enum PogodaState
    {
        Changing = 0,
        None = 1
    }

    /// <summary>
    /// Factors applied to each light's base intensity, one per weather, indexed by the weather's
    /// int value. The five entries match GetPogodaTypeCount.
    /// </summary>
    private float[] WeatherLightIntensities = new float[] {
        0.1f,
        0.2f,
        0.4f,
        1.0f,
        1.0f
    };

    /// <summary>
    /// Factors applied to the RGB of AmbientColor for each weather, indexed the same way.
    /// </summary>
    private float[] WeatherAmbientColorIntensities = new float[] {
        0.5f,
        0.7f,
        0.8f,
        1.0f,
        1.0f
    };

    /// <summary>
    /// Absolute intensities for ViolettLight per weather; unlike the other two tables, they are not
    /// scaled by a base value.
    /// </summary>
    private float[] ViolettLightIntensities = new float[]
    {
        0.18f,
        0.28f,
        0.38f,
        0.47f,
        0.47f
    };

    /// <summary>
    /// Distinct shared materials gathered from materialSources. Tinting them affects every renderer
    /// that shares them.
    /// </summary>
    List<Material> mats = new List<Material>();

    private const string CLIP_ALTAR_OPEN_CLOSE = "Kamienie_rozbicie";

    public WyspaScene Scene;
    public Material AmbientMaterial;
    Color AmbientColor;
    /// <summary>
    /// Show and hide clip speed is 1/changeLength, so the default 5 plays them at 0.2, five times
    /// slower.
    /// </summary>
    public float changeLength = 5f;

    public Renderer[] materialSources;

    /// <summary>
    /// ChangeWeatherTo stores the old current weather as previous before switching, so the matching
    /// disable hook can run.
    /// </summary>
    private WyspaPogoda pogodaType = WyspaPogoda.Sloneczna;
    private WyspaPogoda PreviousPogodaType = WyspaPogoda.Sloneczna;
    public Piorun[] Thunderbolts;
    public Animation wiatrakAnimation;
    private AnimationState wiatrakState;
    public Light[] Lights;
    public Light ViolettLight;
    /// <summary>
    /// Light intensities captured in OnBeforeEnter. Update multiplies these rather than the live
    /// values, so successive fades never compound.
    /// </summary>
    float[] LightsIntensity;
    public GameObject[] pogoda;
    public GameObject[] piorun;
    public GameObject Altar;
    public SoundPlayer SoundBzyczenieMuch;
    public ParticleEmitter RainParticleEmitterDeszczowa;
    public ParticleEmitter RainParticleEmitterBurzowa;
    public ParticleRenderer RainParticleRenderer;
    public int GetPogodaTypeCount()
    {
        return 5;
    }

    public WyspaPogoda GetPogodaType()
    {
        return pogodaType;
    }

    /// <summary>
    /// Fires once per period; RestartThunderboltTrigger gives it a random period of 3 to 9 seconds.
    /// </summary>
    SimpleTimer ThunderboltTrigger = new SimpleTimer(0.0f, SimpleTimer.TimerType.ONCE);
    float timeLeft;
    readonly SimpleTimer FlaresTimer = new SimpleTimer(3.5f, SimpleTimer.TimerType.ONCE);
    /// <summary>
    /// All three start at 0, so the first fade after OnBeforeEnter rises from zero to the weather's
    /// target.
    /// </summary>
    FloatInterpolator LightIntensitiesInterpolator = new FloatInterpolator(0.0f, 0.0f, 1.5f);
    FloatInterpolator ViolettLightIntensityInterpolator =  new FloatInterpolator( 0.0f, 0.0f, 1.5f );
    FloatInterpolator AmbientColorIntensityInterpolator = new FloatInterpolator(0.0f, 0.0f, 2.5f);

    private void GetMaterialsFromSources()
    {
        // Contains keeps each material in the list once, even when several renderers share it.
        for (int i = 0; i < materialSources.Length; i++)
            for ( int j = 0; j < materialSources[i].sharedMaterials.Length; j++ )
                if ( !mats.Contains( materialSources[i].sharedMaterials[j] ) )
                    mats.Add( materialSources[i].sharedMaterials[j] );
    }

    void SetAmbientColor( Color color )
    {
        foreach ( Material mat in mats )
        {
            // Only materials with a _Color property are tinted, and each keeps its own alpha, so
            // only RGB changes.
            if ( mat.HasProperty( "_Color") == true )
            {
                color.a = mat.color.a;
                mat.SetColor("_Color", color);
            }
        }
    }

    private void Awake()
    {
        // Caches the state of the windmill's default clip so the weather hooks can change its
        // speed; wiatrakAnimation must have a clip assigned.
        wiatrakState = wiatrakAnimation[wiatrakAnimation.clip.name];
    }

    public void OnBeforeEnter()
    {
        float maxInductionTime = 4.0f;
        // The second argument is the growth time, peak over 4: for example 2.0 / 4 = 0.5 s here,
        // then 0.45 s, 0.175 s and 0.2 s.
        Thunderbolts[0].Init(3.5f, 2.0f / maxInductionTime);
        Thunderbolts[1].Init(3.0f, 1.8f / maxInductionTime);
        Thunderbolts[2].Init(1.5f, 0.7f / maxInductionTime);
        Thunderbolts[3].Init(1.8f, 0.8f / maxInductionTime);

        for (int i = 0; i < pogoda.Length; i++ )
        {
            pogoda[i].GetComponent<Animation>()["pogoda_show"].speed = 1.0f / changeLength;
            pogoda[i].GetComponent<Animation>()["pogoda_hide"].speed = 1.0f / changeLength;

            Animation anim = pogoda[i].GetComponent<Animation>();
            // Poses every weather object at the start of its show clip, so none looks shown until
            // a clip plays or is sampled.
            anim["pogoda_show"].clip.SampleAnimation(anim.gameObject, 0.0f);
        }

        // Opaque white becomes the reference colour that the ambient factors scale.
        AmbientMaterial.color  = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
        AmbientColor = AmbientMaterial.color;

        GetMaterialsFromSources();

        LightsIntensity = new float[Lights.Length];

        for (int i = 0; i < Lights.Length; i++)
            LightsIntensity[i] = Lights[i].intensity;


        // Needs the materials and base intensities gathered above, because the hooks it runs start
        // the interpolators that Update applies to them.
        SetWeatherNow(pogodaType);

        Animation anime = Altar.GetComponent<Animation>();

        AnimationClip sequenceClip = anime.GetClip(CLIP_ALTAR_OPEN_CLOSE);
        // Poses the altar at the start of its clip.
        sequenceClip.SampleAnimation(Altar, 0.0f);
    }

    void OnAltarAnimDirectionChanged( float NewDirection )
    {
        Animation anim = Altar.GetComponent<Animation>();

        // Speed carries the direction, so 1 plays forward and -1 backward. A call made while the
        // clip is playing only changes its direction, from its current time.
        anim[ CLIP_ALTAR_OPEN_CLOSE ].speed = NewDirection;
        
        if ( !anim.IsPlaying( CLIP_ALTAR_OPEN_CLOSE ) )
            anim.Play( CLIP_ALTAR_OPEN_CLOSE );
    }

    void ChangeWeatherTo(WyspaPogoda type, bool force = false)
    {
        // force reapplies even the current weather; it also skips the disable hook, so the
        // previous weather's teardown does not run.
        if (pogodaType != type || force)
        {
            pogoda[(int)pogodaType].GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-400);
            pogoda[(int)pogodaType].GetComponent<Animation>().Play("pogoda_hide");

            pogoda[(int)type].GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-350);
            pogoda[(int)type].GetComponent<Animation>().Play("pogoda_show");

            // Must be saved before pogodaType changes, because OnDisabledWeather reads it.
            PreviousPogodaType = pogodaType;
            pogodaType = type;

            for (int i = 0; i < piorun.Length; i++)
                piorun[i].GetComponent<Renderer>().enabled = type == WyspaPogoda.Burzowa;

            AdventureManager.Instance.SetVariable("Pogoda", (int)type);

            // The enable hook runs before the disable hook, and both disable hooks for rain check
            // the new pogodaType. Going from storm to rain or back therefore keeps rain falling.
            OnEnabledWeather(false);

            if ( !force )
                OnDisabledWeather();
        }
    }

    /// <summary>
    /// instant is used only by the beam weather, where it skips restarting FlaresTimer.
    /// </summary>
    private void OnEnabledWeather(bool instant = false )
    {
        if (pogodaType == WyspaPogoda.Deszczowa)
            OnDeszczowaWeatherEnabled();
        else if (pogodaType == WyspaPogoda.Burzowa)
            OnBurzowaWeatherEnabled();
        else if (pogodaType == WyspaPogoda.Promien)
            OnPromienWeatherEnabled(instant);
        else if (pogodaType == WyspaPogoda.Pochmurna)
            OnPochmurnaWeatherEnabled();
        else if (pogodaType == WyspaPogoda.Sloneczna)
            OnSlonecznaWeatherEnabled();
    }

    private void OnDisabledWeather()
    {

        if (PreviousPogodaType == WyspaPogoda.Deszczowa)
            OnDeszczowaWeatherDisabled();
        else if (PreviousPogodaType == WyspaPogoda.Burzowa)
            OnBurzowaWeatherDisabled();
        else if (PreviousPogodaType == WyspaPogoda.Promien)
            OnPromienWeatherDisabled();
        else if (PreviousPogodaType == WyspaPogoda.Pochmurna)
            OnPochmurnaWeatherDisabled();
        else if (PreviousPogodaType == WyspaPogoda.Sloneczna)
            OnSlonecznaWeatherDisabled();
    }

    void SetWeatherNow(WyspaPogoda type)
    {
        // The piorun objects are visible only in storm weather.
        for (int i = 0; i < piorun.Length; i++)
            piorun[i].GetComponent<Renderer>().enabled = type == WyspaPogoda.Burzowa;

        Animation anim = pogoda[(int)type].GetComponent<Animation>();
        // Poses the weather object at the end of its show clip instead of playing it.
        anim["pogoda_show"].clip.SampleAnimation(anim.gameObject, 1.0f);

        // Unlike ChangeWeatherTo, this disables before it enables. Both hooks read the pogodaType
        // field, which is assigned only afterwards; OnBeforeEnter passes that same field, so they
        // act on the same weather.
        OnDisabledWeather();
        OnEnabledWeather(true);

        pogodaType = type;
    }

    void SwitchRain(bool Enabled)
    {
        // Off stops both emitters. On starts exactly one of them for rain or storm weather and
        // leaves both as they are for any other weather.
        if (Enabled == false)
        {
            RainParticleEmitterDeszczowa.emit = false;
            RainParticleEmitterBurzowa.emit = false;
        }
        else
        {
            if (pogodaType == WyspaPogoda.Burzowa)
            {                
                RainParticleEmitterDeszczowa.emit = false;
                RainParticleEmitterBurzowa.emit = true;
            }
            else if (pogodaType == WyspaPogoda.Deszczowa)
            {                
                RainParticleEmitterDeszczowa.emit = true;
                RainParticleEmitterBurzowa.emit = false;
            }
        }
    }

    private void StartLightIntensitiesInterpolator(WyspaPogoda pogoda)
    {
        // Each fade starts from the previous target, not from the value reached so far. For
        // example, a target of 0.2 on a light whose base is 2.0 ends at 0.4.
        LightIntensitiesInterpolator.StartValue = LightIntensitiesInterpolator.EndValue;
        LightIntensitiesInterpolator.EndValue = WeatherLightIntensities[(int)pogoda];
        LightIntensitiesInterpolator.Restart();

        ViolettLightIntensityInterpolator.StartValue = ViolettLightIntensityInterpolator.EndValue;
        ViolettLightIntensityInterpolator.EndValue = ViolettLightIntensities[(int)pogoda];
        ViolettLightIntensityInterpolator.Restart();
    }

    /// <summary>
    /// Same scheme as the light fade, over 2.5 seconds, feeding SetAmbientColor from Update.
    /// </summary>
    private void StartAmbientColorIntensityInterpolator(WyspaPogoda pogoda)
    {
        AmbientColorIntensityInterpolator.StartValue = AmbientColorIntensityInterpolator.EndValue;
        AmbientColorIntensityInterpolator.EndValue = WeatherAmbientColorIntensities[(int)pogoda];
        AmbientColorIntensityInterpolator.Restart();
    }

    private void OnBurzowaWeatherEnabled()
    {
        SwitchRain(true);

        // A storm is what drives the swans off; once they no longer block the pass, later storms
        // skip this.
        if (Scene.AreSwansBlockingPass() == true)
            Scene.GoAwaySwans();

        StartLightIntensitiesInterpolator(WyspaPogoda.Burzowa);
        StartAmbientColorIntensityInterpolator(WyspaPogoda.Burzowa);

        // The windmill turns at 10 in a storm, 5 in rain, 1 when sunny or cloudy and 0.5 in the
        // beam weather.
        wiatrakState.speed = 10.0f;

        RestartThunderboltTrigger();
    }

    private void OnBurzowaWeatherDisabled()
    {
        // When changing from storm to rain, OnDeszczowaWeatherEnabled has already switched to its
        // own emitter, so rain is not cut.
        if (pogodaType != WyspaPogoda.Deszczowa)
            SwitchRain(false);
    }

    private void RestartThunderboltTrigger()
    {
        // Range with float bounds includes both ends.
        float periodTime = UnityEngine.Random.Range(3.0f, 9.0f);
        ThunderboltTrigger.SetPeriod(periodTime);
        ThunderboltTrigger.Restart();
    }

    private void OnPromienWeatherEnabled(bool instant)
    {
        StartLightIntensitiesInterpolator(WyspaPogoda.Promien);
        StartAmbientColorIntensityInterpolator(WyspaPogoda.Promien);

        wiatrakState.speed = 0.5f;

        // An instant switch, as in SetWeatherNow, does not restart the flares timer.
        if ( !instant )
            FlaresTimer.Restart();
    }

    private void OnPromienWeatherDisabled()
    {
    }
    
    private void OnDeszczowaWeatherEnabled()
    {
        SwitchRain(true);

        // Flies are released only while some of them are not yet telekinesed; otherwise the
        // buzzing is force-stopped.
        if ( !Scene.AreAllFliesTelekinesed() )
        {
            SoundBzyczenieMuch.Play();
            Scene.UnleashFlies();
            // Expects a root-level object named MUCHY that has a Collider.
            GameObject muchy = GameObject.Find("/MUCHY");
            muchy.GetComponent<Collider>().enabled = true;
        }
        else
        {
            SoundBzyczenieMuch.ForceStop(true);
        }

        wiatrakState.speed = 5.0f;

        StartLightIntensitiesInterpolator(WyspaPogoda.Deszczowa);
        StartAmbientColorIntensityInterpolator(WyspaPogoda.Deszczowa);
    }

    private void OnDeszczowaWeatherDisabled()
    {
        // The rain is kept when the change is to storm.
        if (pogodaType != WyspaPogoda.Burzowa)
            SwitchRain(false);

        // On every exit from rain the collider is turned off, the buzz stops and the flies are
        // sent away.
        GameObject muchy = GameObject.Find("/MUCHY");
        muchy.GetComponent<Collider>().enabled = false;
            
        SoundBzyczenieMuch.Stop( true );
        Scene.FliesAway();
    }

    private void OnSlonecznaWeatherEnabled()
    {
        StartLightIntensitiesInterpolator(WyspaPogoda.Sloneczna);
        StartAmbientColorIntensityInterpolator(WyspaPogoda.Sloneczna);

        wiatrakState.speed = 1.0f;
    }

    private void OnSlonecznaWeatherDisabled()
    {
    }

    private void OnPochmurnaWeatherEnabled()
    {
        StartLightIntensitiesInterpolator(WyspaPogoda.Pochmurna);
        StartAmbientColorIntensityInterpolator( WyspaPogoda.Pochmurna );

        wiatrakState.speed = 1.0f;
    }
  
    private void OnPochmurnaWeatherDisabled()
    {
    }

    public void OnDivaChangedMusic(WyspaPogoda whichMusic)
    {
        // The music choice is passed straight through as the weather type.
        ChangeWeatherTo(whichMusic);
    }

    public void OnAllFliesTelekinesed()
    {
        SoundBzyczenieMuch.Stop(true);
    }

    public void Read( GameBinaryReader reader )
    {
        // Reads in the same order Write uses, current then previous. Only the fields are set here;
        // nothing is shown again until SetWeatherNow runs, as it does in OnBeforeEnter.
        pogodaType = (WyspaPogoda)reader.ReadInt32();
        PreviousPogodaType = (WyspaPogoda)reader.ReadInt32();
    }

    public void Write(GameBinaryWriter writer)
    {
        writer.Write((int)pogodaType);
        writer.Write((int)PreviousPogodaType);
    }

    /// <summary>
    /// Thunderbolts must have at least this many entries, since Update indexes them directly.
    /// </summary>
    private const int _THUNDERBOLTS_NO = 4;

    public void Update()
    {
        // Lights are written only while the interpolator reports progress. For example, a base of
        // 2.0 and a value of 0.4 give 0.8.
        if (LightIntensitiesInterpolator.Update() == true)
            for (int i = 0; i < Lights.Length; i++)
                Lights[i].intensity = LightsIntensity[i] * LightIntensitiesInterpolator.Value;

        if (ViolettLightIntensityInterpolator.Update() == true)
            ViolettLight.intensity = ViolettLightIntensityInterpolator.Value;

        // Rebuilds the tint from the stored AmbientColor each time, so factors never compound.
        if (AmbientColorIntensityInterpolator.Update() == true)
            SetAmbientColor(new Color(AmbientColor.r * AmbientColorIntensityInterpolator.Value,
                                                    AmbientColor.g * AmbientColorIntensityInterpolator.Value,
                                                    AmbientColor.b * AmbientColorIntensityInterpolator.Value,
                                                    AmbientColor.a));

        if (pogodaType == WyspaPogoda.Burzowa)
        {
            if (ThunderboltTrigger.Tick())
            {
                // The int bounds exclude 4, so thunder is 0 to 3.
                int thunder = UnityEngine.Random.Range(0, _THUNDERBOLTS_NO);
                Thunderbolts[thunder].ThunderInduction();

                // r is 0 to 99, so r > 70 gives a 29% chance of a second bolt. That bolt is
                // dropped if it picks the same index.
                int r = UnityEngine.Random.Range(0, 100);

                if (r > 70)
                {
                    int thunder2 = UnityEngine.Random.Range(0, _THUNDERBOLTS_NO);

                    if (thunder2 != thunder)
                        Thunderbolts[thunder2].ThunderInduction();
                }

                SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "12/piorun");
                StartLightPulsation();
                // Each bolt schedules the next one 3 to 9 seconds later.
                RestartThunderboltTrigger();
            }

            for (int i = 0; i < _THUNDERBOLTS_NO; i++)
                Thunderbolts[i].Update();

            // Runs after the interpolator writes above, so during a pulse its ambient and violet
            // values win.
            if (m_bPulsationEnabled)
                UpdateLightPulsation();
        }
    }


    /// <summary>
    /// Both colours have alpha 255, so the lerp only changes RGB.
    /// </summary>
    private Color m_PulsationMinColor = new Color(0.0f, 0.0f, 0.0f, 255.0f);
    private Color m_PulsationMaxColor = new Color(1.0f, 1.0f, 1.0f, 255.0f);
    /// <summary>
    /// Counted as cosine cycles per pulse, not per second: six full cycles over the 1.3 s pulse.
    /// </summary>
    const int _LIGHT_PULSATIONS_PERIODS_NO = 6;

    private float m_fLightPulsationAngle;
    private float m_fLightPulsationCurrentTime;
    private float m_fLightPulsationDuration;
    private float m_fLightPulsationAmplitude;
    private bool m_bPulsationEnabled;

    /// <summary>
    /// A new bolt restarts the 1.3 s pulse from zero, even while one is still running.
    /// </summary>
    private void StartLightPulsation()
    {
        m_fLightPulsationCurrentTime = 0.0f;
        m_fLightPulsationDuration = 1.3f;
        m_fLightPulsationAngle = 0.0f;
        m_fLightPulsationAmplitude = 1.0f;
        m_bPulsationEnabled = true;
    }

    /// <summary>
    /// Each frame, a cosine that decays by the cube of the remaining time drives three outputs: the
    /// colour of pogoda[0]'s material, the ambient tint and the violet light.
    /// </summary>
    private void UpdateLightPulsation()
    {
        float fPulsationFrequencyHz = _LIGHT_PULSATIONS_PERIODS_NO;
        // Update timer

        m_fLightPulsationCurrentTime += Time.deltaTime;

        // Clamping makes the last frame land exactly on fraction 1, where the amplitude is 0 and
        // every output settles to its base.
        if (m_fLightPulsationCurrentTime > m_fLightPulsationDuration)
        {
            m_fLightPulsationCurrentTime = m_fLightPulsationDuration;
            m_bPulsationEnabled = false;
        }

        // 0-1
        float fCurrentTimeFraction = m_fLightPulsationCurrentTime / m_fLightPulsationDuration;

        // angle - rad, 0-2*Pi*N
        m_fLightPulsationAngle = 2 * Mathf.PI * fCurrentTimeFraction * fPulsationFrequencyHz;

        // cos - (-1)-1
        float cosValue = -Mathf.Cos(m_fLightPulsationAngle);

        // amp - 1-0
        float fAmplitudeFraction = Mathf.Pow((1.0f - fCurrentTimeFraction), 3);
        // For example, at fraction 0.5 the amplitude is 0.5^3 = 0.125.
        m_fLightPulsationAmplitude = fAmplitudeFraction;

        // At the start, cosValue is -1 and the amplitude is 1, which gives 0, the min colour. At
        // fraction 1/12, cosValue is 1 and the amplitude is about 0.77, giving about 0.885. At the
        // end the result is 0.5.
        float fLightPulsationMainLightFraction = 0.5f + m_fLightPulsationAmplitude * cosValue * 0.5f;

        pogoda[0].GetComponent<Renderer>().material.color = Color.Lerp(m_PulsationMinColor, m_PulsationMaxColor, fLightPulsationMainLightFraction);

        // ambient color
        float fAmbientColorPulsationFraction = (1.0f - AmbientColorIntensityInterpolator.Value) / 2.0f;
        // Half of the headroom left above the current value, so the peaks reach at most 1.
        float fLightVioletPulsationFraction = (1.0f - ViolettLightIntensities[(int)WyspaPogoda.Burzowa]) / 2.0f;

        float fLightPulsationAmbientFraction = cosValue * fAmbientColorPulsationFraction;
        float fLightPulsationVioletFraction = cosValue * fLightVioletPulsationFraction;

        // Only the bright half-cycles are scaled down early, so the dips always return exactly to
        // the base.
        if (cosValue > 0)
        {
            fLightPulsationAmbientFraction *= fAmplitudeFraction;
            fLightPulsationVioletFraction *= fAmplitudeFraction;
        }

        fLightPulsationAmbientFraction += fAmbientColorPulsationFraction;
        fLightPulsationVioletFraction += fLightVioletPulsationFraction;

        // Worked with an ambient value of 0.8 (headroom 0.1): when cosValue is -1 the sum is 0 and
        // the result stays 0.8. At fraction 1/12 it is (0.077 + 0.1) × 0.59 ≈ 0.105, giving about
        // 0.905.
        float fQuick = Mathf.Pow(fAmplitudeFraction, 2);
        fLightPulsationAmbientFraction *= fQuick;
        fLightPulsationVioletFraction *= fAmplitudeFraction;

        fLightPulsationAmbientFraction += AmbientColorIntensityInterpolator.Value;
        SetAmbientColor(new Color( AmbientColor.r * fLightPulsationAmbientFraction, AmbientColor.g * fLightPulsationAmbientFraction, AmbientColor.b  * fLightPulsationAmbientFraction, AmbientColor.a ));

        // violet light

        fLightPulsationVioletFraction += ViolettLightIntensities[(int)WyspaPogoda.Burzowa];
        // The violet light pulses around its fixed storm intensity, not around the violet
        // interpolator's current value.
        ViolettLight.intensity = fLightPulsationVioletFraction;
    }
}
