/// <summary>
/// Drives a car rigidbody from player input, or holds it still when input is off. Each physics
/// step, FixedUpdate reads the axes and then runs one of two branches: HandlePhysics for grounded
/// driving, with engine, braking, cornering and steering, or GimbalControl for air control.
/// UpdateWheels then spins the wheel graphics, emits tire effects, plays skid sound and refreshes
/// carGrounded for the next step. Update sets the engine or air sound's pitch and volume. The mode
/// setup methods (InitRacing, InitInterceptor, InitHotDog) strip components and pick a suspension.
/// CarUp and CarDown swap the collider material and turn the air-control score in boostTemp into
/// turbo.
/// </summary>
[System.Serializable]
public class CarP : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Filled in Awake with every AudioSource on the object and read by index. Index 0 carries the
    /// engine sound, index 1 the sound started in CarUp, and index 2 the wheel sound whose clip the
    /// suspension methods swap.
    /// </summary>
    public object audioSources;
    private bool raceMode;

    private UnityEngine.Transform thisTrans;
    private UnityEngine.Rigidbody thisRigB;

    public UnityEngine.Transform wheelFR;
    public UnityEngine.Transform wheelFL;
    public UnityEngine.Transform wheelBR;
    public UnityEngine.Transform wheelBL;
    public UnityEngine.Transform suspensionRig;

    public UnityEngine.BoxCollider downTrigger;

    public TurboP turbo;

    public UnityEngine.GameObject blobShadow;

    public UnityEngine.Renderer brakeGO;
    public UnityEngine.Material brakeON;
    public UnityEngine.Material brakeOFF;
    public UnityEngine.Renderer carBody;

    public UnityEngine.Transform[] tireFX;
    public UnityEngine.Transform currentTireFX;
    public bool fxON = true;

    public UnityEngine.AudioClip asphaltSFX;
    public UnityEngine.AudioClip groundSFX;

    public float wheelRadius = 0.34f;
    public float cogY = -0.6f;
    public float kmPerH;

    public UnityEngine.PhysicMaterial airPhysic;
    public UnityEngine.PhysicMaterial groundPhysic;

    public float maxCornerAccel = 100F;   //Default value
    public float maxBrakeAccel = 60F;     //Default value
    public float handlingTendency = 0.5F; //Default value
    public float turnGrip = 2F;
    public float steerControl = 0.5F;
    public float baseControl = 0.5F;

    public int lowSpeedSteerAngle = 45;
    public int highSpeedSteerAngle = 20;
    public int highSpeed = 200;

    public int maxTorque = 900; //Power
    public int minRPM = 700;
    public int maxRPM = 8000;
    public int baseRPM = 8000;

    public int shiftDownRPM = 5000;
    public int shiftUpRPM = 7500;

    /// <summary>
    /// Index 0 is reverse, with a negative ratio so reverse engine RPM comes out negative. Indices
    /// 1 to 4 are the forward gears. AutomaticTransmission never goes above index 4.
    /// </summary>
    private float[] gearRatios = new float[] { -1.0f, 2.66f, 1.78f, 1.30f, 1.00f };
    private float finalDriveRatio = 3.40f;

    public int lowGimbal = 500;
    public int highGimbal = 2500;

    public bool queryUserInput = true;
    private bool onGround;

    private float motor;
    private float engineSfxAdj;
    private float brake;
    private float handbrake;
    private float cornerSlip;
    private float slipAngle;
    private float steer;
    private float steerADJ;
    private float steerVelo;
    private float wRotation;
    private float rev;

    private UnityEngine.Component[] wheels;
    private float wheelRPM;
    /// <summary>
    /// Also serves as the index into gearRatios. It drops to 0 when HandlePhysics enters reverse.
    /// </summary>
    private int gear = 1;

    public bool carGrounded;
    public bool highAir;
    public bool asphaltSuspOn;

    public float engineRPM;
    public UnityEngine.Vector3 velo;
    public float carSpeed;
    public int reverseFactor = 1;
    public float curSteerAngle = 30.0f;

    public float slip;
    public float gimbal;

    public int curGimbal = 500;

    /// <summary>
    /// HandlePhysics does not read this. GroundSuspension sets it to -4 and AsphaltSuspension to
    /// -2.
    /// </summary>
    public float currentDropForce = -2.0f;
    public float boostMod = 1.0f;
    /// <summary>
    /// Adds up gimbal on each physics step in the air, then is handed to the turbo and cleared in
    /// CarDown.
    /// </summary>
    public float boostTemp;

    public bool brakeActive;
    public bool skidOn;

    /// <summary>
    /// Set only by StopCar. It lets SetUserInput(false) also stop every audio source.
    /// </summary>
    private bool autoStop;

    public virtual void InitRacing()
    {
        raceMode = true;
        // This disables input at race start; the caller is expected to turn it back on.
        StartCoroutine(SetUserInput(false));
        UnityEngine.Object.Destroy(GetComponentInChildren(typeof(ResetCarLocal)));
        if (GameManager.instance.currentStyle == 2)
        {
            UnityEngine.Object.Destroy(GetComponent(typeof(RestartToTrack)));
            // The component is added by its type name as a string.
            gameObject.AddComponent("NoReset");
        }
        UnityEngine.Object.Destroy(GetComponentInChildren(typeof(CollisionTriggerP)));
        // These track numbers get asphalt suspension; all others keep the current suspension.
        if (GameManager.instance.track == 1 || GameManager.instance.track == 4)
            ChangeSuspension(true);
        LowerDownTrigger();
    }

    public virtual void InitInterceptor()
    {
        StartCoroutine(SetUserInput(false));
        UnityEngine.Object.Destroy(GetComponent(typeof(CarCheckPoint)));
        UnityEngine.Object.Destroy(GetComponent(typeof(RestartToTrack)));
        UnityEngine.Object.Destroy(GetComponentInChildren(typeof(CollisionTriggerRaceP)));
        gameObject.layer = 16;
        ChangeSuspension(false);
        LowerDownTrigger();
    }

    public virtual void InitHotDog()
    {
        StartCoroutine(SetUserInput(false));
        UnityEngine.Object.Destroy(GetComponent(typeof(CarCheckPoint)));
        UnityEngine.Object.Destroy(GetComponent(typeof(RestartToTrack)));
        UnityEngine.Object.Destroy(GetComponentInChildren(typeof(CollisionTriggerRaceP)));
        ChangeSuspension(false);
        LowerDownTrigger();
    }

    public virtual System.Collections.IEnumerator SetUserInput(object enableInput)
    {
        // The argument arrives as an object and is unboxed to bool, so callers must pass a
        // boolean.
        queryUserInput = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(enableInput);
        // Waits one frame before changing drag.
        yield return null;

        if (!queryUserInput)
        {
            // Drag of 1000 brings the body to a near stop within a few steps. FixedUpdate's forced
            // brake then holds it.
            thisRigB.drag = 1000;
            thisRigB.angularDrag = 1000;
            slipAngle = 0;
            StopWheelSFX();

            if (!autoStop)
                yield break;

            System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(audioSources);
            while (enumerator.MoveNext())
            {
                object item = enumerator.Current;
                if (!(item is UnityEngine.AudioSource))
                    item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.AudioSource));
                UnityEngine.AudioSource source = (UnityEngine.AudioSource)item;
                source.Stop();
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, source);
            }
        }
        else
        {
            // These are the normal driving drag values restored when input comes back.
            thisRigB.drag = 0.01f;
            thisRigB.angularDrag = 0.8f;
        }
    }

    public virtual void LowerDownTrigger()
    {
        // Moves the down trigger's local centre 0.75 below the car's origin.
        float yOffset = -0.75f;
        UnityEngine.Vector3 center = downTrigger.center;
        center.y = yOffset;
        downTrigger.center = center;
    }

    public virtual void ChangeSuspension(bool asphalt)
    {
        // The flag is set to the opposite state first so that the target method's guard always
        // passes. Passing true forces the asphalt setup even when asphalt is already on.
        if (asphalt)
        {
            asphaltSuspOn = false;
            AsphaltSuspension();
        }
        else
        {
            asphaltSuspOn = true;
            GroundSuspension();
        }
    }

    public virtual void StopCar(bool race)
    {
        autoStop = true;
        queryUserInput = false;

        if (race)
        {
            // Only a race end posts the turbo surplus before the boost stops.
            turbo.PostSurplus();
            turbo.StopBoost();
            turbo.enabled = false;
        }
        else
        {
            turbo.StopBoost();
            turbo.enabled = false;
        }
    }

    public virtual void SetUpgrades()
    {
        carBody.material = GameManager.instance.pCarColor;

        // Each upgrade level adds 200 RPM. For example, level 2 raises maxRPM and baseRPM by 400.
        // Each call adds the bonus again, so this runs once per car.
        int speedBonus = checked(GameManager.instance.pCarSpeedU * 200);
        checked { maxRPM += speedBonus; }
        checked { baseRPM += speedBonus; }

        // Each pickup level adds 20 torque. For example, level 3 turns 900 into 960.
        int pickupBonus = checked(GameManager.instance.pCarPickupU * 20);
        checked { maxTorque += pickupBonus; }
    }

    public virtual System.Collections.IEnumerator SetRims(UnityEngine.GameObject rim)
    {
        // The delay lets Start fill the wheels array first. Without it, wheels may still be null.
        yield return new UnityEngine.WaitForSeconds(0.1f);
        int i = 0;
        for (; i < wheels.Length; i = checked(i + 1))
            ((WheelP)wheels[i]).SetRim(rim);
    }

    public virtual void Awake()
    {
        thisTrans = transform;
        thisRigB = rigidbody;
        // This must run before any index lookup on audioSources, including in Start and Init.
        audioSources = GetComponents(typeof(UnityEngine.AudioSource));

        UnityEngine.AudioSource source;
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(audioSources);
        while (enumerator.MoveNext()) {
            object item = enumerator.Current;
            if (!(item is UnityEngine.AudioSource))
                item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof (UnityEngine.AudioSource));
            source = (UnityEngine.AudioSource)item;
            source.Stop();
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, source);
        }
        // Source 0 is left stopped at full volume and pitch 0.7. Init starts it later.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(
            Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 0 }), "volume", 1f);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(
            Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 0 }), "pitch", 0.7f);
    }

    public virtual void Start()
    {
        if (StatusManager.instance.pShadowQ != 1)
        {
            UnityEngine.Object.Destroy(blobShadow);
            blobShadow = null;
        }
        wheels = GetComponentsInChildren(typeof(WheelP));
        turbo = (TurboP)GetComponentInChildren(typeof(TurboP));
        UnityEngine.GameObject vehicleFX = UnityEngine.GameObject.Find("/VehicleFX");
        // The tireFX array must already have two slots from the inspector. A scene root named
        // VehicleFX must exist, or vehicleFX is null here.
        tireFX[0] = vehicleFX.transform.Find("DirtFX");
        tireFX[1] = vehicleFX.transform.Find("SmokeFX");
        if (StatusManager.instance.pCarFXQ == 0)
            fxON = false;
        // Init waits on a timer, so the rest of setup finishes after Start returns.
        StartCoroutine(Init());
    }

    public virtual System.Collections.IEnumerator Init()
    {
        if (StatusManager.instance.pMusicV == 1)
            baseControl = 0.35f;
        // Starts the engine at idle so the first Update pitch sits above the floor.
        engineRPM = minRPM;

        UnityEngine.Vector3 cog = thisRigB.centerOfMass;
        cog.y = cogY;
        // Lowers the centre of mass to cogY. FixedUpdate sets it again on each grounded step.
        thisRigB.centerOfMass = cog;

        brakeGO.material = brakeOFF;
        turbo.InitBoost();
        gear = 1;

        // The engine sound starts half a second after setup.
        yield return new UnityEngine.WaitForSeconds(0.5f);
        UnityScript.Lang.UnityRuntimeServices.Invoke(
            Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 0 }), "Play",
            new object[0], typeof(UnityEngine.MonoBehaviour));
    }

    public virtual void UpdateWheels()
    {
        onGround = false;
        bool skid = false;
        bool skidAuthority = false;
        // Skid is allowed above 6 degrees of slip, or while braking above 10 m/s. && binds tighter
        // than ||.
        if (slipAngle > 6.0f || brakeActive && carSpeed > 10) skidAuthority = true;
        int i = 0;
        for (; i < wheels.Length; i = checked(i + 1)) {
            if (((WheelP)wheels[i]).steerable) {
                // One rotation angle is shared by all wheels, and only steerable wheels advance
                // it. For example, wheelRPM 600 at rev 1 with a 0.02 step adds
                // 600/60*360*0.02*0.25 = 18 degrees.
                wRotation += wheelRPM / 60.0f * rev * 360.0f * UnityEngine.Time.fixedDeltaTime * 0.25f;
                wRotation = UnityEngine.Mathf.Repeat(wRotation, 360.0f);

                ((WheelP)wheels[i]).graphic.localRotation =
                    (UnityEngine.Quaternion)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",
                        UnityEngine.Quaternion.Euler(wRotation, curSteerAngle * steer, 0), ((WheelP)wheels[i]).originalRotation);
            }
            else ((WheelP)wheels[i]).graphic.localRotation =
                (UnityEngine.Quaternion)Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",
                    UnityEngine.Quaternion.Euler(wRotation, 0, 0), ((WheelP)wheels[i]).originalRotation);
            // Tire effects spawn at each grounded wheel's contact point. They share one emitter
            // that moves from wheel to wheel within the loop.
            if (((WheelP)wheels[i]).grounded) {
                onGround = true;
                if (skidAuthority) {
                    skid = true;
                    // currentTireFX is never set in this class; it must be assigned before effects
                    // are on.
                    if (fxON) {
                        currentTireFX.position = ((WheelP)wheels[i]).hit.point;
                        currentTireFX.particleEmitter.worldVelocity = velo * 0.8f;
                        currentTireFX.particleEmitter.Emit();
                    }
                }
            }
            // onGround only ever turns true, so after the loop this holds whether any wheel is
            // grounded. With no wheels it is left unchanged.
            carGrounded = onGround;
        }
        if (skid) PlayWheelSFX();
        else StopWheelSFX();
    }

    public virtual void PlayWheelSFX()
    {
        skidOn = true;
        // Starts the clip only if it is not already playing, so repeat calls each step do not
        // restart it.
        if (!Boo.Lang.Runtime.RuntimeServices.ToBool(
                UnityScript.Lang.UnityRuntimeServices.GetProperty(
                    Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 2 }), "isPlaying")))
            UnityScript.Lang.UnityRuntimeServices.Invoke(
                Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 2 }), "Play",
                new object[0], typeof(UnityEngine.MonoBehaviour));
    }

    public virtual void StopWheelSFX()
    {
        skidOn = false;
        UnityScript.Lang.UnityRuntimeServices.Invoke(
            Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 2 }), "Stop",
            new object[0], typeof(UnityEngine.MonoBehaviour));
    }

    public virtual void AutomaticTransmission()
    {
        if (gear > 0) {
            // Shifts at most one gear per call. Above 7500 RPM it goes up to gear 4 at most, and
            // below 5000 it goes down to gear 1 at least. Reverse, gear 0, never shifts.
            if (engineRPM > shiftUpRPM && gear < checked(UnityScript.Lang.Extensions.get_length(gearRatios) - 1)) gear = checked(gear + 1);
            if (engineRPM < shiftDownRPM && gear > 1) gear = checked(gear - 1);
        }
    }

    public virtual float CalcEngine()
    {
        // Any braking above 0.1 cuts throttle and skips the gear update, so engineRPM keeps its
        // last value.
        if (brake + handbrake > 0.1f) motor = 0;
        else {
            AutomaticTransmission();
            // For example, wheelRPM 600 in gear 1 gives 600*2.66*3.40 = 5426.4 RPM.
            engineRPM = wheelRPM * gearRatios[gear] * finalDriveRatio;
            float engAdjust;
            float curveAdjust;
            float driveRatio;
            if (gear > 0) {
                if (engineRPM < minRPM) engineRPM = minRPM;
                if (engineRPM < maxRPM) {
                    // The torque curve peaks at half of maxRPM. At 4000 of 8000, engAdjust is 0
                    // and curveAdjust is 1. At idle, 700 gives engAdjust -0.825 and curveAdjust
                    // about 0.66. Output falls toward 0.5 near maxRPM, and at maxRPM or above it
                    // is 0.
                    engAdjust = 2.0f * (engineRPM / maxRPM) - 1;
                    curveAdjust = 0.5f * (-engAdjust * engAdjust + 2);
                    // Gear 1 gives 2.66*3.40/0.34 = 26.6, so lower gears give more force.
                    driveRatio = gearRatios[gear] * finalDriveRatio / wheelRadius;
                    return motor * maxTorque * curveAdjust * driveRatio;
                }
                return 0;
            } else {
                // Reverse RPM is negative because its ratio is -1. The curve uses the magnitude,
                // capped at 3000, at double torque.
                float reverseRPM = UnityEngine.Mathf.Abs(engineRPM);
                if (reverseRPM < 3000) {
                    engAdjust = 2.0f * (reverseRPM / 3000) - 1;
                    curveAdjust = 0.5f * (-engAdjust * engAdjust + 2);
                    // The -1 ratio makes driveRatio -10, which points the force backward.
                    driveRatio = gearRatios[gear] * finalDriveRatio / wheelRadius;
                    return motor * checked(maxTorque * 2) * curveAdjust * driveRatio;
                }
                return 0;
            }
        }
        return 0;
    }

    public virtual void HandlePhysics()
    {
        velo = thisRigB.velocity;
        carSpeed = velo.magnitude;
        // This takes speed straight from the body's speed, not from the wheels. For example, 20
        // m/s gives 600.
        wheelRPM = carSpeed * 60.0f * 0.5f;
        // Clears yaw spin, so turning comes only from the Rotate call at the end.
        thisRigB.angularVelocity = new UnityEngine.Vector3(thisRigB.angularVelocity.x, 0, thisRigB.angularVelocity.z);

        UnityEngine.Vector3 forward = thisTrans.TransformDirection(UnityEngine.Vector3.forward);
        UnityEngine.Vector3 flatForward = UnityEngine.Vector3.Normalize(new UnityEngine.Vector3(forward.x, 0, forward.z));
        UnityEngine.Vector3 flatVelo = new UnityEngine.Vector3(velo.x, 0, velo.z);

        // Gives 1 when moving forward and -1 when moving backward. A zero dot gives 0.
        rev = UnityEngine.Mathf.Sign(UnityEngine.Vector3.Dot(flatVelo, flatForward));

        // Reverse is entered by braking while already rolling backward, or while almost stopped.
        // Flat speed below about 0.71 m/s, with a squared value under 0.5, counts as stopped.
        if ((rev < 0 || !(flatVelo.sqrMagnitude >= 0.5f)) && brake > 0.1f) {
            gear = 0;
            turnGrip = 1.2f;
            reverseFactor = 2;
            steerControl = 0.5f;
            // In reverse, slip is measured against the rear direction and scaled to a quarter, so
            // reverse skids start later.
            if (carSpeed > 20) slipAngle = UnityEngine.Vector3.Angle(-forward, velo) * 0.25f;
            else slipAngle = 0;
        } else {
            if (carSpeed > 20) {
                slipAngle = UnityEngine.Vector3.Angle(forward, velo);
                steerControl = baseControl;
            } else {
                slipAngle = 0;
                steerControl = 0.5f;
            }
        }

        if (gear == 0) {
            // In reverse, the pedals swap: the brake axis drives and the throttle axis brakes.
            // Pressing throttle while moving forward or nearly still then returns to gear 1.
            float swap = brake;
            brake = motor;
            motor = swap;
            if ((rev > 0 || !(flatVelo.sqrMagnitude >= 0.5f)) && brake > 0.1f) {
                gear = 1;
                turnGrip = 2.0f;
                reverseFactor = 1;
            }
        }

        UnityEngine.Vector3 engineForce = flatForward * CalcEngine();
        // The handbrake counts half. The button's 4 adds 2, and FixedUpdate's forced stop gives 2
        // + 0.5 = 2.5.
        float absBrake = brake + handbrake * 0.5f;
        if (absBrake > 0.5f) {
            brakeActive = true;
            brakeGO.material = brakeON;
        } else {
            brakeActive = false;
            brakeGO.material = brakeOFF;
        }
        // Brakes against the flat velocity. This is zero when the car is still, since normalizing
        // a zero vector gives zero.
        UnityEngine.Vector3 braking = -flatVelo.normalized * absBrake * (thisRigB.mass * 0.2f) * maxBrakeAccel;
        flatForward *= flatVelo.magnitude;
        // Builds the velocity the car would have if it moved exactly where the wheels point.
        // Cornering force pushes the real velocity toward it.
        flatForward = UnityEngine.Quaternion.AngleAxis(steer * curSteerAngle, UnityEngine.Vector3.up) * flatForward;
        flatForward *= rev;
        float driftMag = (flatVelo - flatForward).magnitude;
        float corneringForceMag = maxCornerAccel;
        // Caps cornering at maxCornerAccel. Smaller drifts are corrected in full.
        if (corneringForceMag > driftMag) corneringForceMag = driftMag;
        UnityEngine.Vector3 corneringForce = -(flatVelo - flatForward).normalized * corneringForceMag * thisRigB.mass * turnGrip;

        // Slip grows with the cube of how close the cap is. For example, a drift of 50 with a cap
        // of 100 gives 0.125.
        cornerSlip = UnityEngine.Mathf.Pow(corneringForceMag / maxCornerAccel, 3);
        // The force is applied 0.7 below the origin along the car's up axis.
        thisRigB.AddForceAtPosition(braking + engineForce * boostMod + corneringForce,
            thisTrans.position + thisTrans.up * -0.7f);
        // Steering response is strong at low speed: 16 at rest, and 2 at 7 m/s.
        float powerSteer = 15 / (2 * carSpeed + 1) + 1;
        // High slip limits steering. For example, 0.125 slip with tendency 0.5 leaves 0.9375.
        // Steering that opposes the current turn is never limited.
        float restrictSteer = 1.0f - handlingTendency * cornerSlip;
        if (rev * steer * steerVelo < 0) restrictSteer = 1;
        float calcMaxSteer = 2.0f * UnityEngine.Time.fixedDeltaTime * restrictSteer;
        float adjCarSpeed;
        // Above 1 m/s the speed factor grows only as speed to the 0.3 power, so steering does not
        // scale linearly.
        adjCarSpeed = carSpeed < 1.0f ? carSpeed : UnityEngine.Mathf.Pow(velo.magnitude, 0.3f);
        float newSteerVelo = rev * steer * adjCarSpeed * steerControl * UnityEngine.Time.fixedDeltaTime;
        if (carSpeed < 0.1f) newSteerVelo = 0;
        // steerVelo eases toward the target by a fixed step each physics step. It stops at the
        // target and does not overshoot it.
        if (newSteerVelo > steerVelo) {
            steerVelo += 0.02f * UnityEngine.Time.fixedDeltaTime * powerSteer;
            if (newSteerVelo < steerVelo) steerVelo = newSteerVelo;
        } else {
            steerVelo -= 0.02f * UnityEngine.Time.fixedDeltaTime * powerSteer;
            if (newSteerVelo > steerVelo) steerVelo = newSteerVelo;
        }
        steerVelo = UnityEngine.Mathf.Clamp(steerVelo, -calcMaxSteer, calcMaxSteer);

        // Converts radians to degrees for Rotate. Reverse doubles the turn rate.
        thisTrans.Rotate(UnityEngine.Vector3.up * steerVelo * 57.295788f * reverseFactor);
    }

    public virtual void FixedUpdate()
    {
        if (queryUserInput) {
            brake = UnityEngine.Mathf.Clamp01(-UnityEngine.Input.GetAxis("Vertical"));
            // The handbrake is 4 while held, which far exceeds the brake axis range of 0 to 1.
            handbrake = UnityEngine.Input.GetButton("Fire2") ? 4.0f : 0;
            steer = UnityEngine.Input.GetAxis("Horizontal");
            motor = UnityEngine.Mathf.Clamp01(UnityEngine.Input.GetAxis("Vertical"));
        } else {
            motor = 0;
            // With input off, a constant brake and handbrake hold the car. They also keep
            // CalcEngine from producing thrust.
            brake = 2;
            handbrake = 1;
        }
        // carGrounded comes from the previous step's UpdateWheels, so the first airborne step
        // still runs ground physics.
        if (carGrounded) {
            UnityEngine.Vector3 cog = thisRigB.centerOfMass;
            cog.y = cogY;
            thisRigB.centerOfMass = cog;
            thisRigB.maxAngularVelocity = 4;
            HandlePhysics();
        } else {
            UnityEngine.Vector3 cog = thisRigB.centerOfMass;
            cog.y = 0;
            thisRigB.centerOfMass = cog;
            // In the air the centre of mass rises to the origin and spin is allowed up to 10
            // instead of 4, which makes flips easier.
            thisRigB.maxAngularVelocity = 10;
            GimbalControl();
        }
        UpdateWheels();
        // Converts m/s to km/h. For example, 20 m/s gives 72.
        kmPerH = thisRigB.velocity.magnitude * 3600 / 1000;
        // Steering angle narrows with speed. At 72 km/h it is 45 - 25*0.36 = 36 degrees, and at
        // 200 km/h or more it is 20.
        curSteerAngle = UnityEngine.Mathf.Lerp(lowSpeedSteerAngle, highSpeedSteerAngle, kmPerH / highSpeed);
    }

    public virtual void Update()
    {
        if (!highAir) {
            // For example, full throttle at 4000 of 8000 baseRPM gives 0.2 + 0.4 + 0.7 = 1.3.
            Boo.Lang.Runtime.RuntimeServices.SetProperty(
                Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 0 }), "pitch",
                motor * 0.2f + engineRPM / baseRPM * 0.8f + 0.7f);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(
                Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 0 }), "volume",
                0.5f + 0.8f * motor + 0.2f * engineRPM / maxRPM);
        }
        else Boo.Lang.Runtime.RuntimeServices.SetProperty(
            Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 1 }), "pitch",
            gimbal * 0.2f + 0.8f);
    }

    public virtual void GroundSuspension()
    {
        // Runs only when asphalt is on. It lowers the rig anchor to 0.05 and swaps the wheel clip
        // to the louder ground sound.
        if (asphaltSuspOn) {
            currentDropForce = -4;

            UnityEngine.Vector3 anchor = suspensionRig.localPosition;
            anchor.y = 0.05f;
            suspensionRig.localPosition = anchor;

            asphaltSuspOn = false;
            Boo.Lang.Runtime.RuntimeServices.SetProperty(
                Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 2 }), "clip",
                groundSFX);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(
                Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 2 }), "volume", 0.7f);
        }
    }

    public virtual void AsphaltSuspension()
    {
        // Runs only when asphalt is off. It raises the rig anchor to 0.1 and swaps to the asphalt
        // sound at 0.3 volume.
        if (!asphaltSuspOn) {
            currentDropForce = -2;

            UnityEngine.Vector3 anchor = suspensionRig.localPosition;
            anchor.y = 0.1f;
            suspensionRig.localPosition = anchor;

            asphaltSuspOn = true;
            Boo.Lang.Runtime.RuntimeServices.SetProperty(
                Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 2 }), "clip",
                asphaltSFX);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(
                Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 2 }), "volume", 0.3f);
        }
    }

    public virtual void CarDown()
    {
        collider.material = groundPhysic;
        highAir = false;
        UnityScript.Lang.UnityRuntimeServices.Invoke(
            Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 1 }), "Stop",
            new object[0], typeof(UnityEngine.MonoBehaviour));
        // The turbo receives the air score, and so does the race manager in race mode. Both are
        // cleared afterward, so each landing counts only its own jump.
        turbo.GimbalToBoost(boostTemp);
        if (raceMode)
            RaceManager.instance.SetGimbalBonus(boostTemp);
        gimbal = 0;
        boostTemp = 0;
    }

    public virtual void CarUp()
    {
        collider.material = airPhysic;
        highAir = true;
        // Drops engine volume while airborne. Update stops changing it until CarDown clears
        // highAir.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(
            Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 0 }), "volume", 0.5f);
        UnityScript.Lang.UnityRuntimeServices.Invoke(
            Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "audioSources", new object[] { 1 }), "Play",
            new object[0], typeof(UnityEngine.MonoBehaviour));
    }

    public virtual void ProMarkerHit() => turbo.ProMarkerToBoost();

    public virtual void GimbalControl()
    {
        velo = thisRigB.velocity;
        carSpeed = velo.magnitude;
        // Reads input directly, so air control works even when queryUserInput is false.
        float getVertical = UnityEngine.Input.GetAxis("Vertical");
        if (getVertical > 0) thisRigB.AddRelativeTorque(UnityEngine.Vector3.right * curGimbal);
        else if (getVertical < 0) thisRigB.AddRelativeTorque(UnityEngine.Vector3.right * checked(0 - curGimbal));
        float getHorizontal = UnityEngine.Input.GetAxis("Horizontal");
        if (getHorizontal > 0) thisRigB.AddRelativeTorque(UnityEngine.Vector3.forward * -1500);
        else if (getHorizontal < 0) thisRigB.AddRelativeTorque(UnityEngine.Vector3.forward * 1500);
        float flatAdj = UnityEngine.Input.GetAxis("Flat");
        if (flatAdj > 0) thisRigB.AddRelativeTorque(UnityEngine.Vector3.up * -6000);
        else if (flatAdj < 0) thisRigB.AddRelativeTorque(UnityEngine.Vector3.up * 6000);
        // Input strength is scored from 0 to 1. For example, vertical 0.5 alone gives 0.75, and a
        // full vertical reaches 1.
        gimbal = UnityEngine.Mathf.Clamp01((UnityEngine.Mathf.Abs(getVertical) + UnityEngine.Mathf.Abs(flatAdj)) * 1.5f +
                                 UnityEngine.Mathf.Abs(getHorizontal));
        boostTemp += gimbal;
    }

    public virtual void Main()
    {
    }
}
