/*
 * Sizes a circular danger zone made of two particle systems, "smoke" and "kulou", and a sphere
 * collider, all sharing one radius. Awake caches the particle modules and the prefab's base radius
 * and emission rate, then UpdateSphere applies a radius and scales emission in proportion to it.
 * refreshSmogByData places the zone from server data and also passes the radius to the minimap.
 * ComputerRedius works out a radius from server time against the EscapeConfig schedule, and as it
 * goes it writes the current target radius, tween time and next radius into TempNetData.
 */
using UnityEngine;

public class CircleController : MonoBehaviour {
    /// <summary>
    /// Particle module structs forward to the live particle system, so setting their properties
    /// changes it directly, while the MinMaxCurve copies do not and must be assigned back through
    /// the emission module.
    /// </summary>
    ParticleSystem.ShapeModule smokeShape;
    ParticleSystem.MinMaxCurve smokeEmitParams;

    ParticleSystem.ShapeModule kuluoShape;
    ParticleSystem.MinMaxCurve kuluoEmitParams;

    /// <summary>
    /// Prefab radius and constant emission rate, recorded in Awake; UpdateSphere divides by these
    /// radii, so they must be nonzero.
    /// </summary>
    float smokeShapeBaseRadius;
    float smokeEmitBaseMaxNum;

    float kuluoShapeBaseRadius;
    float kuluoEmitBaseMaxNum;

    SphereCollider sphere;

    /// <summary>
    /// Radius applied in Awake, before any server data has arrived.
    /// </summary>
    private float currentRadius = 400f;
    private float lastRadius = 160f;
    float percent;

    float smokeDamage = -10f;

    float x;
    float z;
    bool isBegin;

    float lastUpdateTime;

    /// <summary>
    /// Must run before UpdateSphere, which reads the cached modules and baselines; the children
    /// smoke, kulou and sphere are required.
    /// </summary>
    void Awake () {
        smokeShape = transform.Find("smoke").GetComponent<ParticleSystem>().shape;
        smokeEmitParams = transform.Find("smoke").GetComponent<ParticleSystem>().emission.rate;
        kuluoShape = transform.Find("kulou").GetComponent<ParticleSystem>().shape;
        kuluoEmitParams = transform.Find("kulou").GetComponent<ParticleSystem>().emission.rate;

        smokeShapeBaseRadius = smokeShape.radius;
        smokeEmitBaseMaxNum = smokeEmitParams.constant;

        kuluoShapeBaseRadius = kuluoShape.radius;
        kuluoEmitBaseMaxNum = kuluoEmitParams.constant;

        sphere = transform.Find("sphere").GetComponent<SphereCollider>();
        
        UpdateSphere(currentRadius);
    }

