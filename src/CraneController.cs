/*
 * Drives a crane vehicle. Arm angle, arm extension and turret rotation feed the inherited
 * animation timelines. A hook object spawned at startup hangs from the crane on a
 * ConfigurableJoint, and each LateUpdate moves the joint's anchor to pay the rope in or out. The
 * rope length is capped by a raycast to whatever lies toward the hook or below the cable start,
 * and the same pass places two sprite markers and toggles hooking on the vehicle action button.
 * Awake must create the hook before the joint, because the joint connects to the hook's Rigidbody.
 * Looped 3D sounds follow each motion and are cut near the ends of travel.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CraneController : VehicleAnimationController 
{
    /// <summary>
    /// Sound settings for one motion; if only a clip is set, an AudioSource is created for it in
    /// Awake.
    /// </summary>
    [Serializable]
    public class AudioSettings
    {
        public AudioSource AudioSource;
        public AudioClip clip;
        /// <summary>
        /// This pitch range is used while the summed input is negative; the Down pair below is used
        /// while it is positive.
        /// </summary>
        public float MaxPitchUp = 1;
        public float MinPitchUp = 1;
        public float MaxPitchDown = 1;
        public float MinPitchDown = 1;
    }

    [Header("Crane Info")]
    public Transform CablesStartLocation;
    public Transform HookBone;
    public Vector3 HookBoneRotationOffset;
    /// <summary>
    /// Upper bound for hookLoc and the reach of the raycasts that measure free space under the
    /// cable.
    /// </summary>
    public float MaxcableLength;
    public bool ShowDebug = false;

    public LayerMask CableMask;

    [Header("Icon")]
    public SpriteRenderer HookCrossIcon;
    public SpriteRenderer AimCrossIcon;
    public Vector3 CrossRotationOffset;
    public LayerMask AimCrossMask;
    public float CrossHeightOffset = 0f;

    /// <summary>
    /// Local Euler rotation the hook bone eases back to whenever nothing is hooked.
    /// </summary>
    public Vector3 HookBoneDefaultRotation = new Vector3(-90, -90, 0);
  
    [Header("Audio")]
    public AudioSettings AudioSourceArmAnge;
    public AudioSettings AudioSourceArmExtent;
    public AudioSettings AudioSourceTurret;
    public AudioSettings AudioSourceRope;

    [Header("Prefab")]
    public GameObject CraneHookPrefab;

    [Header("Animation Input")]  
    public AnimationInputData ArmAngle;
    public AnimationInputData ArmExtent;  
    public AnimationInputData HookExtent; 
    public AnimationInputData TurretRotation;

    protected ConfigurableJoint joint;
    /// <summary>
    /// Accumulated rope payout, kept between 0 and the current allowed length and written into the
    /// joint's connected anchor each frame.
    /// </summary>
    protected float hookLoc;
    protected CraneHook craneHook;

    float armAngeInput;
    float armExtentInput;
    float turretRotationInput; 

    /// <summary>
    /// Extra slack on top of the measured clearance: with clearance 6 and offset 0.5 the rope may
    /// reach 6.5, still capped by MaxcableLength.
    /// </summary>
    public float CableOffset = 0.5f;

    public Color HitColor = Color.green;
    public Color DefaultColor = Color.red;


    protected override void Awake()
    {
        base.Awake();
        craneHook = CreateHook();
        craneHook.OnCraneObjectiveHit += OnCraneObjectiveHit;

        // The joint needs craneHook.Rigidbody, so it is created only after CreateHook has run.
        CreateJoint();
        CreateAudio();
    }

    protected void CreateAudio() 
    {
        CreateAudioSource(AudioSourceArmExtent, "AudioSourceArmExtent");
        CreateAudioSource(AudioSourceArmAnge, "AudioSourceArmAnge");
        CreateAudioSource(AudioSourceTurret, "AudioSourceTurret");
        CreateAudioSource(AudioSourceRope, "AudioSourceRope");
    }

    protected void CreateAudioSource(AudioSettings audioSettings, string name) 
    {
        // With no clip the AudioSource stays null, so every PlayAudio call for this motion returns
        // early and it stays silent.
        if (audioSettings.clip == null)
            return;

        if (audioSettings.AudioSource == null)
        {
            GameObject audioObj = new GameObject(name);
            audioObj.transform.parent = this.transform;
            audioObj.transform.position = Vector3.zero;
            audioSettings.AudioSource = audioObj.AddComponent<AudioSource>();

            // Makes the sound fully 3D so it is positioned in the scene.
            audioSettings.AudioSource.spatialBlend = 1;
            audioSettings.AudioSource.spread = 8;
        }

        audioSettings.AudioSource.clip = audioSettings.clip;
        // Leaves the source idle; PlayAudio starts it only once input moves the part.
        audioSettings.AudioSource.Stop();
    }

    protected void CreateJoint()
    {
        joint = gameObject.AddComponent<ConfigurableJoint>();
        joint.connectedBody = craneHook.Rigidbody;
        // Matches the 2-unit spawn offset in CreateHook; RopeControll overwrites this value every
        // frame.
        joint.connectedAnchor = new Vector3(0, 2, 0);
        // Locking all linear axes pins the crane-side anchor to the hook-side connected anchor, so
        // the rope acts as a rigid link whose length RopeControll sets; the hook can still turn
        // about the two angular axes left unlocked.
        joint.xMotion = ConfigurableJointMotion.Locked;
        joint.yMotion = ConfigurableJointMotion.Locked;
        joint.zMotion = ConfigurableJointMotion.Locked;
        joint.angularXMotion = ConfigurableJointMotion.Locked;
        // Without this, Unity would recompute the connected anchor and ignore the values written
        // here and in RopeControll.
        joint.autoConfigureConnectedAnchor = false;

    }

    protected void OnCraneObjectiveHit(CranePickupObject craneObj)
    {
        // Enables the vehicle action button only while the hook reports a pickup object, and
        // disables it when it reports null.
        CrossPlatformInputManager.SetActive(VehicleInputs.VehicleAction.ToString(), (craneObj != null));      
    }

    protected CraneHook CreateHook()
    {
       // Spawned in world space 2 units above the cable start as a separate object, not parented
       // to the crane.
       var cableObj = Instantiate(CraneHookPrefab, CablesStartLocation.transform.position + new Vector3(0, 2, 0), Quaternion.identity);
       cableObj.transform.position = CablesStartLocation.transform.position + new Vector3(0, 2, 0); 
       return cableObj.GetComponent<CraneHook>();   
    }

    protected void LateUpdate()
    {
        // Runs after Update, in which the arm inputs are polled and applied.
        RopeControll();
        ShowCrossIcon();
    }

    protected void ShowCrossIcon()
    {
        RaycastHit hit;
        Vector3 direction = Vector3.Normalize(craneHook.transform.position - CablesStartLocation.position);
        // This is the squared distance. The blend below therefore points straight down while the
        // hook is within about 1.41 units and fully toward the hook beyond about 1.73 units; at
        // 1.5 units it goes 2.25 - 2 = 0.25 of the way.
        float dist = Vector3.SqrMagnitude(craneHook.transform.position - CablesStartLocation.position);
        direction = Vector3.Lerp(Vector3.down, direction, Mathf.Clamp01(dist - 2));
        direction.Normalize();

        // While a load is hooked, the hook marker's ray uses the aim mask instead of the cable
        // mask.
        LayerMask mask = craneHook.Hooked ? AimCrossMask : CableMask;

        if (HookCrossIcon != null)
        {           
            if (Physics.Raycast(CablesStartLocation.position, direction, out hit, float.MaxValue, mask))
            {
                HookCrossIcon.gameObject.SetActive(true);
                // Places the marker on the ray, CrossHeightOffset short of the hit, facing out of
                // the surface.
                HookCrossIcon.transform.position = CablesStartLocation.position + direction * (hit.distance - CrossHeightOffset);
                HookCrossIcon.transform.rotation = Quaternion.LookRotation(hit.normal);  

                CranePickupObject obj = hit.transform.GetComponent<CranePickupObject>();
                // HitColor marks a pickup that has not yet reached its Complete state; any other
                // hit gets DefaultColor.
                if(obj != null && obj.PickupState != PickupObject.StatePickup.Complete)
                {                
                    HookCrossIcon.color = HitColor;
                }
                else
                {
                    HookCrossIcon.color = DefaultColor;
                }               
            }
            else
            {
                HookCrossIcon.gameObject.SetActive(false);
            }
        }

        if (AimCrossIcon != null)
        {
            // A straight-down ray from the cable start, independent of where the hook swings.
            if (Physics.Raycast(CablesStartLocation.position, Vector3.down, out hit, float.MaxValue, AimCrossMask))
            {
                AimCrossIcon.gameObject.SetActive(true);
                AimCrossIcon.transform.position = hit.point + new Vector3(0, CrossHeightOffset, 0);
                AimCrossIcon.transform.rotation = Quaternion.LookRotation(hit.normal);
            }
            else
            {
                AimCrossIcon.gameObject.SetActive(false);
            }
        }
    }

    protected virtual void RopeControll()
    {   
        Matrix4x4 mtx = Matrix4x4.identity;
        // The matrix has its origin at the cable start, no rotation and the hook's scale, so a
        // point's local y is its height difference from the start divided by that scale.
        mtx.SetTRS(CablesStartLocation.position, Quaternion.identity, craneHook.transform.localScale);

        float maxCablelength = MaxcableLength;
        RaycastHit hit;
        Vector3 direction = Vector3.Normalize(craneHook.transform.position - CablesStartLocation.position);
        // Tries toward the hook first, then straight down; if neither ray hits within
        // MaxcableLength, the full length stays allowed.
        if (Physics.Raycast(CablesStartLocation.position, direction, out hit, MaxcableLength, CableMask)) 
        { 
            // Negating the local height gives the clearance below the start: start at y 10, hit at
            // y 4, scale 1 gives -(-6) = 6.
            maxCablelength = -(mtx.inverse.MultiplyPoint(hit.point).y);
                         if (ShowDebug)
            Debug.DrawLine(CablesStartLocation.position, hit.point);
        }
        else if(Physics.Raycast(CablesStartLocation.position, Vector3.down, out hit, MaxcableLength, CableMask))
        {
            maxCablelength = -(mtx.inverse.MultiplyPoint(hit.point).y);
            if (ShowDebug)
            Debug.DrawLine(CablesStartLocation.position, hit.point);
        }
        
        // Hook extent does not pass the arcade flag, so it always uses its own button or axis
        // input.
        float rope_speed = PollAnimationInput(HookExtent);
        // A current objective adds its own rope offset, letting the hook reach further down to it.
        float ropeHookOffset = craneHook.currentObjective != null ? craneHook.currentObjective.CraneRopeOffset : 0;
        hookLoc += rope_speed;
        // Clearance plus slack, clamped to 0..MaxcableLength. Because hookLoc is re-clamped every
        // frame, a nearer obstacle pulls the rope in at once.
        float length = Mathf.Clamp(maxCablelength + CableOffset + ropeHookOffset, 0, MaxcableLength);       
        hookLoc = Mathf.Clamp(hookLoc, 0, length);

        // The payout fraction lets the rope sound play only between 5% and 95% of the allowed
        // length.
        PlayAudio(AudioSourceRope, HookExtent.PositiveInput.ToString(), HookExtent.NegativeInput.ToString(), hookLoc / length);

        // Setting the hook-side anchor at local y = hookLoc makes the locked joint hold the hook's
        // origin hookLoc from the cable start along the hook's own Y axis.
        joint.connectedAnchor = new Vector3(1, hookLoc, 0);
        // Recomputed every frame because CablesStartLocation moves with the animated arm, while
        // the anchor is stored in the crane's local space.
        joint.anchor = transform.InverseTransformPoint(CablesStartLocation.position);

        HookBone.position = craneHook.transform.position;
        if (craneHook.Hooked)
        {
            // Points the bone along the line from the objective's hook location to the bone, then
            // applies the configured offset.
            HookBone.rotation = Quaternion.LookRotation((HookBone.position - (craneHook.currentObjective.HookLocation.position))) * Quaternion.Euler(HookBoneRotationOffset);
        }
        else
        {
            // Eases by a factor of 0.6 × deltaTime each frame, so the return is gradual and
            // depends on frame timing.
            HookBone.localRotation = Quaternion.Slerp(HookBone.localRotation, Quaternion.Euler(HookBoneDefaultRotation), 0.6f * Time.deltaTime);
        }
        
        // The button label names the next action: after unhooking it reads ATTATCH, after hooking
        // DETATCH.
        if (CrossPlatformInputManager.GetButtonDown(VehicleInputs.VehicleAction.ToString()))
        {
            if (craneHook.Hooked)
            {
                CrossPlatformInputManager.SetName(VehicleInputs.VehicleAction.ToString(), "ATTATCH");
                craneHook.UnHook();
            }
            else
            {
                CrossPlatformInputManager.SetName(VehicleInputs.VehicleAction.ToString(), "DETATCH");
                craneHook.Hook();
            }
        }

    }

    protected void PlayAudio(AudioSettings audioSettings, string PositiveInput, string NegativeInput)
    {
        if (audioSettings.AudioSource == null)
            return;

        // The two axes are summed, so opposite inputs held together cancel to zero and stop the
        // sound.
        float value = CrossPlatformInputManager.GetAxis(PositiveInput);
        value += CrossPlatformInputManager.GetAxis(NegativeInput);

        // Mathf.Lerp clamps its factor, so any input beyond ±1 stays at the Max pitch.
        if (value < 0)
            audioSettings.AudioSource.pitch = Mathf.Lerp(audioSettings.MinPitchUp, audioSettings.MaxPitchUp, -value);

        if (value > 0)
            audioSettings.AudioSource.pitch = Mathf.Lerp(audioSettings.MinPitchDown, audioSettings.MaxPitchDown, value);

        if (value == 0)
            audioSettings.AudioSource.Stop();
        else if (!audioSettings.AudioSource.isPlaying)
            audioSettings.AudioSource.Play();

        audioSettings.AudioSource.loop = true;      
    }

    protected void PlayAudioAnimation(AudioSettings audioSettings, string PositiveInput, string NegativeInput, int animationIndex)
    {   
        // The part's normalized time, from 0 to 1, decides whether it is at an end of its travel.
        AnimatorPlayData playData = _vehicleAnimations.GetPlayData(animationIndex);
        float value = playData.NormalizedTime;
        PlayAudio(audioSettings, PositiveInput, NegativeInput, value);
    }

    protected void PlayAudio(AudioSettings audioSettings, string PositiveInput, string NegativeInput, float value)
    {
        if (audioSettings.AudioSource == null)
            return;

        // Within 5% of either end the loop is stopped, so a part held against its stop is silent.
        if (value <= 0.95f && value >= 0.05f)
        {
            PlayAudio(audioSettings, PositiveInput, NegativeInput);                                  
        }
        else
        {               
            audioSettings.AudioSource.Stop();           
        }  
    }

    protected override void Update()
    {
        base.Update();
        // The turret uses the input-only overload, with no end-of-travel check.
        PlayAudioAnimation(AudioSourceArmAnge, ArmAngle.PositiveInput.ToString(), ArmAngle.NegativeInput.ToString(), ArmAngle.Index);
        PlayAudioAnimation(AudioSourceArmExtent, ArmExtent.PositiveInput.ToString(), ArmExtent.NegativeInput.ToString(), ArmExtent.Index);
        PlayAudio(AudioSourceTurret, TurretRotation.PositiveInput.ToString(), TurretRotation.NegativeInput.ToString());
    }

    protected override void PollOpperateInputs()
    {
         // None of the crane motions pass the arcade flag, so they always read their own buttons
         // or axes.
         armAngeInput = PollAnimationInput(ArmAngle);
         armExtentInput = PollAnimationInput(ArmExtent);
         turretRotationInput = PollAnimationInput(TurretRotation);

        _vehicleAnimations.UpdateNormalizedTime(ArmAngle.Index, armAngeInput, ArmAngle.Looping);
        _vehicleAnimations.UpdateNormalizedTime(ArmExtent.Index, armExtentInput, ArmExtent.Looping);
        _vehicleAnimations.UpdateNormalizedTime(TurretRotation.Index, turretRotationInput, TurretRotation.Looping);        
    }

    protected override void CheckIfControlling()
    {
        // The crane counts as controlled while any of the three motions has non-zero input; rope
        // input is not included.
        _isControlling = PollInputs(armAngeInput, armExtentInput, turretRotationInput);
    }
}
