/*
 * Drives a computer-controlled car with a Rigidbody. Each FixedUpdate asks the active WayPoint for
 * a target point, turns it into a steer value and sets motor and brake from the input flag and the
 * waypoint. It runs the drive, brake and cornering forces only while a wheel is grounded, then
 * animates the wheels and tire effects. Entering a waypoint trigger advances the route and can
 * record a reset pose that the stuck-car coroutines return to. InitRacing or InitInterceptor sets
 * the car up for one game mode, and SetUserInput turns driving on or off and starts the reset
 * watcher.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarAI1 : MonoBehaviour
{
    public int carNumber;
    private Transform thisTrans;
    private Rigidbody thisRigB;
    public AudioSource engineSFX;
    public GameObject hitTrig;
    public Transform wheelFR;
    public Transform wheelFL;
    public Transform wheelBR;
    public Transform wheelBL;
    public Transform suspensionRig;
    public BoxCollider downTrigger;
    public GameObject blobShadow;
    public Renderer brakeGO;
    public Material brakeON;
    public Material brakeOFF;
    public Renderer carBody;
    public Transform[] tireFX;
    public Transform currentTireFX;
    public bool fxON = true;
    public float wheelRadius = 0.34f;
    public float cogY = -0.6f;
    public PhysicMaterial airPhysic;
    public PhysicMaterial groundPhysic;
    public WayPoint activeWayPoint;
    public WayPoint resetWayPoint;
    public Vector3 resetPosition;
    public Quaternion resetRotation;
    public int revReset;
    /// <summary>
    /// Speed modifiers that FlipPerformance alternates between; InitRacing sets both from the track
    /// and style.
    /// </summary>
    private float smHigh = 0.15f;
    private float smLow = -0.15f;
    public float speedMod;
    public float brakeMod;
    public float turnGripL = 2f;
    public float turnGripH = 2.4f;
    public float lineMod;
    public float maxCornerAccel = 100f;
    public float maxBrakeAccel = 60f;
    public float handlingTendency = 0.5f;
    public float turnGrip = 2f;
    public int maxTorque = 0x384;
    public int minRPM = 700;
    public int maxRPM = 0x1f40;
    public int baseRPM = 0x1f40;
    public int shiftDownRPM = 0x1388;
    public int shiftUpRPM = 0x1d4c;
    /// <summary>
    /// Index 0 is the negative reverse ratio and forward gears start at index 1;
    /// AutomaticTransmission never leaves index 0 and never moves past the last index.
    /// </summary>
    public float[] gearRatios = new float[] { -2.66f, 2.66f, 1.78f, 1.3f, 1f };
    public float finalDriveRatio = 3.4f;
    public bool queryUserInput = true;
    private bool onGround;
    public Vector3 velo;
    public float carVelo;
    private float motor;
    private float brake;
    private float handbrake;
    private float cornerSlip;
    private float slipAngle;
    private float steer;
    private float steerADJ;
    private float steerVelo;
    private float wRotation;
    private float rev;
    private Component[] wheels;
    private float wheelRPM;
    private int gear = 1;
    public bool carGrounded;
    public bool highAir;
    public bool asphaltSuspOn;
    public float engineRPM;
    public float curSteerAngle = 30f;
    public float gimbal;
    public int curGimbal = 500;
    public float currentDropForce = -2f;
    public float boostMod = 1f;
    public bool brakeOn;
    public bool skidOn;


    /// <summary>
    /// Race setup: driving stays off until SetUserInput(true), the interceptor damage trigger is
    /// removed so only the race damage trigger remains, car 2 takes the high-grip line, and tracks
    /// 1 and 4 get the asphalt suspension.
    /// </summary>
    public virtual void InitRacing(int carNum)
    {
        StartCoroutine(SetUserInput(false));
        carNumber = carNum;
        Destroy(GetComponentInChildren(typeof(CollTrigInterceptorAI)));
        if (carNum == 2) ChangeStatsH();
        if (GameManager.instance.track == 1 || GameManager.instance.track == 4) ChangeSuspension(true);
        // Turns the car 180 degrees on every stuck reset in CheckResetB.
        if (GameManager.instance.aiRevReset == true) revReset = 180;
        // On these tracks both modifiers are negative, so FlipPerformance only ever slows the car;
        // elsewhere it swings by 0.15 either way.
        if (GameManager.instance.track <= 8 && GameManager.instance.currentStyle != 2)
        {
            smHigh = -0.1f;
            smLow = -0.35f;
        }
        else
        {
            smHigh = 0.15f;
            smLow = -0.15f;
        }

        LowerDownTrigger();
    }

    /// <summary>
    /// Interceptor setup: removes lap counting and the race damage trigger so that damage goes
    /// through CollTrigInterceptorAI, and uses the ground suspension.
    /// </summary>
    public virtual void InitInterceptor(int carNum)
    {
        StartCoroutine(SetUserInput(false));
        carNumber = carNum;
        Destroy(GetComponent(typeof(CarCheckPointAI)));
        Destroy(GetComponentInChildren(typeof(CollisionTriggerAI)));
        if (carNum == 2) ChangeStatsH();
        ChangeSuspension(false);
        LowerDownTrigger();
        // Early rounds weaken the engine: with the defaults, maxRPM and baseRPM drop from 8000 to
        // 7400 and the shift points from 7500/5000 to 6900/4400, which keeps shifting below the
        // lower limit.
        if (InterceptorManager.instance.roundCount < 10)
        {
            maxTorque = 740;
            baseRPM = baseRPM - 600;
            maxRPM = baseRPM;
            shiftDownRPM = shiftDownRPM - 600;
            shiftUpRPM = shiftUpRPM - 600;
        }
    }

    /// <summary>
    /// enableInput must be a boxed bool.
    /// </summary>
    public virtual IEnumerator SetUserInput(object enableInput)
    {
        queryUserInput = RuntimeServices.UnboxBoolean(enableInput);
        yield return null;
        // A drag of 1000 holds the car nearly still while driving is off, and it is applied one
        // frame after the flag changes. Turning driving on also starts the stuck-car watcher for
        // the current game mode.
        if (!queryUserInput)
            thisRigB.drag = 1000;
        else
        {
            thisRigB.drag = 0.01f;
            if (GameManager.instance.gameMode == 0)
                StartCoroutine(CheckReset(true));
            else
                StartCoroutine(CheckResetInterceptor(true));
        }
    }

    public virtual void SetCarNumber(int carNum) => carNumber = carNum;

    public virtual void LowerDownTrigger()
    {
        var center = downTrigger.center;
        center.y = -0.75f;
        downTrigger.center = center;
    }

    public virtual void ChangeStatsL()
    {
        lineMod = -0.95f;
        turnGrip = turnGripL;
    }

    public virtual void ChangeStatsH()
    {
        lineMod = 0.95f;
        turnGrip = turnGripH;
    }

    /// <summary>
    /// Each branch first sets asphaltSuspOn to the value that the called method's guard needs, so
    /// the change always applies, even when that setup is already active.
    /// </summary>
    public virtual void ChangeSuspension(bool asphalt)
    {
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

    /// <summary>
    /// Driving stops at once, but the engine sound plays on for about 3.7 seconds.
    /// </summary>
    public virtual IEnumerator StopCar(bool race)
    {
        queryUserInput = false;
        yield return new WaitForSeconds(3.68f);
        engineSFX.Stop();
    }

    public virtual void SetAltColor(int cColor)
    {
        if (GameManager.instance.lowQ)
            carBody.material = GameManager.instance.lowQCarColorsAI[cColor];
        else
            carBody.material = GameManager.instance.carColorsAI[cColor];
    }

    public virtual void Awake()
    {
        thisTrans = transform;
        thisRigB = rigidbody;
        engineSFX.volume = 0.35f;
        engineSFX.pitch = 0.7f;
    }

    public virtual void Start()
    {
        // The blob shadow is kept only when the shadow quality setting is 1.
        if (StatusManager.instance.pShadowQ != 1)
        {
            Destroy(blobShadow);
            blobShadow = null;
        }

        StartCoroutine(StartEngine());
        wheels = GetComponentsInChildren(typeof(WheelAI1));
        var vehicleFX = GameObject.Find("/VehicleFX");
        // Both tire effect slots are filled from the scene's VehicleFX object, so that object must
        // exist with DirtFX and SmokeFX children.
        tireFX[0] = vehicleFX.transform.Find("DirtFX");
        tireFX[1] = vehicleFX.transform.Find("SmokeFX");
        // At car effects quality 0, skids still set skidOn but emit no particles.
        if (StatusManager.instance.pCarFXQ == 0) fxON = false;
        Init();
    }

    public virtual IEnumerator StartEngine()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.5f));
        engineSFX.Play();
    }

    /// <summary>
    /// Records the spawn pose as the first reset pose, so a car that gets stuck before passing a
    /// spawn waypoint returns to where it began.
    /// </summary>
    public virtual void Init()
    {
        var centerOfMass = thisRigB.centerOfMass;
        centerOfMass.y = cogY;
        thisRigB.centerOfMass = centerOfMass;
        brakeGO.material = brakeOFF;
        gear = 1;
        motor = 0.0f;
        speedMod = 0.0f;
        activeWayPoint = WayPoint.start;
        resetWayPoint = WayPoint.start;
        resetPosition = thisTrans.position;
        resetRotation = thisTrans.rotation;
    }


    public virtual void UpdateWheels()
    {
        onGround = false;
        var skidding = false;
        var slipping = false;
        // A wheel can skid only while the body slides more than 6 degrees off its heading, or
        // while the brakes are on above speed 10.
        if (slipAngle > 6f || brakeOn && !(carVelo <= 10f)) slipping = true;
        var i = 0;
        while (i < wheels.Length)
        {
            var component = wheels[i];
            if ((component as WheelAI1).steerable)
            {
                // wRotation is shared by all wheels and advances once for each steerable wheel in
                // this loop; the spin follows wheelRPM and reverses with rev.
                wRotation += wheelRPM / 60f * rev * 360f * Time.fixedDeltaTime * 0.25f;
                wRotation = Mathf.Repeat(wRotation, 360f);
                (component as WheelAI1).graphic.localRotation =
                    (Quaternion)RuntimeServices.InvokeBinaryOperator("op_Multiply",
                        Quaternion.Euler(wRotation, curSteerAngle * steer, 0.0f), 
                        (component as WheelAI1).originalRotation);
            }
            else
                (component as WheelAI1).graphic.localRotation = (Quaternion)RuntimeServices.InvokeBinaryOperator("op_Multiply",
                    Quaternion.Euler(wRotation, 0.0f, 0.0f),
                    (component as WheelAI1).originalRotation);
            // Each grounded wheel that is slipping emits particles at its contact point, carried
            // along at 80% of the car's velocity.
            if ((component as WheelAI1).grounded)
            {
                onGround = true;
                if (slipping)
                {
                    skidding = true;
                    if (fxON)
                    {
                        currentTireFX.position = (component as WheelAI1).hit.point;
                        currentTireFX.particleEmitter.worldVelocity = velo * 0.8f;
                        currentTireFX.particleEmitter.Emit();
                    }
                }
            }

            // After the loop, carGrounded is true if any wheel was grounded; on the next step
            // FixedUpdate uses it to choose between driving physics and airborne handling.
            carGrounded = onGround;
            checked { ++i; }
        }

        if (skidding)
            PlayWheelSFX();
        else
            StopWheelSFX();
    }

    public virtual void PlayWheelSFX()
    {
        skidOn = true;
    }

    public virtual void StopWheelSFX()
    {
        skidOn = false;
    }

    /// <summary>
    /// Shifts at most one gear per call. It uses the engine RPM from the previous step, because
    /// CalcEngine updates that value only after calling this method.
    /// </summary>
    public virtual void AutomaticTransmission()
    {
        if (gear <= 0) return;
        if (engineRPM > shiftUpRPM && gear < checked(Extensions.get_length(gearRatios) - 1))
            gear = checked(gear + 1);
        if (engineRPM < shiftDownRPM && gear > 1)
            gear = checked(gear - 1);
    }


    /// <summary>
    /// Returns the forward drive force. Example at speed 20 in gear 1: wheelRPM is 600 and
    /// engineRPM is 600 × 2.66 × 3.4 ≈ 5426, giving rpmFactor ≈ 0.357, torqueCurve ≈ 0.94 and
    /// driveRatio ≈ 26.6. With motor 1 and maxTorque 900, the force is about 22,500.
    /// </summary>
    public virtual float CalcEngine()
    {
        // Any braking cuts the drive entirely for this step.
        if (brake + handbrake > 0.1f)
        {
            motor = 0.0f;
            return 0.0f;
        }

        AutomaticTransmission();
        engineRPM = wheelRPM * gearRatios[gear] * finalDriveRatio;
        if (engineRPM < minRPM)
            engineRPM = minRPM;
        // At or above maxRPM there is no drive at all, which limits the revs.
        if (engineRPM >= maxRPM)
            return 0.0f;

        var rpmFactor = 2f * (engineRPM / maxRPM) - 1f;
        // The curve peaks at 1 at half of maxRPM and falls to 0.5 at zero and at maxRPM.
        var torqueCurve = 0.5f * (-rpmFactor * rpmFactor + 2f);
        var driveRatio = gearRatios[gear] * finalDriveRatio / wheelRadius;
        return motor * maxTorque * torqueCurve * driveRatio;
    }

    /// <summary>
    /// Applies drive, brake and corner forces at a point below the car's center. It then turns the
    /// car about its up axis with a rate-limited steer velocity, rather than letting the physics
    /// engine yaw it.
    /// </summary>
    public virtual void HandlePhysics()
    {
        velo = thisRigB.velocity;
        carVelo = velo.magnitude;
        wheelRPM = carVelo * 60f * 0.5f;
        // Yaw velocity is cleared every step, so the heading changes only through the Rotate call
        // at the end.
        thisRigB.angularVelocity = new Vector3(thisRigB.angularVelocity.x, 0.0f, thisRigB.angularVelocity.z);
        var direction = thisTrans.TransformDirection(Vector3.forward);
        var flatForward = Vector3.Normalize(new Vector3(direction.x, 0.0f, direction.z));
        var flatVelo = new Vector3(velo.x, 0.0f, velo.z);
        // rev is +1 moving forward or at rest (Mathf.Sign(0) is 1) and −1 in reverse; it flips the
        // steering and wheel spin when backing up.
        rev = Mathf.Sign(Vector3.Dot(flatVelo, flatForward));
        // Below speed 10, slipAngle keeps its last value.
        if (carVelo > 10f)
            slipAngle = Vector3.Angle(direction, velo);
        var driveForce = flatForward * CalcEngine();
        float brakeAmount;
        // Braking acts only above speed 20. For brake values below 1 it grows with speed: brake
        // 0.5 at speed 50 gives 0.5^0.5 ≈ 0.71. While driving is off, brake is 2.5, which gives
        // amounts above 1.
        if (carVelo > 20f)
            brakeAmount = Mathf.Pow(brake, carVelo * 0.01f);
        else
            brakeAmount = 0.0f;
        if (brakeAmount > 0.01f)
        {
            brakeOn = true;
            brakeGO.material = brakeON;
        }
        else
        {
            brakeOn = false;
            brakeGO.material = brakeOFF;
        }

        var brakeForce = -flatVelo.normalized * brakeAmount * (thisRigB.mass * 0.2f) * maxBrakeAccel;
        // These three steps build the velocity the car would have if it moved along its steered
        // heading at its current flat speed. The difference from the real velocity is the sideways
        // slide that the corner force opposes.
        flatForward *= flatVelo.magnitude;
        flatForward = Quaternion.AngleAxis(steer * curSteerAngle, Vector3.up) * flatForward;
        flatForward *= rev;
        var slideMagnitude = (flatVelo - flatForward).magnitude;
        var cornerAccel = maxCornerAccel;
        // The correction is capped at maxCornerAccel: with the default of 100, a slide of 50 is
        // corrected in full, while larger slides are limited to 100.
        if (cornerAccel > slideMagnitude) cornerAccel = slideMagnitude;
        var cornerForce = -(flatVelo - flatForward).normalized * cornerAccel * thisRigB.mass * turnGrip;
        // cornerSlip runs from 0 to 1; a slide of 50 gives (50/100)^3 = 0.125.
        cornerSlip = Mathf.Pow(cornerAccel / maxCornerAccel, 3f);
        thisRigB.AddForceAtPosition(brakeForce + driveForce * boostMod + cornerForce,
            thisTrans.position + thisTrans.up * -0.7f);
        // steerRate is 16 at rest and falls toward 1 at speed (2 at speed 7), so steering responds
        // faster at low speed.
        var steerRate = 15f / (2f * carVelo + 1f) + 1f;
        var tendency = 1f - handlingTendency * cornerSlip;
        // When steering opposes the current turn, the cornerSlip penalty is dropped, so
        // counter-steering is never limited by it.
        if (rev * steer * steerVelo < 0f) tendency = 1f;
        var maxSteerVelo = 2f * Time.fixedDeltaTime * tendency;
        var veloFactor = carVelo >= 1f ? Mathf.Pow(carVelo, 0.3f) : carVelo;
        var targetSteerVelo = rev * steer * veloFactor * 0.5f * Time.fixedDeltaTime;
        if (carVelo < 0.1f)
            targetSteerVelo = 0.0f;
        // steerVelo steps toward the target without overshooting, then is clamped to the
        // slip-limited maximum.
        if (targetSteerVelo > steerVelo)
        {
            steerVelo += 0.02f * Time.fixedDeltaTime * steerRate;
            if (targetSteerVelo < steerVelo) steerVelo = targetSteerVelo;
        }
        else
        {
            steerVelo -= 0.02f * Time.fixedDeltaTime * steerRate;
            if (targetSteerVelo > steerVelo) steerVelo = targetSteerVelo;
        }

        steerVelo = Mathf.Clamp(steerVelo, -maxSteerVelo, maxSteerVelo);
        // steerVelo is in radians per step; Mathf.Rad2Deg converts it to degrees.
        thisTrans.Rotate(Vector3.up * steerVelo * Mathf.Rad2Deg);
    }

    /// <summary>
    /// A target 20 degrees to the right in local space gives steer 0.5, which UpdateWheels shows as
    /// 15 degrees of wheel turn; steer stays within ±2.25.
    /// </summary>
    public virtual void UpdateWithTargetPosition(Vector3 target)
    {
        // lineMod shifts the target along world X by −0.95 or +0.95, depending on which stats set
        // was applied.
        target.x += lineMod;
        var localTarget = thisTrans.InverseTransformPoint(target);
        var angle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
        steer = Mathf.Clamp(angle, -90f, 90f) / 40f;
    }

    /// <summary>
    /// Only the active waypoint's own collider advances the route. A spawn-point waypoint also
    /// becomes the reset pose, 3 units up, and a reset resumes at the waypoint after it.
    /// </summary>
    public virtual void OnTriggerEnter(Collider triggerWaypoint)
    {
        if (activeWayPoint.collider == triggerWaypoint)
        {
            if (activeWayPoint.spawnPointAI)
            {
                resetPosition = activeWayPoint.transform.position;
                resetPosition.y += 3f;
                resetRotation = activeWayPoint.transform.rotation;
                resetWayPoint = activeWayPoint.next;
            }

            activeWayPoint = activeWayPoint.next;
        }

        // Checked on every trigger entry, against the waypoint that is active afterward.
        if (activeWayPoint.pFlip)
            FlipPerformance();
    }

    /// <summary>
    /// Any grip value other than turnGripH counts as the low side, so the next flip goes to the
    /// high side.
    /// </summary>
    public virtual void FlipPerformance()
    {
        if (turnGrip == turnGripH)
        {
            turnGrip = turnGripL;
            speedMod = smLow;
        }
        else
        {
            turnGrip = turnGripH;
            speedMod = smHigh;
        }
    }

    /// <summary>
    /// Skipped when maxTorque is already 820 or more. That covers the default of 900 and any boost
    /// still running, so boosts do not stack; otherwise the saved values are restored after modTime
    /// seconds.
    /// </summary>
    public virtual IEnumerator ModEngine(float modTime)
    {
        if (maxTorque < 820)
        {
            var originalTorque = maxTorque;
            var originalMaxRPM = maxRPM;
            maxRPM = 8200;
            speedMod = 0.5f;
            maxTorque = 820;
            yield return new WaitForSeconds(modTime);
            speedMod = 0.0f;
            maxRPM = originalMaxRPM;
            maxTorque = originalTorque;
        }
    }

    /// <summary>
    /// The target and steer are updated even while driving is off or the car is airborne.
    /// </summary>
    public virtual void FixedUpdate()
    {
        var targetPosition = activeWayPoint.CalculateTargetPosition(thisTrans.position, carVelo);
        UpdateWithTargetPosition(targetPosition);
        if (queryUserInput)
        {
            motor = 1f + speedMod;
            brake = activeWayPoint.p2brakeAmount * brakeMod;
        }
        else
        {
            motor = 0.0f;
            brake = 2.5f;
        }

        // Airborne cars get a raised center of gravity and a looser spin limit, and only their
        // speed is read.
        if (carGrounded)
        {
            var centerOfMass = thisRigB.centerOfMass;
            centerOfMass.y = cogY;
            thisRigB.centerOfMass = centerOfMass;
            thisRigB.maxAngularVelocity = 4f;
            HandlePhysics();
        }
        else
        {
            var centerOfMass = thisRigB.centerOfMass;
            centerOfMass.y = 0.4f;
            thisRigB.centerOfMass = centerOfMass;
            thisRigB.maxAngularVelocity = 10f;
            SetSpeed();
        }

        UpdateWheels();
    }

    public virtual void SetSpeed()
    {
        velo = thisRigB.velocity;
        carVelo = velo.magnitude;
    }

    public virtual void Update()
    {
        if (highAir) return;
        // Example: motor 1 and engineRPM 5426 with baseRPM 8000 give a pitch of 0.2 + 0.54 + 0.5 ≈
        // 1.24; the pitch is frozen while highAir is set.
        engineSFX.pitch = motor * 0.2f + engineRPM / baseRPM * 0.8f + 0.5f;
    }

    /// <summary>
    /// Polls each frame until the speed drops below 25, waits 2 seconds, then hands over to
    /// CheckResetB.
    /// </summary>
    public virtual IEnumerator CheckReset(bool wait)
    {
        if (wait) yield return new WaitForSeconds(2.5f);
        var checkR = true;
        while (checkR)
        {
            if (carVelo < 25.0)
            {
                yield return new WaitForSeconds(2f);
                CheckResetB();
                checkR = false;
            }

            yield return null;
        }
    }

    /// <summary>
    /// If the car is still slow and driving is on, it is placed at the reset pose with zero
    /// velocity, turned by revReset and watched again. If it has sped up, watching resumes at once.
    /// If it is slow with driving off, the watch ends.
    /// </summary>
    public virtual void CheckResetB()
    {
        if (carVelo < 25.0)
        {
            if (queryUserInput)
            {
                thisTrans.position = resetPosition;
                thisTrans.rotation = resetRotation;
                thisRigB.velocity = Vector3.zero;
                thisRigB.angularVelocity = Vector3.zero;
                thisTrans.Rotate(0.0f, revReset, 0.0f);
                activeWayPoint = resetWayPoint;
                StartCoroutine(CheckReset(true));
            }
        }
        else StartCoroutine(CheckReset(false));
    }


    /// <summary>
    /// A grounded car counts as stuck below speed 25 after 3 seconds; an airborne one counts as
    /// stuck below speed 5 after 1.5 seconds.
    /// </summary>
    public virtual IEnumerator CheckResetInterceptor(bool wait)
    {
        if (wait) yield return new WaitForSeconds(2.5f);
        var checkRI = true;
        while (checkRI)
        {
            if (onGround)
            {
                if (carVelo < 25.0)
                {
                    yield return new WaitForSeconds(3f);
                    CheckResetInterceptorB(25);
                    checkRI = false;
                }
            }
            else if (carVelo < 5.0)
            {
                yield return new WaitForSeconds(1.5f);
                CheckResetInterceptorB(5);
                checkRI = false;
            }

            yield return null;
        }
    }

    /// <summary>
    /// The message name matches CollTrigInterceptorAI.DestroyStuckCar, which zeroes that car's
    /// health.
    /// </summary>
    public virtual void CheckResetInterceptorB(int minSpeed)
    {
        if (carVelo < minSpeed && queryUserInput)
            hitTrig.SendMessage("DestroyStuckCar");
        else
            StartCoroutine(CheckResetInterceptor(false));
    }

    /// <summary>
    /// The asphaltSuspOn guard means each method applies its setup only when switching from the
    /// other one.
    /// </summary>
    public virtual void GroundSuspension()
    {
        if (asphaltSuspOn)
        {
            currentDropForce = -4f;
            var localPosition = suspensionRig.localPosition;
            localPosition.y = 0.05f;
            suspensionRig.localPosition = localPosition;
            asphaltSuspOn = false;
        }
    }

    public virtual void AsphaltSuspension()
    {
        if (asphaltSuspOn)
            return;
        currentDropForce = -2f;
        var localPosition = suspensionRig.localPosition;
        localPosition.y = 0.1f;
        suspensionRig.localPosition = localPosition;
        asphaltSuspOn = true;
    }

    /// <summary>
    /// DownTriggerAI calls this while something is under the car; CarUp switches to the air
    /// material, lowers the engine volume and freezes the pitch.
    /// </summary>
    public virtual void CarDown()
    {
        collider.material = groundPhysic;
        highAir = false;
        engineSFX.volume = 0.35f;
    }

    public virtual void CarUp()
    {
        collider.material = airPhysic;
        highAir = true;
        engineSFX.volume = 0.1f;
    }

    public virtual void Main()
    {
    }
}
