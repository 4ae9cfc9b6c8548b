/*
 * Drives one pedestrian character: it is placed from a spawn type, moved and animated each frame
 * according to its state, reacts to the goat, and is switched into a physics ragdoll when hit.
 * InitialiseAI runs through the MansSpawnType or MandemsStateEnum setters; it positions the
 * character from spawner points and picks a state. Update then moves the character only while
 * updatePosition is true, and UpdateStateAnimation cross-fades the matching Animator state. The
 * EnabledRagdoll* methods share one sequence: mark DEAD, stop the animator and movement, make the
 * main rigidbody kinematic, show the ragdoll root and give its bodies a velocity, then hand it to
 * AreaMovementRagdolls after a delay. OnEnable and OnDisable reset the shared flags, so the object
 * starts upright each time it is enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MandemsAI : MonoBehaviour
{
    /// <summary>
    /// Current behaviour. Update, UpdateStateAnimation and the collision handlers all branch on it,
    /// and every ragdoll method sets it to DEAD.
    /// </summary>
    public MandemsState mandemsState;
    /// <summary>
    /// Target point for crossing and running movement. Crossers give it their own z, so only x and
    /// y are interpolated.
    /// </summary>
    Vector3 checkpoint;
    /// <summary>
    /// Units per second for MoveTowards and the crossing lerp. OnEnable resets it to the TypeOfMans
    /// speed, and spawn types scale it down: 0.15 for crossers, 0.3 while running at the goat.
    /// </summary>
    float speed = 30;
    /// <summary>
    /// Gate for all movement in Update. Ragdoll methods clear it, and crossers keep it false until
    /// EnablePositionUpdating fires.
    /// </summary>
    bool updatePosition;
    /// <summary>
    /// Becomes true only once the delayed coroutine has enabled AreaMovementRagdolls. While it is
    /// false, a ground hit may restart that coroutine.
    /// </summary>
    bool ragdollAreaMovementEnabled;
    /// <summary>
    /// Becomes true 0.2 s after a ragdoll launch, and from then on a Ground contact may restart
    /// area movement.
    /// </summary>
    bool canHitGroundRagdoll;
    TypeOfMans typeOfMansCache;

    [Header("Ragdoll")]
    public SphereCollider[] ragdollSphereColliders;
    public CapsuleCollider[] ragdollCapsuleColliders;
    /// <summary>
    /// Index 0 is the ragdoll root: it is shown and hidden as a whole, carries AreaMovementRagdolls
    /// and receives the FixedJoint when impaled. Every later entry is expected to hold a
    /// CharacterJoint (see Awake).
    /// </summary>
    public Rigidbody[] ragdollRigidbodies;
    /// <summary>
    /// Disabled in OnDisable, and nothing in this class enables it again.
    /// </summary>
    public SphereCollider headCollider;


    /// <summary>
    /// Copied from References.thisMansSpawner in Awake. It supplies the crossing and talker spawn
    /// points.
    /// </summary>
    MansSpawner mansSpawnerCache;

    public bool EarnMidasCoin { get; set; }



    /// <summary>
    /// Unity calls these when this object's renderer becomes visible to or hidden from a camera.
    /// Deactivating here also runs OnDisable, which resets the ragdoll and status effects.
    /// </summary>
    void OnBecameVisible()
    {
        print("Visible!");
        gameObject.SetActive(true);
    }
    void OnBecameInvisible()
    {
        print("Invisible!");
        gameObject.SetActive(false);
    }




    /// <summary>
    /// Set from outside through MansSpawnType, and InitialiseAI switches on it.
    /// </summary>
    MandemsSpawnType mansSpawnType;
    public enum GENDER { MALE, FEMALE };

    /// <summary>
    /// Walker entries place nothing in InitialiseAI and get only the common rigidbody and animation
    /// steps. GROUP_LEFT_n and GROUP_RIGHT_n pick spawn point n, so each group array needs five
    /// points.
    /// </summary>
    public enum MandemsSpawnType
    {
        LEFT_UP_WALKER,
        LEFT_DOWN_WALKER,
        RIGHT_UP_WALKER,
        RIGHT_DOWN_WALKER,
        LEFT_UP_TALKER,
        LEFT_DOWN_TALKER,
        RIGHT_UP_TALKER,
        RIGHT_DOWN_TALKER,
        RIGHT_CROSSER_HEADING_LEFT,
        LEFT_CROSSER_HEADING_RIGHT,
        RUNNING_AT_BILLY_GOAT,
        GROUP_LEFT_0,
        GROUP_LEFT_1,
        GROUP_LEFT_2,
        GROUP_LEFT_3,
        GROUP_LEFT_4,
        GROUP_RIGHT_0,
        GROUP_RIGHT_1,
        GROUP_RIGHT_2,
        GROUP_RIGHT_3,
        GROUP_RIGHT_4
    };

    /// <summary>
    /// LEFT, RIGHT, both MOB states, DEAD, TALKING, WALKING and GROUP have no movement branch in
    /// Update. DEAD also blocks the goat reactions in NearGoatReaction.
    /// </summary>
    public enum MandemsState
    {
        LEFT,
        RIGHT,
        MOB_LEFT,
        MOB_RIGHT,
        DEAD,
        SPOTTED_USER,
        RUNNING_AWAY,
        TALKING,
        WALKING,
        CROSSING,
        GROUP,
        RUNNING_AT_BILLY,
        REACTION_RUN_RAGDOLL,
        REACTION_RUN,
        REACTION_STAND_ON_SPOT,
        WOMEN_ATTRACTED
    };

    /// <summary>
    /// Freezing sets every joint's twist and swing limits to 0 so the ragdoll holds its pose, and
    /// parents the ice cube to the ragdoll root so it moves with the body. Unfreezing writes back
    /// the limits captured in Awake.
    /// </summary>
    public bool MansFrozen
    {
        get { return mansfrozen; }
        set
        {
            mansfrozen = value;
            if (value)
            {
                frozenJoints.limit = 0;
                for (int i = 0; i < allCharacterJoints.Length; i++)
                {
                    allCharacterJoints[i].highTwistLimit = frozenJoints;
                    allCharacterJoints[i].lowTwistLimit = frozenJoints;
                    allCharacterJoints[i].swing1Limit = frozenJoints;
                    allCharacterJoints[i].swing2Limit = frozenJoints;
                }
                iceCube.transform.SetParent(ragdollRigidbodies[0].transform);
                iceCube.SetActive(true);
            }
            else
            {
                // originalJointValues holds four values per joint in the order high twist, low
                // twist, swing1, swing2, matching how Awake stored them. The inner for consumes
                // the whole array in one pass (10 joints use indices 0 to 39), so the while body
                // runs once, and with no joints it does not run at all.
                int jointLoops = 0;
                while (jointLoops < originalJointValues.Length)
                {
                    for (int i = 0; i < allCharacterJoints.Length; i++)
                    {
                        frozenJoints.limit = originalJointValues[jointLoops];
                        allCharacterJoints[i].highTwistLimit = frozenJoints;
                        jointLoops++;
                        frozenJoints.limit = originalJointValues[jointLoops];
                        allCharacterJoints[i].lowTwistLimit = frozenJoints;
                        jointLoops++;
                        frozenJoints.limit = originalJointValues[jointLoops];
                        allCharacterJoints[i].swing1Limit = frozenJoints;
                        jointLoops++;
                        frozenJoints.limit = originalJointValues[jointLoops];
                        allCharacterJoints[i].swing2Limit = frozenJoints;
                        jointLoops++;

                    }
                }
                iceCube.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows or hides the electric effect together with the flag.
    /// </summary>
    public bool MansElectrocuted
    {
        get { return mansElectrocuted; }
        set
        {
            if (value)
            {
                electricShock.SetActive(true);
                mansElectrocuted = true;
            }
            else
            {
                electricShock.SetActive(false);
                mansElectrocuted = false;
            }

        }
    }


    /// <summary>
    /// Each case passes an Animator state hash from References with a 0.3 s cross-fade. LEFT,
    /// RIGHT, both MOB states, DEAD and WOMEN_ATTRACTED leave the current animation playing. This
    /// also runs after every goat trigger, so an unchanged state cross-fades again, and the random
    /// states may pick a different clip.
    /// </summary>
    void UpdateStateAnimation()
    {
        switch (mandemsState)
        {
            case MandemsState.LEFT:
                break;
            case MandemsState.RIGHT:
                break;
            case MandemsState.MOB_LEFT:
                break;
            case MandemsState.MOB_RIGHT:
                break;
            case MandemsState.DEAD:
                break;
            case MandemsState.REACTION_STAND_ON_SPOT:
                animatorCache.CrossFade(AnimationRandomReactionToGoat(), 0.3f);
                break;
            case MandemsState.SPOTTED_USER:
                animatorCache.CrossFade(References.animationStandingTurnNoticeGoatJump, 0.3f);
                break;
            case MandemsState.RUNNING_AWAY:
                animatorCache.CrossFade(AnimationRandomRunning(), 0.3f);
                break;
            case MandemsState.TALKING:
                animatorCache.CrossFade(References.animationStandingTalking, 0.3f);
                break;
            case MandemsState.WALKING:
                animatorCache.CrossFade(References.animationWalking, 0.3f);
                break;
            case MandemsState.CROSSING:
                animatorCache.CrossFade(References.animationWalking, 0.3f);
                break;
            case MandemsState.GROUP:
                animatorCache.CrossFade(AnimationRandomGroup(), 0.3f);
                break;
            case MandemsState.RUNNING_AT_BILLY:
                animatorCache.CrossFade(AnimationRandomRunning(), 0.3f);
                break;
            case MandemsState.REACTION_RUN_RAGDOLL:
                animatorCache.CrossFade(AnimationRandomRunning(), 0.3f);

                break;
            case MandemsState.REACTION_RUN:
                animatorCache.CrossFade(AnimationRandomRunning(), 0.3f);
                // A second random run clip is drawn after one second, so the clip can change
                // mid-run.
                StartCoroutine(AnimationRunAway(1));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waits the delay, then cross-fades to a newly drawn run clip.
    /// </summary>
    IEnumerator AnimationRunAway(float delay)
    {
        yield return new WaitForSeconds(delay);
        animatorCache.CrossFade(AnimationRandomRunning(), 0.3f);

    }



    /// <summary>
    /// Integer Random.Range excludes its upper bound, so 0 and 1 each occur half the time. The same
    /// int is then reused to hold the chosen state hash.
    /// </summary>
    int AnimationRandomReactionToGoat()
    {
        int random = UnityEngine.Random.Range(0, 2);
        switch (random)
        {
            case 0:
                random = References.animationStandingKarateKickGoat;
                break;
            case 1:
                random = References.animationStandingTurnNoticeGoatJump;
                break;
        }
        return random;
    }



    int AnimationRandomGroup()
    {
        int random = UnityEngine.Random.Range(0, 2);
        switch (random)
        {
            case 0:
                random = References.animationStandingTalking;
                break;
            case 1:
                random = References.animationStandingHandsOnBellySwaying;
                break;
        }
        return random;
    }
    /// <summary>
    /// Three clips, each chosen one time in three.
    /// </summary>
    int AnimationRandomRunning()
    {
        int random = UnityEngine.Random.Range(0, 3);
        switch (random)
        {
            case 0:
                random = References.animationRunAway;
                break;
            case 1:
                random = References.animationRunningWithBothHandsRaised;
                break;
            case 2:
                random = References.animationRunWithOneArmRaised;
                break;
        }
        return random;
    }


    public bool CanBeHit { get; set; }



    /// <summary>
    /// Unparents the character, then reruns the whole InitialiseAI setup for the new type.
    /// </summary>
    public MandemsSpawnType MansSpawnType
    {
        get { return mansSpawnType; }

        set
        {
            transform.SetParent(null);
            mansSpawnType = value;
            InitialiseAI();

        }
    }

    /// <summary>
    /// Write-only. InitialiseAI runs afterwards, and its spawn-type case may overwrite the state
    /// just set; for example, a talker type always ends in TALKING.
    /// </summary>
    public MandemsState MandemsStateEnum
    {

        set
        {
            mandemsState = value;
            InitialiseAI();
        }
    }

    void SetPosition(Transform _spawnPoint)
    {
        transform.position = _spawnPoint.position;
    }

    /// <summary>
    /// FreezePositionX is kept when InitialiseAI later adds the rotation locks, since those are
    /// ORed in.
    /// </summary>
    void SetTalker()
    {
        mandemsState = MandemsState.TALKING;
        _thisAreaMovement.enabled = true;
        _thisRigidbody.constraints = RigidbodyConstraints.FreezePositionX;
        RunningAwayAnimation();
    }

    /// <summary>
    /// Restarting startTime here makes the crossing lerp in Update start at fraction 0 when
    /// movement begins, not when the character spawned.
    /// </summary>
    IEnumerator EnablePositionUpdating(float delay)
    {
        yield return new WaitForSeconds(delay);
        updatePosition = true;
        startTime = Time.time;
    }

    /// <summary>
    /// The look point is flattened to the character's own height, so LookAt only turns it around
    /// the vertical axis.
    /// </summary>
    void SetGroup(bool _left)
    {
        mandemsState = MandemsState.GROUP;
        _thisAreaMovement.enabled = true;
        if (_left)
        {
            Vector3 _lookPoint = References.thisMansSpawner.groupLeftCentre.position;
            _lookPoint.y = transform.position.y;
            transform.LookAt(_lookPoint);
        }
        else
        {
            Vector3 _lookPoint = References.thisMansSpawner.groupRightCentre.position;
            _lookPoint.y = transform.position.y;
            transform.LookAt(_lookPoint);
        }
    }

    /// <summary>
    /// Needs startPosition and checkpoint set beforehand, because journeyLength is measured between
    /// them here. For example, MansSpeed 10 gives speed 1.5, and a 15-unit road then takes 10 s
    /// once updating starts. Movement stays off until the delayed EnablePositionUpdating call.
    /// </summary>
    void SetCrosser()
    {
        speed = typeOfMansCache.MansSpeed * 0.15f;
        mandemsState = MandemsState.CROSSING;
        _thisAreaMovement.enabled = true;
        journeyLength = Vector3.Distance(startPosition, checkpoint);
        updatePosition = false;
    }

    void ScaredAnimation()
    {

    }
    void RunningAwayAnimation()
    {

    }
    /// <summary>
    /// Every path clears the parent, turns position updates on, applies the spawn-type case, then
    /// adds rotation locks to the rigidbody and starts the state's animation.
    /// </summary>
    void InitialiseAI()
    {
        transform.parent = null;
        updatePosition = true;
        switch (MansSpawnType)
        {
            // Crossers start at one road point and head for the other. The checkpoint takes the
            // current z so only x and y change, and movement begins after a random 1 to 3 s delay.
            case MandemsSpawnType.LEFT_CROSSER_HEADING_RIGHT:
                SetPosition(mansSpawnerCache.crossRoadpawnPoints[0]);
                checkpoint = mansSpawnerCache.crossRoadpawnPoints[1].position;
                checkpoint.z = transform.position.z;
                startPosition = transform.position;
                transform.Rotate(Vector3.up * 90);
                SetCrosser();
                StartCoroutine(EnablePositionUpdating(UnityEngine.Random.Range(1f, 3f)));
                break;

            case MandemsSpawnType.RIGHT_CROSSER_HEADING_LEFT:
                SetPosition(mansSpawnerCache.crossRoadpawnPoints[1]);
                checkpoint = mansSpawnerCache.crossRoadpawnPoints[0].position;
                transform.Rotate(Vector3.up * -90);
                checkpoint.z = transform.position.z;
                startPosition = transform.position;
                SetCrosser();
                StartCoroutine(EnablePositionUpdating(UnityEngine.Random.Range(1f, 3f)));
                break;

            case MandemsSpawnType.LEFT_DOWN_TALKER:
                SetPosition(mansSpawnerCache.groupSpawnPointsLEFT[1]);
                transform.Rotate(Vector3.up * 180);
                SetTalker();
                break;
            case MandemsSpawnType.LEFT_DOWN_WALKER:
                break;
            case MandemsSpawnType.LEFT_UP_TALKER:
                SetPosition(mansSpawnerCache.groupSpawnPointsLEFT[0]);
                SetTalker();
                break;
            case MandemsSpawnType.LEFT_UP_WALKER:
                break;
            case MandemsSpawnType.RIGHT_DOWN_TALKER:
                SetPosition(mansSpawnerCache.groupSpawnPointsRIGHT[3]);
                SetTalker();
                break;
            case MandemsSpawnType.RIGHT_DOWN_WALKER:
                break;
            case MandemsSpawnType.RIGHT_UP_TALKER:
                SetPosition(mansSpawnerCache.groupSpawnPointsRIGHT[2]);
                SetTalker();
                break;
            case MandemsSpawnType.RIGHT_UP_WALKER:
                break;
            // Picks a side with equal chance and runs at 0.3 of TypeOfMans speed toward that
            // side's checkpoint. After 0.5 s, SecondCheckpoint retargets it at full speed.
            case MandemsSpawnType.RUNNING_AT_BILLY_GOAT:
                _thisAreaMovement.enabled = true;
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    gameObject.transform.position = References.mandemsRightSpawn.transform.position;
                    checkpoint = References.mandemsRightCheckpoint.transform.position;
                }
                else
                {
                    gameObject.transform.position = References.mandemsLeftSpawn.transform.position;
                    checkpoint = References.mandemsLeftCheckpoint.transform.position;
                }

                updatePosition = true;
                StartCoroutine(SecondCheckpoint(0.5f));
                speed = typeOfMansCache.MansSpeed * 0.3f;
                mandemsState = MandemsState.RUNNING_AT_BILLY;
                break;
            // Group members read References.thisMansSpawner directly and face their side's centre.
            case MandemsSpawnType.GROUP_LEFT_0:
                transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[0].position;
                SetGroup(true);
                break;
            case MandemsSpawnType.GROUP_LEFT_1:
                transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[1].position;
                SetGroup(true);
                break;
            case MandemsSpawnType.GROUP_LEFT_2:
                transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[2].position;
                SetGroup(true);
                break;
            case MandemsSpawnType.GROUP_LEFT_3:
                transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[3].position;
                SetGroup(true);
                break;
            case MandemsSpawnType.GROUP_LEFT_4:
                transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[4].position;
                SetGroup(true);
                break;
            case MandemsSpawnType.GROUP_RIGHT_0:
                transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[0].position;
                SetGroup(false);
                break;
            case MandemsSpawnType.GROUP_RIGHT_1:

                transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[1].position;
                SetGroup(false);

                break;
            case MandemsSpawnType.GROUP_RIGHT_2:
                transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[2].position;
                SetGroup(false);
                break;
            case MandemsSpawnType.GROUP_RIGHT_3:
                transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[3].position;
                SetGroup(false);
                break;
            case MandemsSpawnType.GROUP_RIGHT_4:
                transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[4].position;
                SetGroup(false);

                break;
            default:

                break;
        }
        // The OR keeps constraints already set, such as the talker's FreezePositionX, while
        // locking all rotation so collisions do not rotate the upright body.
        _thisRigidbody.constraints = _thisRigidbody.constraints | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        UpdateStateAnimation();
    }

    /// <summary>
    /// Undoes what the ragdoll and status methods change, so the next OnEnable starts from the
    /// upright character. This covers the Mandems tag that launches clear, the kinematic main body,
    /// the disabled capsule collider and the visible ragdoll.
    /// </summary>
    void OnDisable()
    {
        MansElectrocuted = false;
        MansFrozen = false;
        tag = "Mandems";
        if (canBeHitResetCoroutine != null) StopCoroutine(canBeHitResetCoroutine);
        gameObject.transform.rotation = Quaternion.identity;
        _thisRigidbody.isKinematic = false;
        // Replaces rather than ORs the constraints, which drops any position lock a talker had.
        _thisRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        ragdollCapsuleColliders[0].transform.rotation = Quaternion.identity;
        headCollider.enabled = false;
        ragdollRigidbodies[0].gameObject.SetActive(false);
        ragdollRigidbodies[0].GetComponent<AreaMovementRagdolls>().enabled = false;
        _thisCapsuleCollider.enabled = true;
    }


    /// <summary>
    /// Re-enables hits after the 0.2 s lockout started by the ragdoll methods.
    /// </summary>
    IEnumerator CanBeHitReset(float delay)
    {
        yield return new WaitForSeconds(delay);
        CanBeHit = true;
    }


    /// <summary>
    /// The shadow and the goat buck trigger move under the ragdoll transform so they follow the
    /// flying body. ShadowStatic moves them back on enable.
    /// </summary>
    void ShadowRagdoll()
    {
        shadowGO.transform.SetParent(ragdollTransform);
        goatBuckTrigger.SetParent(ragdollTransform);
    }

    void ShadowStatic()
    {
        shadowGO.transform.SetParent(_thisTransform);
        goatBuckTrigger.SetParent(_thisTransform);
    }



    /// <summary>
    /// Launch used when another character hits this one. The incoming velocity gets a random 0.8 to
    /// 1.2 factor, its height and forward parts pass through the buck modifiers, and each body then
    /// gets its own further 0.8 to 1.2 factor. Unlike the other launches, it enables
    /// AreaMovementRagdolls at once and does not touch CanBeHit or start the delayed coroutines.
    /// </summary>
    public void EnabledRagdollMansHitMans(Vector3 _velocity)
    {
        ShadowRagdoll();
        gameObject.tag = "Untagged";
        animatorCache.enabled = false;
        _thisAreaMovement.enabled = false;
        updatePosition = false;

        _velocity *= UnityEngine.Random.Range(0.8f, 1.2f);
        Vector3 _tempVelocity = _velocity;
        _tempVelocity.y = RandomLowHeight(_tempVelocity.y);
        _tempVelocity.z = IncreasedBuckPower(_tempVelocity.z);
        // The upright collider and body stop taking part in physics before the ragdoll root is
        // activated. Every launch below uses the same order.
        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        ragdollRigidbodies[0].gameObject.SetActive(true);
        for (int i = 0; i < ragdollRigidbodies.Length; i++) ragdollRigidbodies[i].velocity = _tempVelocity * UnityEngine.Random.Range(0.8f, 1.2f);

        ragdollRigidbodies[0].GetComponent<AreaMovementRagdolls>().enabled = true;
        mandemsState = MandemsState.DEAD;
    }

    /// <summary>
    /// Drop used when a reaction run ends. The body gets a downward y of 2.1 to 5.2 and a z of 5,
    /// because integer Range(5,6) can only return 5. With lowBuckPower on, RandomLowHeight replaces
    /// that downward y with an upward 2 to 3.
    /// </summary>
    public void EnabledRagdollDrop()
    {
        ShadowRagdoll();
        gameObject.tag = "Untagged";

        // CanBeHit goes false for 0.2 s. The stored coroutine handle lets OnDisable stop the
        // reset.
        if (CanBeHit)
        {
            CanBeHit = false;
            canBeHitResetCoroutine = CanBeHitReset(0.2f);
            StartCoroutine(canBeHitResetCoroutine);
        }
        mandemsState = MandemsState.DEAD;
        animatorCache.enabled = false;
        updatePosition = false;

        Vector3 _tempVelocity = new Vector3(0, - UnityEngine.Random.Range(2.1f, 5.2f), UnityEngine.Random.Range(5,6));
        _tempVelocity.y = RandomLowHeight(_tempVelocity.y);
        _tempVelocity.z = IncreasedBuckPower(_tempVelocity.z);
        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        ragdollRigidbodies[0].gameObject.SetActive(true);
        for (int i = 0; i < ragdollRigidbodies.Length; i++) ragdollRigidbodies[i].velocity = _tempVelocity;
        _thisAreaMovement.enabled = false;
        // The handle is kept so OnCollisionEnter can restart it when the body reaches the ground.
        enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls(0.3f);
        StartCoroutine(enableAreaMovementRagdollsCoroutine);
        StartCoroutine(EnableCanHitGround(0.2f));
    }

    /// <summary>
    /// Shows the ragdoll without giving it any velocity and leaves the tag and CanBeHit unchanged.
    /// Area movement follows after 0.3 s, and canHitGroundRagdoll is not set here.
    /// </summary>
    public void EnabledRagdollExplosion()
    {
        ShadowRagdoll();
        mandemsState = MandemsState.DEAD;
        animatorCache.enabled = false;
        updatePosition = false;
        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        ragdollRigidbodies[0].gameObject.SetActive(true);
        _thisAreaMovement.enabled = false;

        enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls(0.3f);
        StartCoroutine(enableAreaMovementRagdollsCoroutine);
    }


    /// <summary>
    /// Crate impact. A y of 0.1 to 0.5 and an integer z of 2 to 4 go through the modifiers, are
    /// negated, and are given only to the first half of the bodies (with 11 bodies, 11 / 2 = 5, so
    /// indices 0 to 4). The rest keep their current velocity.
    /// </summary>
    public void EnabledRagdollCrateHit()
    {
        ShadowRagdoll();
        gameObject.tag = "Untagged";

        if (CanBeHit)
        {
            CanBeHit = false;
            canBeHitResetCoroutine = CanBeHitReset(0.2f);
            StartCoroutine(canBeHitResetCoroutine);
        }
        mandemsState = MandemsState.DEAD;
        animatorCache.enabled = false;
        _thisAreaMovement.enabled = false;
        updatePosition = false;

        Vector3 _tempVelocity = new Vector3(0, UnityEngine.Random.Range(0.1f, 0.5f), UnityEngine.Random.Range(2, 5));
        _tempVelocity.y = RandomLowHeight(_tempVelocity.y);
        _tempVelocity.z = IncreasedBuckPower(_tempVelocity.z);
        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        ragdollRigidbodies[0].gameObject.SetActive(true);

        for (int i = 0; i < ragdollRigidbodies.Length; i++)
        {
            if (i < ragdollRigidbodies.Length / 2) ragdollRigidbodies[i].velocity = -(_tempVelocity);
        }
        enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls(0.3f);
        StartCoroutine(enableAreaMovementRagdollsCoroutine);
        StartCoroutine(EnableCanHitGround(0.2f));
    }

    /// <summary>
    /// Sticks the ragdoll onto the goat's horn. Impaled switches OnCollisionEnter to its impaled
    /// branch, every body moves to layer 9 with mass 0, and a FixedJoint on the root, placed at the
    /// head point, connects it to the goat head rigidbody. The root is parented to the goat keeping
    /// its world pose, and it is recorded in SaveAndLoadItemsChosen together with this AI. No area
    /// movement is scheduled.
    /// </summary>
    public void EnabledRagdollUniqueHorn(Transform goatHeadPos, Rigidbody goatHeadRigidbody)
    {
        ShadowRagdoll();
        gameObject.tag = "Untagged";
        Impaled = true;

        mandemsState = MandemsState.DEAD;
        animatorCache.enabled = false;
        _thisAreaMovement.enabled = false;
        updatePosition = false;

        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        ragdollRigidbodies[0].gameObject.SetActive(true);

        for (int i = 0; i < ragdollRigidbodies.Length; i++)
        {
            ragdollRigidbodies[i].gameObject.layer = 9;
            ragdollRigidbodies[i].mass = 0;
        }
        FixedJoint fixedJoint = ragdollRigidbodies[0].gameObject.AddComponent<FixedJoint>();
        ragdollRigidbodies[0].transform.position = goatHeadPos.transform.position;
        fixedJoint.connectedBody = goatHeadRigidbody;
        ragdollRigidbodies[0].gameObject.transform.SetParent(References.goat.transform, true);
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.UniqueHornStuckCatRagdoll = ragdollRigidbodies[0].gameObject;
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.UniqueHornStuckCatRagdollParentAI = this;
        StartCoroutine(EnableCanHitGround(0.2f));


    }

    /// <summary>
    /// Random launch with integer ranges x −30 to 29, y 3 to 9 and z 15 to 29. It is applied
    /// equally to all bodies, skips the buck modifiers, and starts area movement after 1 s.
    /// </summary>
    public void EnabledRagdollReindeerRandomDirection()
    {
        ShadowRagdoll();
        gameObject.tag = "Untagged";

        if (CanBeHit)
        {
            CanBeHit = false;
            canBeHitResetCoroutine = CanBeHitReset(0.2f);
            StartCoroutine(canBeHitResetCoroutine);
        }
        mandemsState = MandemsState.DEAD;
        animatorCache.enabled = false;
        _thisAreaMovement.enabled = false;
        updatePosition = false;

        Vector3 _tempVelocity = new Vector3(UnityEngine.Random.Range(-30, 30), UnityEngine.Random.Range(3, 10), UnityEngine.Random.Range(15, 30));
        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        ragdollRigidbodies[0].gameObject.SetActive(true);

        for (int i = 0; i < ragdollRigidbodies.Length; i++)
        {
            ragdollRigidbodies[i].velocity = _tempVelocity;
        }

        enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls(1f);
        StartCoroutine(enableAreaMovementRagdollsCoroutine);
        StartCoroutine(EnableCanHitGround(0.2f));
    }

    /// <summary>
    /// Main buck launch. The x input is scaled by 3 / 2, so 4 becomes 6, with y 3 to 14 and z 15 to
    /// 29 before the modifiers; for example, z 20 with increasedBuckPower 25 becomes 25.
    /// </summary>
    public void EnabledRagdoll(float _velocityX)
    {
        ShadowRagdoll();
        gameObject.tag = "Untagged";

        if (CanBeHit)
        {
            CanBeHit = false;
            canBeHitResetCoroutine = CanBeHitReset(0.2f);
            StartCoroutine(canBeHitResetCoroutine);
        }
        mandemsState = MandemsState.DEAD;
        animatorCache.enabled = false;
        _thisAreaMovement.enabled = false;
        updatePosition = false;


        _velocityX *= 3;
        Vector3 _tempVelocity = new Vector3(_velocityX / 2, UnityEngine.Random.Range(3, 15), UnityEngine.Random.Range(15, 30));
        _tempVelocity.y = RandomLowHeight(_tempVelocity.y);
        _tempVelocity.z = IncreasedBuckPower(_tempVelocity.z);
        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        ragdollRigidbodies[0].gameObject.SetActive(true);

        for (int i = 0; i < ragdollRigidbodies.Length; i++)
        {
            ragdollRigidbodies[i].velocity = _tempVelocity;
        }

        enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls(1f);
        StartCoroutine(enableAreaMovementRagdollsCoroutine);
        StartCoroutine(EnableCanHitGround(0.2f));
    }

    /// <summary>
    /// Hits a body that is already a ragdoll, so only velocity and area movement are touched.
    /// AreaMovementRagdolls and its flag are switched off, the new launch (y 5 to 14) is applied,
    /// and the 1 s enable is scheduled again.
    /// </summary>
    public void ReBuckRagdoll(float _velocityX)
    {
        ShadowRagdoll();
        if (CanBeHit)
        {
            CanBeHit = false;
            canBeHitResetCoroutine = CanBeHitReset(0.2f);
            StartCoroutine(canBeHitResetCoroutine);
        }
        mandemsState = MandemsState.DEAD;
        ragdollRigidbodies[0].GetComponent<AreaMovementRagdolls>().enabled = false;
        ragdollAreaMovementEnabled = false;

        _velocityX *= 3;
        Vector3 _tempVelocity = new Vector3(_velocityX / 2, UnityEngine.Random.Range(5, 15), UnityEngine.Random.Range(15, 30));
        _tempVelocity.y = RandomLowHeight(_tempVelocity.y);
        _tempVelocity.z = IncreasedBuckPower(_tempVelocity.z);
        for (int i = 0; i < ragdollRigidbodies.Length; i++)
        {
            this.ragdollRigidbodies[i].velocity = _tempVelocity;
        }
        enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls(1f);
        StartCoroutine(enableAreaMovementRagdollsCoroutine);
        StartCoroutine(EnableCanHitGround(0.2f));
    }

    /// <summary>
    /// After this, a Ground collision may restart the area-movement coroutine.
    /// </summary>
    IEnumerator EnableCanHitGround(float delay)
    {
        yield return new WaitForSeconds(delay);
        canHitGroundRagdoll = true;

    }

    /// <summary>
    /// Hands the ragdoll root to AreaMovementRagdolls and records it, which stops ground hits from
    /// restarting this coroutine.
    /// </summary>
    public IEnumerator EnableAreaMovementRagdolls(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        ragdollRigidbodies[0].GetComponent<AreaMovementRagdolls>().enabled = true;
        ragdollAreaMovementEnabled = true;

    }

    /// <summary>
    /// Launch with a caller-given x and forward power, where each body gets its own 0.8 to 1.0
    /// factor. AreaMovementRagdolls is enabled at once here, but the flag is set only after 1 s.
    /// </summary>
    public void EnabledRagdollMagnam(float xVel, float velocityPower)
    {
        ShadowRagdoll();
        gameObject.tag = "Untagged";

        if (CanBeHit)
        {
            CanBeHit = false;
            canBeHitResetCoroutine = CanBeHitReset(0.2f);
            StartCoroutine(canBeHitResetCoroutine);
        }
        mandemsState = MandemsState.DEAD;
        animatorCache.enabled = false;
        updatePosition = false;

        Vector3 _tempVelocity = new Vector3(xVel, UnityEngine.Random.Range(5, 15), velocityPower);
        _tempVelocity.y = RandomLowHeight(_tempVelocity.y);
        _tempVelocity.z = IncreasedBuckPower(_tempVelocity.z);
        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        ragdollRigidbodies[0].gameObject.SetActive(true);

        for (int i = 0; i < ragdollRigidbodies.Length; i++)
        {
            ragdollRigidbodies[i].velocity = _tempVelocity * UnityEngine.Random.Range(0.8f, 1f);
        }
        ragdollRigidbodies[0].GetComponent<AreaMovementRagdolls>().enabled = true;

        enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls(1f);
        StartCoroutine(enableAreaMovementRagdollsCoroutine);
        StartCoroutine(EnableCanHitGround(0.2f));
    }

    /// <summary>
    /// Hides the ragdoll and leaves the main collider off and the body kinematic. OnEnable is what
    /// turns the animator and capsule back on.
    /// </summary>
    public void DisableRagdoll()
    {
        _thisCapsuleCollider.enabled = false;
        _thisRigidbody.isKinematic = true;
        animatorCache.enabled = false;
        ragdollRigidbodies[0].gameObject.SetActive(false);
    }

    /// <summary>
    /// Time origin for the crossing lerp and for the 0.1 s reaction-run window.
    /// </summary>
    public float startTime;
    Vector3 startPosition;
    Vector3 directionToFace;
    /// <summary>
    /// Start-to-checkpoint distance, used to turn distance covered into a lerp fraction.
    /// </summary>
    float journeyLength;
    /// <summary>
    /// Scales the reaction-run speed. Reaction sets it to 1, and Update eases it toward 0.4.
    /// </summary>
    float tempMultiplier;

    /// <summary>
    /// Loaded in Awake. When true, the launches that call RandomLowHeight replace their y with 2 to
    /// 3.
    /// </summary>
    bool lowBuckPower;
    bool extraBuckPower;
    /// <summary>
    /// Percentage added to forward launch speed, where 0 means no change.
    /// </summary>
    float increasedBuckPower;



    [Header("Ragdoll collider ragdoll")]
    public CharacterJoint[] allCharacterJoints;
    Animation animationCache;
    public Collider[] limbs;
    public Animator animatorCache;
    public Rigidbody _thisRigidbody;

    Quaternion[] ragdollRigidbodyLocalRotation;

    public CapsuleCollider _thisCapsuleCollider;
    public AreaMovement _thisAreaMovement;

    bool mansfrozen, mansElectrocuted;
    /// <summary>
    /// Reused struct, of which only the limit field is written before it is copied into a joint.
    /// </summary>
    SoftJointLimit frozenJoints;
    /// <summary>
    /// Four limits per joint, captured in Awake and restored when unfreezing.
    /// </summary>
    float[] originalJointValues;
    public GameObject iceCube, electricShock;
    public GENDER gender;
    public TypeOfMans typeOfThisMans;
    public AudioSource _thisAudioSource;

    public Transform _thisTransform, ragdollTransform, goatBuckTrigger;
    public GameObject shadowGO;

    /// <summary>
    /// Needs at least one ragdoll rigidbody, since the joint array is one shorter than
    /// ragdollRigidbodies. The root at index 0 is skipped, and every other body must carry a
    /// CharacterJoint; with 11 bodies there are 10 joints and 40 stored limits.
    /// </summary>
    private void Awake()
    {
        MansElectrocuted = false;
        frozenJoints.limit = 0;
        allCharacterJoints = new CharacterJoint[ragdollRigidbodies.Length - 1];
        originalJointValues = new float[allCharacterJoints.Length * 4];

        for (int i = 1; i < ragdollRigidbodies.Length; i++) allCharacterJoints[i - 1] = ragdollRigidbodies[i].gameObject.GetComponent<CharacterJoint>();

        // Same four-per-joint order that the MansFrozen setter reads back.
        int jointLoop = 0;
        while (jointLoop < originalJointValues.Length)
        {
            for (int i = 0; i < allCharacterJoints.Length; i++)
            {

                originalJointValues[jointLoop] = allCharacterJoints[i].highTwistLimit.limit;
                jointLoop++;
                originalJointValues[jointLoop] = allCharacterJoints[i].lowTwistLimit.limit;
                jointLoop++;
                originalJointValues[jointLoop] = allCharacterJoints[i].swing1Limit.limit;
                jointLoop++;
                originalJointValues[jointLoop] = allCharacterJoints[i].swing2Limit.limit;
                jointLoop++;

            }
        }




 
        // Runs the restore path once, writing back the limits just read and hiding the ice cube.
        MansFrozen = false;

        // A stored value of 1 under "BuckLowAngle" turns on the low launch height. Any non-zero
        // buckPower turns on the forward boost.
        lowBuckPower = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("BuckLowAngle") == 1;
        increasedBuckPower = SaveAndLoadItemsChosen.buckPower;

        extraBuckPower = increasedBuckPower != 0;
        typeOfMansCache = GetComponent<TypeOfMans>();
        mansSpawnerCache = References.thisMansSpawner;

    }

    /// <summary>
    /// Ignores the incoming height whenever lowBuckPower is on.
    /// </summary>
    float RandomLowHeight(float _originalValue)
    {
        if (lowBuckPower)
        {
            return UnityEngine.Random.Range(2f, 3f);

        }
        return _originalValue;
    }

    /// <summary>
    /// Adds increasedBuckPower percent: 20 with a power of 50 gives 20 × 1.5 = 30.
    /// </summary>
    float IncreasedBuckPower(float _originalValue)
    {
        if (increasedBuckPower != 0) return _originalValue * (1 + (increasedBuckPower / 100));

        return _originalValue;
    }
    /// <summary>
    /// Resets per-activation state. On the first activation it runs after Awake, so typeOfMansCache
    /// is already set.
    /// </summary>
    void OnEnable()
    {
        ShadowStatic();
        EarnMidasCoin = true;
        speed = typeOfMansCache.MansSpeed;
        CanBeHit = true;
        canHitGroundRagdoll = false;
        ragdollAreaMovementEnabled = false;
        updatePosition = true;
        animatorCache.enabled = true;
        _thisCapsuleCollider.enabled = true;
    }

    /// <summary>
    /// After the delay, the runner heads for a random x between the two spawn markers, at y 0 and z
    /// −105, at full TypeOfMans speed.
    /// </summary>
    IEnumerator SecondCheckpoint(float delay)
    {
        yield return new WaitForSeconds(delay);
        checkpoint = new Vector3(UnityEngine.Random.Range(References.leftSpawn.transform.position.x, References.rightSpawn.transform.position.x), 0, -105);
        speed = typeOfMansCache.MansSpeed;
    }

    /// <summary>
    /// Stored so the running coroutines can be stopped or restarted later.
    /// </summary>
    IEnumerator canBeHitResetCoroutine, checkPositionRecyclingCoroutine, enableAreaMovementRagdollsCoroutine ;

    /// <summary>
    /// One slot per ragdoll rigidbody.
    /// </summary>
    void Start()
    {
        ragdollRigidbodyLocalRotation = new Quaternion[ragdollRigidbodies.Length];
    }

    public bool Impaled { get; set; }

    /// <summary>
    /// Marks the character dead and removes every rigidbody constraint, including the rotation
    /// locks.
    /// </summary>
    public void MansDead()
    {

        mandemsState = MandemsState.DEAD;
        _thisRigidbody.constraints = RigidbodyConstraints.None;
    }

    /// <summary>
    /// Contact with a Goat-tagged collider starts the reaction roll.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Goat"))
        {
            NearGoatReaction();
        }
    }

    /// <summary>
    /// Females go straight to WOMEN_ATTRACTED while the goat's attraction flag is on. Otherwise, a
    /// living character reacts only when the 0 to 9 roll is 3 (one in ten), then picks one of four
    /// reactions evenly. The animation update at the end runs on every contact.
    /// </summary>
    void NearGoatReaction()
    {
        if (GoatCollisionHandler.womenAttracted && gender == GENDER.FEMALE && mandemsState != MandemsState.DEAD)
        {
            mandemsState = MandemsState.WOMEN_ATTRACTED;
        }
        else
        {
            if (mandemsState != MandemsState.DEAD)
            {
                int tempReaction = UnityEngine.Random.Range(0, 10);
                if (tempReaction == 3)
                {
                    tempReaction = UnityEngine.Random.Range(0, 4);
                    switch (tempReaction)
                    {
                        case 0:
                            mandemsState = MandemsState.REACTION_RUN;
                            _thisAreaMovement.enabled = false;

                            break;
                        case 1:

                            mandemsState = MandemsState.REACTION_RUN_RAGDOLL;
                            Reaction();
                            break;
                        case 2:
                            ReactionStill();
                            break;
                        case 3:
                            mandemsState = MandemsState.SPOTTED_USER;
                            break;

                        default:
                            break;
                    }
                    // Sets updatePosition even where another path had left it off, so the chosen
                    // reaction's Update branch runs.
                    updatePosition = true;

                }
            }
        }
        UpdateStateAnimation();
    }

    /// <summary>
    /// While alive, an Enemy contact launches a crate-hit ragdoll one time in fifteen (roll 7 of 0
    /// to 14). While dead, a Ground contact that comes after canHitGroundRagdoll is set, but before
    /// area movement has begun, stops the stored enable coroutine and starts it again. While
    /// impaled, an Enemy contact reports a crate hit to GoatCollisionHandler and clears Impaled.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (!Impaled)
        {
            if (mandemsState == MandemsState.DEAD)
            {


                if (canHitGroundRagdoll == true && ragdollAreaMovementEnabled == false && other.gameObject.CompareTag("Ground"))
                {
                    if (enableAreaMovementRagdollsCoroutine != null) StopCoroutine(enableAreaMovementRagdollsCoroutine);
                    StartCoroutine(enableAreaMovementRagdollsCoroutine);
                }
            }
            else
            {
                if (other.gameObject.CompareTag("Enemy") && UnityEngine.Random.Range(0, 15) == 7)
                {
                    EnabledRagdollCrateHit();
                }
            }
        }
        else
        {
            if (other.gameObject.CompareTag("Enemy"))
            {
                GoatCollisionHandler._thisGoatCollisionHandler.CrateHitMans();

                Impaled = false;
            }
        }

    }

    /// <summary>
    /// Starts the short reaction run. Setting startTime to now opens the 0.1 s window that Update
    /// checks, and tempMultiplier 1 sets the initial run speed.
    /// </summary>
    void Reaction()
    {
        checkpoint = new Vector3(transform.position.x, 0, transform.localPosition.z);
        mandemsState = MandemsState.REACTION_RUN_RAGDOLL;
        startTime = Time.time;
        _thisAreaMovement.enabled = false;
        tempMultiplier = 1;



    }

    /// <summary>
    /// Keeps AreaMovement on and only turns to watch the goat.
    /// </summary>
    void ReactionStill()
    {
        _thisAreaMovement.enabled = true;
        mandemsState = MandemsState.REACTION_STAND_ON_SPOT;

    }

    Quaternion LookRotationOfMan { get; set; }

    /// <summary>
    /// Turns gradually toward the van on the horizontal plane, moving 3 × deltaTime of the way to
    /// the target rotation each frame.
    /// </summary>
    void RunAwayRotation()
    {
        directionToFace = (References.van.transform.position - transform.position).normalized;
        directionToFace.y = 0;
        LookRotationOfMan = Quaternion.LookRotation(directionToFace);
        transform.rotation = Quaternion.Slerp(transform.rotation, LookRotationOfMan, Time.deltaTime * 3f);
    }

    /// <summary>
    /// Moves the character by state, only while updatePosition is true.
    /// </summary>
    void Update()
    {
        if (updatePosition)
        {
            switch (mandemsState)
            {
                case MandemsState.CROSSING:
                    // The fraction is elapsed time × speed over journeyLength: with speed 1.5 and
                    // a 15-unit journey, 4 s gives 6 / 15 = 0.4. Vector3.Lerp clamps the fraction
                    // at 1, so the crosser stops at the checkpoint.
                    float distCovered = (Time.time - startTime) * speed;
                    float fracJourney = distCovered / journeyLength;
                    checkpoint.z = transform.position.z; //when we rebuck them during movement, we need to refresh the variables to give them a smooth lerp
                    startPosition.z = transform.position.z;
                    transform.position = Vector3.Lerp(startPosition, checkpoint, fracJourney);
                    break;
                case MandemsState.RUNNING_AWAY:
                    RunAwayRotation();
                    break;

                case MandemsState.SPOTTED_USER:
                    RunAwayRotation();
                    break;
                case MandemsState.WOMEN_ATTRACTED:
                    // Walks straight at the goat at speed units per second while turning to face
                    // it.
                    transform.position = Vector3.MoveTowards(transform.position, References.goat.transform.position, Time.deltaTime * speed);
                    LookAtGoat();
                    break;
                case MandemsState.RUNNING_AT_BILLY:
                    transform.position = Vector3.MoveTowards(transform.position, checkpoint, Time.deltaTime * speed);
                    LookAtGoat();
                    break;
                case MandemsState.REACTION_RUN:
                    // Each frame, z moves a deltaTime share toward a point AreaMovement.speed ×
                    // tempMultiplier behind it. For example, speed 20, multiplier 1 and deltaTime
                    // 0.02 move it 0.4 units, and the multiplier then eases toward 0.4.
                    transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, transform.position.z - AreaMovement.speed * (tempMultiplier), Time.deltaTime));
                    tempMultiplier = Mathf.Lerp(tempMultiplier, 0.4f, Time.deltaTime * speed);
                    RunAwayRotation();

                    break;

                case MandemsState.REACTION_RUN_RAGDOLL:

                    // True for about 0.1 s after Reaction set startTime. After that, the runner
                    // drops into a ragdoll.
                    if (startTime - Time.time > -0.1f)
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, transform.position.z - AreaMovement.speed * (tempMultiplier), Time.deltaTime));
                        tempMultiplier = Mathf.Lerp(tempMultiplier, 0.4f, Time.deltaTime * speed);
                        RunAwayRotation();

                    }
                    else
                    {
                        if (mandemsState != MandemsState.DEAD)
                        {
                            mandemsState = MandemsState.DEAD;
                            // EnabledRagdollDrop clears updatePosition, so this branch runs only
                            // once.
                            EnabledRagdollDrop();
                        }
                    }
                    break;
                case MandemsState.REACTION_STAND_ON_SPOT:
                    LookAtGoat();

                    break;


            }
        }

    }


    /// <summary>
    /// The same gradual, horizontal-only turn as RunAwayRotation, but aimed at the goat.
    /// </summary>
    void LookAtGoat()
    {
        directionToFace = (References.goat.transform.position - transform.position).normalized;
        directionToFace.y = 0;
        LookRotationOfMan = Quaternion.LookRotation(directionToFace);
        transform.rotation = Quaternion.Slerp(transform.rotation, LookRotationOfMan, Time.deltaTime * 3f);
    }
}