    /// <summary>
    /// Outside the start–end window the radius is pinned to the start or end radius and the tween
    /// time is zeroed; inside the window it comes from the EscapeConfig segment that the elapsed
    /// seconds fall in.
    /// </summary>
    float ComputerRedius()
    {
        if (Singleton<TempNetData>.Instance.serverTime >= Singleton<TempNetData>.Instance.circleEndTime)
        {
            Singleton<TempNetData>.Instance.circleRadius = EscapeConfig.smokeEndRadius;
            Singleton<TempNetData>.Instance.circleScaleTime = 0;
            return EscapeConfig.smokeEndRadius;
        }
        else if (Singleton<TempNetData>.Instance.serverTime <= Singleton<TempNetData>.Instance.circleStartTime)
        {
            Singleton<TempNetData>.Instance.circleRadius = EscapeConfig.smokeStartRadius;
            Singleton<TempNetData>.Instance.circleScaleTime = 0;
            return EscapeConfig.smokeStartRadius;
        }

        long spaceTime = Singleton<TempNetData>.Instance.serverTime - Singleton<TempNetData>.Instance.circleStartTime;
        // The cast applies to spaceTime before the division, so the millisecond difference is
        // truncated to int first and then turned into whole seconds.
        int diffTime = (int)spaceTime / 1000;

        // Segment a spans escapeTime[a] exclusive to escapeTime[a+1] inclusive, so an elapsed time
        // of exactly 0, or one beyond the last boundary, matches no segment and reaches the
        // fallback below.
        for (int a = 0; a < EscapeConfig.escapeTime.Length - 1; a++)
        {
            if (diffTime > EscapeConfig.escapeTime[a] && diffTime <= EscapeConfig.escapeTime[a + 1])
            {
                // Each stage uses two segments: an even a holds the stage radius and an odd a
                // shrinks it toward the next one.
                int smokeIndex = Mathf.FloorToInt(a /2);

                // This local shadows the field of the same name, so the field is left unchanged.
                float currentRadius = EscapeConfig.somkeRadius[smokeIndex];

                // Linear shrink, e.g. diffTime 52 gives a=1, stage 0: (52-45)/15 of the 90→50 gap,
                // so 90 - 40*0.467 ≈ 71.3.
                if (a%2 != 0)//缩紧
                {
                    float deltaTime = diffTime - EscapeConfig.escapeTime[a];
                    float delta = EscapeConfig.somkeTweenTime[smokeIndex + 1];
                    float extend = deltaTime / delta;

                    float diff = currentRadius - EscapeConfig.somkeRadius[smokeIndex + 1];
                    currentRadius = currentRadius - diff * extend;
                    // While shrinking, the published target is two stages ahead of the stage being
                    // left, with the next radius one further, or 0 past the table's end.
                    if (smokeIndex + 2 < EscapeConfig.somkeRadius.Length)
                    {
                        Singleton<TempNetData>.Instance.circleRadius = EscapeConfig.somkeRadius[smokeIndex + 2];
                        Singleton<TempNetData>.Instance.circleScaleTime = EscapeConfig.somkeTweenTime[smokeIndex + 1];
                        if (smokeIndex + 3 < EscapeConfig.somkeRadius.Length)
                        {
                            Singleton<TempNetData>.Instance.circleRadiusNext = EscapeConfig.somkeRadius[smokeIndex + 3];
                        }
                        else
                        {
                            Singleton<TempNetData>.Instance.circleRadiusNext = 0;
                        }
                    }
                }
                else
                {
                    // While holding, the published target is the following stage's radius.
                    if (smokeIndex + 1 < EscapeConfig.somkeRadius.Length)
                    {
                        Singleton<TempNetData>.Instance.circleRadius = EscapeConfig.somkeRadius[smokeIndex + 1];
                        Singleton<TempNetData>.Instance.circleScaleTime = EscapeConfig.somkeTweenTime[smokeIndex + 1];
                        if (smokeIndex == 0)
                        {
                            Singleton<TempNetData>.Instance.circleRadiusNext = EscapeConfig.somkeRadius[smokeIndex + 2];
                        }
                        else if (smokeIndex + 2 < EscapeConfig.somkeRadius.Length)
                        {
                            Singleton<TempNetData>.Instance.circleRadiusNext = EscapeConfig.somkeRadius[smokeIndex + 2];
                        }
                        else
                        {
                            Singleton<TempNetData>.Instance.circleRadiusNext = 0;
                        }
                    }
                }

                return currentRadius;
            }
        }

        // Reached for elapsed times matched by no segment.
        Singleton<TempNetData>.Instance.circleRadius = EscapeConfig.smokeStartRadius;
        return EscapeConfig.smokeStartRadius;
    }
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Server x and y map to local x and z, and the height is kept as it is.
    /// </summary>
    public void refreshSmogByData(ToxicSmog smogData)
    {
        transform.localPosition = new Vector3( smogData.x, transform.localPosition.y, smogData.y);               
        UpdateSphere(smogData.radius);

        Singleton<MiniMapManager>.Instance.setFogRadius(smogData.radius);
    }

    public void Begin()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears isBegin and halts coroutines on this behaviour; the zone's GameObject stays active.
    /// </summary>
    public void Stop()
    {
        isBegin = false;
        StopAllCoroutines();
    }

    void UpdateSphere(float radius)
    {
        smokeShape.radius = radius;
        smokeShape.length = 60;

        kuluoShape.radius = radius;
        kuluoShape.length = 60;

        sphere.radius = radius;

        // Emission scales linearly with radius at half the base rate per base radius, e.g. base
        // radius 10, base rate 100, radius 40 gives 40/10*0.5*100 = 200.
        float len = radius / smokeShapeBaseRadius * 0.5f * smokeEmitBaseMaxNum;
        smokeEmitParams.constant = len;
        ParticleSystem.EmissionModule smokeEmission = transform.Find("smoke").GetComponent<ParticleSystem>().emission;
        smokeEmission.rate = smokeEmitParams;

        float len2 = radius / kuluoShapeBaseRadius * 0.5f * kuluoEmitBaseMaxNum;
        kuluoEmitParams.constant = len2;
        ParticleSystem.EmissionModule kuluoEmission = transform.Find("kulou").GetComponent<ParticleSystem>().emission;
        kuluoEmission.rate = kuluoEmitParams;

        // Records the radius most recently applied.
        lastRadius = radius;
    }
}
