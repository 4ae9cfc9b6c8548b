/*
 * Drives one pooled pedestrian character in the street scene. Setting MansSpawnType or
 * MandemsStateEnum runs InitialiseAI, which places the body, sets its state, speed and checkpoint,
 * then crossfades an animator state through UpdateStateAnimation. Each frame, Update moves or
 * turns the body according to mandemsState, but only while updatePosition is set; short coroutines
 * flip that flag and the CanBeHit and ragdoll flags after delays. The EnabledRagdoll* methods make
 * the root rigidbody kinematic, stop the animator and hand the limbs to physics. OnEnable starts a
 * polling loop that despawns the object back to the EZ_Pooling pool, and OnDisable resets
 * everything for reuse.
 */
using UnityEngine;
using System.Collections;
using EZ_Pooling;

public class ChackinAI : MonoBehaviour {

    /// <summary>
    /// Target read by the crossing lerp and by MoveTowards in RUNNING_AT_BILLY; its z is
    /// overwritten each frame while crossing.
    /// </summary>
    Vector3 checkpoint = new Vector3();        //The position this object heads towards

	public MandemsState mandemsState;					//The objectives the object has

	/// <summary>
	/// Picks an animator state hash for the current mandemsState and blends to it over 0.3 of the
	/// transition time. States with an empty case keep whatever animation is already playing.
	/// </summary>
	void UpdateStateAnimation(){
		switch(mandemsState){
		case MandemsState.CROSSING:
			animatorCache.CrossFade(References.animationWalking,0.3f);
			break;
		case MandemsState.DEAD:
			break;
		case MandemsState.GROUP:
				animatorCache.CrossFade(AnimationRandomGroup(),0.3f);
			break;
		case MandemsState.LEFT:
			break;
		case MandemsState.MOB_LEFT:
			break;
		case MandemsState.MOB_RIGHT:
			break;
		case MandemsState.REACTION_RUN:
			animatorCache.CrossFade(AnimationRandomRunning(),0.3f);			
			// A second random running clip is blended in 0.5 s later, so the run may switch style
			// once.
			StartCoroutine(AnimationRunAway(0.5f));
			break;
		case MandemsState.REACTION_RUN_RAGDOLL:
			animatorCache.CrossFade(AnimationRandomRunning(),0.3f);			
			break;
		case MandemsState.REACTION_STAND_ON_SPOT:
			animatorCache.CrossFade(AnimationRandomReactionToGoat(),0.3f);			
			break;
		case MandemsState.RIGHT:
			break;
		case MandemsState.RUNNING_AT_BILLY:
			animatorCache.CrossFade(AnimationRandomRunning(),0.3f);			
			break;
		case MandemsState.RUNNING_AWAY:
			animatorCache.CrossFade(AnimationRandomRunning(),0.3f);			
			break;
		case MandemsState.SPOTTED_USER:
			animatorCache.CrossFade(References.animationStandingTurnNoticeGoatJump,0.3f);			
			break;
		case MandemsState.TALKING:
			animatorCache.CrossFade(References.animationStandingTalking,0.3f);			
			break;
		case MandemsState.WALKING:
			animatorCache.CrossFade(References.animationWalking,0.3f);			
			break;
		default:
			break;
		}
	}


	/// <summary>
	/// Waits, then blends to another randomly chosen running state; it is started only by the
	/// REACTION_RUN case above.
	/// </summary>
	IEnumerator AnimationRunAway(float delay){
		yield return new WaitForSeconds (delay);
		animatorCache.CrossFade(AnimationRandomRunning(),0.3f);			
	}

	/// <summary>
	/// The int overload of Random.Range excludes its maximum, so the roll is 0 or 1 and each is
	/// mapped to a hash; the index never escapes as the return value.
	/// </summary>
	int AnimationRandomReactionToGoat(){
		int tempAnimationPhase = UnityEngine.Random.Range (0, 2);
		switch(tempAnimationPhase){
		case 0:
			tempAnimationPhase = References.animationStandingKarateKickGoat;
			break;
		case 1:
			tempAnimationPhase = References.animationStandingTurnNoticeGoatJump;
			break;
		}
		return tempAnimationPhase;
	}
	int AnimationRandomGroup(){
		int tempAnimationPhase = UnityEngine.Random.Range (0, 2);
		switch(tempAnimationPhase){
		case 0:
			tempAnimationPhase = References.animationStandingTalking;
			break;
		case 1:
			tempAnimationPhase = References.animationStandingHandsOnBellySwaying;
			break;
		}
		return tempAnimationPhase;
	}
	int AnimationRandomRunning(){
		// Rolls 0, 1 or 2 for three equally likely running states.
		int tempAnimationPhase = UnityEngine.Random.Range (0, 3);
		switch(tempAnimationPhase){
		case 0:
			tempAnimationPhase = References.animationRunAway;
			break;
		case 1:
			tempAnimationPhase = References.animationRunningWithBothHandsRaised;
			break;
		case 2:
			tempAnimationPhase = References.animationRunWithOneArmRaised;
			break;
		}
		return tempAnimationPhase;
	}


	/// <summary>
	/// Set true in OnEnable; each hit method clears it and CanBeHitReset sets it again 0.2 s later.
	/// </summary>
	public bool CanBeHit{
		get;
		set;
	}
	MandemsSpawnType mansSpawnType;
	/// <summary>
	/// Assigning a value, even the current one, detaches the object and re-runs all placement in
	/// InitialiseAI.
	/// </summary>
	public MandemsSpawnType MansSpawnType{
		get{
			return mansSpawnType;
		}
		set{

			transform.SetParent (null);
			mansSpawnType = value;
			InitialiseAI ();
		}
	}
	/// <summary>
	/// Write-only. InitialiseAI reassigns mandemsState for crosser, talker, group and goat-runner
	/// spawn types, so the value set here survives only for walker types and the default case.
	/// </summary>
	public MandemsState MandemsStateEnum{
		set{
			mandemsState = value;
			InitialiseAI ();
		}
	}

	/// <summary>
	/// Gates every movement branch in Update; crossers start with it false until
	/// EnablePositionUpdating sets it.
	/// </summary>
	private bool updatePosition;       //Enables or disables the movement of this object
	/// <summary>
	/// True once AreaMovementRagdolls has been enabled on the root limb; OnCollisionEnter then
	/// skips the ground restart.
	/// </summary>
	private bool ragdollAreaMovementEnabled;
	/// <summary>
	/// Set 0.2 s after a hit, so contact with the ground right at launch cannot trigger the ragdoll
	/// movement early.
	/// </summary>
	private bool canHitGroundRagdoll;

	/// <summary>
	/// Fetched in Awake; supplies MansSpeed, the base for every speed value in this class.
	/// </summary>
	TypeOfMans typeOfMansCache;
	public enum GENDER{
		MALE,
		FEMALE
	}
	public enum MandemsSpawnType{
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
	}
	public enum MandemsState{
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
	}
	public GENDER gender;
	public TypeOfMans typeOfThisMans;
	/// <summary>
	/// Limb colliders, switched on only while ragdolled and off again in OnDisable.
	/// </summary>
	public SphereCollider[] ragdollSphereColliders;
	/// <summary>
	/// Index 0 is the root limb that carries AreaMovementRagdolls and the ice cube. Every later
	/// index must carry a CharacterJoint, as Awake reads one from each, and index 1 is the limb
	/// polled for recycling.
	/// </summary>
	public Rigidbody[] ragdollRigidbodies;

	/// <summary>
	/// Cached in Awake from References.thisMansSpawner; the crosser and talker spawn points are
	/// read from it.
	/// </summary>
	MansSpawner mansSpawnerCache;


	void SetPosition(Transform _spawnPoint){
		transform.position = _spawnPoint.position;
	}
	/// <summary>
	/// Replaces all rigidbody constraints with FreezePositionX; InitialiseAI later ORs
	/// FreezeRotation on top.
	/// </summary>
	void SetTalker (){
		mandemsState = MandemsState.TALKING;
		_thisAreaMovement.enabled = true;
		_thisRigidbody.constraints = RigidbodyConstraints.FreezePositionX;
		RunningAwayAnimation ();
	}




	/// <summary>
	/// Resetting startTime here makes the crossing lerp fraction start from 0 when movement begins,
	/// not from the moment of spawning.
	/// </summary>
	IEnumerator EnablePositionUpdating(float delay){
		yield return new WaitForSeconds (delay);
		updatePosition = true;
		startTime = Time.time;
	}
	/// <summary>
	/// The look point takes this object's own height, so LookAt only turns the body about the
	/// vertical axis.
	/// </summary>
	void SetGroup(bool _left){
		mandemsState = MandemsState.GROUP;
		_thisAreaMovement.enabled = true;
		if (_left) {
			var _lookPoint = References.thisMansSpawner.groupLeftCentre.position;
			_lookPoint.y = transform.position.y;
			transform.LookAt (_lookPoint);
		} else {
			var _lookPoint = References.thisMansSpawner.groupRightCentre.position;
			_lookPoint.y = transform.position.y;
			transform.LookAt (_lookPoint);
		}
	}
	/// <summary>
	/// Crossers walk at 15% of MansSpeed. Callers must set startPosition and checkpoint first,
	/// because journeyLength is measured between them. Example: MansSpeed 10 gives speed 1.5, and a
	/// 30 unit crossing takes 20 s.
	/// </summary>
	void SetCrosser(){
		speed = typeOfMansCache.MansSpeed * 0.15f;
		mandemsState = MandemsState.CROSSING;
		_thisAreaMovement.enabled = true;
		journeyLength = Vector3.Distance(startPosition, checkpoint);
		updatePosition = false;
	}
	void ScaredAnimation(){

	}
	void RunningAwayAnimation(){

	}

	/// <summary>
	/// Puts the body at the spawn point for MansSpawnType and sets its state, speed and target. It
	/// then locks rigidbody rotation and starts the matching animation. Walker types only reach the
	/// shared steps after the switch.
	/// </summary>
	void InitialiseAI(){
		transform .parent = null;
		updatePosition = true;

		switch (MansSpawnType) {
		case MandemsSpawnType.LEFT_CROSSER_HEADING_RIGHT:
			// Crossers keep their own z, so the walk between the two road points runs along x
			// only.
			SetPosition (mansSpawnerCache.crossRoadpawnPoints [0]);
			checkpoint = (mansSpawnerCache.crossRoadpawnPoints [1].position);
			checkpoint.z = transform.position.z;
			startPosition = transform.position;
			// Rotate is relative to the current facing; OnDisable resets rotation to identity, so
			// a reused object starts each turn from the same facing.
			transform.Rotate (Vector3.up * 90);
			SetCrosser ();
			StartCoroutine (EnablePositionUpdating(UnityEngine.Random.Range(1f,3f)));
			break;
		case MandemsSpawnType.RIGHT_CROSSER_HEADING_LEFT:
			SetPosition (mansSpawnerCache.crossRoadpawnPoints [1]);
			checkpoint = (mansSpawnerCache.crossRoadpawnPoints [0].position);
			transform.Rotate (Vector3.up * -90);
			checkpoint.z = transform.position.z;
			startPosition = transform.position;
			SetCrosser ();
			StartCoroutine (EnablePositionUpdating(UnityEngine.Random.Range(1f,3f)));
			break;
		case MandemsSpawnType.LEFT_DOWN_TALKER:
			SetPosition (mansSpawnerCache.groupSpawnPointsLEFT [1]);
			transform.Rotate (Vector3.up * 180);
			SetTalker ();
			break;
		case MandemsSpawnType.LEFT_DOWN_WALKER:
			break;
		case MandemsSpawnType.LEFT_UP_TALKER:
			SetPosition (mansSpawnerCache.groupSpawnPointsLEFT [0]);
			SetTalker ();
			break;
		case MandemsSpawnType.LEFT_UP_WALKER:
			break;
		case MandemsSpawnType.RIGHT_DOWN_TALKER:
			SetPosition (mansSpawnerCache.groupSpawnPointsRIGHT [3]);
			SetTalker ();
			break;
		case MandemsSpawnType.RIGHT_DOWN_WALKER:
			break;
		case MandemsSpawnType.RIGHT_UP_TALKER:
			SetPosition (mansSpawnerCache.groupSpawnPointsRIGHT [2]);
			SetTalker ();
			break;
		case MandemsSpawnType.RIGHT_UP_WALKER:
			break;
		// A 50/50 roll picks the left or right spawn. The body runs at 30% of MansSpeed toward the
		// checkpoint on that side, and SecondCheckpoint retargets it 0.5 s later.
		case MandemsSpawnType.RUNNING_AT_BILLY_GOAT:
			_thisAreaMovement.enabled = true;
			if (UnityEngine.Random.Range (0, 2) == 1) {
				gameObject.transform.position = References.mandemsRightSpawn.transform.position;
				checkpoint = References.mandemsRightCheckpoint.transform.position;
			} else {
				gameObject.transform.position = References.mandemsLeftSpawn.transform.position;
				checkpoint = References.mandemsLeftCheckpoint.transform.position;
			}
			updatePosition = true;
			StartCoroutine (SecondCheckpoint (0.5f));
			speed = typeOfMansCache.MansSpeed * 0.3f;

			mandemsState = MandemsState.RUNNING_AT_BILLY;
			break;
			case MandemsSpawnType.GROUP_LEFT_0:
			transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[0].position;
			SetGroup (true);
			break;
			case MandemsSpawnType.GROUP_LEFT_1:
			transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[1].position;
			SetGroup (true);
			break;
			case MandemsSpawnType.GROUP_LEFT_2:
			transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[2].position;
			SetGroup (true);
			break;
			case MandemsSpawnType.GROUP_LEFT_3:
			transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[3].position;
			SetGroup (true);
			break;
			case MandemsSpawnType.GROUP_LEFT_4:
			transform.position = References.thisMansSpawner.groupSpawnPointsLEFT[4].position;
			SetGroup (true);
			break;
			case MandemsSpawnType.GROUP_RIGHT_0:
			transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[0].position;
			SetGroup (false);
			break;
			case MandemsSpawnType.GROUP_RIGHT_1:
			transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[1].position;
			SetGroup (false);
			break;
		case MandemsSpawnType.GROUP_RIGHT_2:
			transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[2].position;
			SetGroup (false);
			break;
		case MandemsSpawnType.GROUP_RIGHT_3:
			transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[3].position;
			SetGroup (false);
			break;
		case MandemsSpawnType.GROUP_RIGHT_4:
			transform.position = References.thisMansSpawner.groupSpawnPointsRIGHT[4].position;
			SetGroup (false);
			break;
		default:
			break;
		}
		// The OR keeps any FreezePositionX set by SetTalker while adding FreezeRotation.
		_thisRigidbody.constraints = _thisRigidbody.constraints | RigidbodyConstraints.FreezeRotation;
		UpdateStateAnimation ();
	}

	/// <summary>
	/// Every 0.5 s, checks whether limb 1 has fallen below y -20 or passed z -100, and despawns if
	/// so. Otherwise it starts a fresh copy of itself and stores it, so OnDisable can always stop
	/// the pending one.
	/// </summary>
	IEnumerator CheckPositionRecycling (float delay){
		yield return new WaitForSeconds (delay);
		if (ragdollRigidbodies [1].transform.position.y < -20f || ragdollRigidbodies [1].transform.position.z < -100f) {
			// Despawning deactivates the object, which runs OnDisable.
			EZ_PoolManager.Despawn (transform);
			yield break;
		}
		checkPositionRecyclingCoroutine = CheckPositionRecycling (0.5f);
		StartCoroutine (checkPositionRecyclingCoroutine);
	}

	/// <summary>
	/// Undoes hit and ragdoll state so a pooled object comes back upright and driven by the
	/// animator.
	/// </summary>
	void OnDisable(){
		// These setters also hide the electric shock and ice cube objects and write the saved
		// joint limits back.
		MansElectrocuted = false;
		MansFrozen = false;
		// The hit methods set the tag to "Untagged"; this restores the tag other code checks for.
		tag = "Mandems";
		if (canBeHitResetCoroutine != null) {
			StopCoroutine (canBeHitResetCoroutine);
		}
		if (checkPositionRecyclingCoroutine != null) {
			StopCoroutine (checkPositionRecyclingCoroutine);
		}
		gameObject.transform.rotation = Quaternion.identity;
		_thisRigidbody.isKinematic = false;
		_thisRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		// Limbs go back to kinematic with colliders off, so they follow the animated skeleton
		// again.
		ragdollRigidbodies [0].GetComponent<AreaMovementRagdolls> ().enabled = false;
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = false;
		}
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = true;
		}
	}
	public Collider[] limbs;
	public Animator animatorCache;
	public Rigidbody _thisRigidbody;
	public AreaMovement _thisAreaMovement;
	/// <summary>
	/// Also reset by EnablePositionUpdating and Reaction; the crossing lerp and the ragdoll-run
	/// window measure from it.
	/// </summary>
	public float startTime;               //The moment in time when this object is spawned
	Vector3 startPosition,directionToFace;              //The objects starting position used for lerping between starting position and end position
	/// <summary>
	/// tempMultiplier scales the backward step in the reaction runs and eases from 1 toward 0.4.
	/// </summary>
	private float journeyLength,tempMultiplier;          //The length of the journey to be made
	/// <summary>
	/// Overwritten with MansSpeed in OnEnable and rescaled by each spawn type.
	/// </summary>
	private float speed = 30.0f;                      //The speed of this object
	Animation animationCache;

	/// <summary>
	/// Re-arms CanBeHit after the delay.
	/// </summary>
	IEnumerator CanBeHitReset (float delay){
		yield return new WaitForSeconds (delay);
		CanBeHit = true;
	}

	/// <summary>
	/// Hit by another body: the given velocity is scaled by 0.8 to 1.2, then again per limb, so
	/// each limb gets 0.64 to 1.44 times the input. Unlike the other hits, area movement on the
	/// root limb is enabled at once, with no CanBeHit or ground delay.
	/// </summary>
	public void EnabledRagdollMansHitMans(Vector3 _velocity){
		gameObject.tag = "Untagged";
		animatorCache.enabled = false;
		_thisAreaMovement.enabled = false;
		updatePosition = false;
		_velocity *= UnityEngine.Random.Range (0.8f, 1.2f);
		var velocity = _velocity;
		// The root rigidbody is made kinematic so it stops simulating while the limbs take over.
		_thisRigidbody.isKinematic = true;
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = true;
		}
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = false;
			ragdollRigidbodies [i].velocity = velocity * UnityEngine.Random.Range (0.8f, 1.2f);
		}
		ragdollRigidbodies [0].GetComponent<AreaMovementRagdolls> ().enabled = true;
		mandemsState = MandemsState.DEAD;
	}
	/// <summary>
	/// Drop hit: y starts between -5.2 and -2.1, and int Random.Range(5, 6) gives z = 5 before the
	/// buck-power scaling. Only one randomly chosen limb gets the velocity; the others are just
	/// released.
	/// </summary>
	public void EnabledRagdollDrop(){
		gameObject.tag = "Untagged";
		if (CanBeHit) {
			CanBeHit = false;
			canBeHitResetCoroutine = CanBeHitReset (0.2f);
			StartCoroutine (canBeHitResetCoroutine);
		}
		mandemsState = MandemsState.DEAD;
		animatorCache.enabled = false;
		updatePosition = false;
		var velocity = new Vector3 (0, -UnityEngine.Random.Range (2.1f, 5.2f), UnityEngine.Random.Range (5, 6));
		// With the low-angle option on, y is replaced by an upward 2 to 3.
		velocity.y = RandomLowHeight (velocity.y);
		velocity.z = IncreasedBuckPower (velocity.z);
		_thisRigidbody.isKinematic = true;
		var _tempToDrop = UnityEngine.Random.Range (0, ragdollRigidbodies.Length);
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = false;
		}
		ragdollRigidbodies [_tempToDrop].velocity = velocity;
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = true;
		}
		_thisAreaMovement.enabled = false;
		enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls (0.3f);
		StartCoroutine (enableAreaMovementRagdollsCoroutine);
		StartCoroutine (EnableCanHitGround (0.2f));
	}
	/// <summary>
	/// Releases the limbs without setting any velocity and without changing the tag or CanBeHit.
	/// </summary>
	public void EnabledRagdollExplosion(){
		mandemsState = MandemsState.DEAD;
		animatorCache.enabled = false;
		updatePosition = false;
		_thisRigidbody.isKinematic = true;
		var _tempToKill = UnityEngine.Random.Range (0, ragdollRigidbodies.Length);
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = false;
		}
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = true;
		}
		_thisAreaMovement.enabled = false;
		enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls (0.3f);
		StartCoroutine (enableAreaMovementRagdollsCoroutine);
	}
	/// <summary>
	/// Crate hit: velocity is y 0.1 to 0.5 and z 2 to 4, then adjusted. Only the first half of the
	/// limbs get the negated velocity. Example: 11 limbs gives 11 / 2 = 5, so indices 0 to 4.
	/// </summary>
	public void EnabledRagdollCrateHit(){
		gameObject.tag = "Untagged";
		if (CanBeHit) {
			CanBeHit = false;
			canBeHitResetCoroutine = CanBeHitReset (0.2f);
			StartCoroutine (canBeHitResetCoroutine);
		}
		mandemsState = MandemsState.DEAD;
		animatorCache.enabled = false;
		_thisAreaMovement.enabled = false;
		updatePosition = false;
		var velocity = new Vector3 (0, UnityEngine.Random.Range (0.1f, 0.5f), UnityEngine.Random.Range (2, 5));
		velocity.y = RandomLowHeight (velocity.y);
		velocity.z = IncreasedBuckPower (velocity.z);
		_thisRigidbody.isKinematic = true;
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = true;
		}
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = false;
			if (i < ragdollRigidbodies.Length / 2) {
				ragdollRigidbodies [i].velocity = -velocity;
			}
		}
		enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls (0.3f);
		StartCoroutine (enableAreaMovementRagdollsCoroutine);
		StartCoroutine (EnableCanHitGround (0.2f));
	}
	/// <summary>
	/// Launch in a random direction: int ranges give x -30 to 29, y 3 to 9 and z 15 to 29, with no
	/// low-height or buck-power adjustment. Every limb gets the same velocity.
	/// </summary>
	public void EnabledRagdollReindeerRandomDirection(){
		gameObject.tag = "Untagged";
		if (CanBeHit) {
			CanBeHit = false;
			canBeHitResetCoroutine = CanBeHitReset (0.2f);
			StartCoroutine (canBeHitResetCoroutine);
		}
		mandemsState = MandemsState.DEAD;
		animatorCache.enabled = false;
		_thisAreaMovement.enabled = false;
		updatePosition = false;
		var velocity = new Vector3 (UnityEngine.Random.Range (-30, 30), UnityEngine.Random.Range (3, 10), UnityEngine.Random.Range (15, 30));
		_thisRigidbody.isKinematic = true;
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = true;
		}
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = false;
			ragdollRigidbodies [i].velocity = velocity;
		}
		enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls (1.0f);
		StartCoroutine (enableAreaMovementRagdollsCoroutine);
		StartCoroutine (EnableCanHitGround (0.2f));
	}
	/// <summary>
	/// Main buck hit: x becomes 1.5 times the input, e.g. 4 gives 6, with random y 3 to 14 and z 15
	/// to 29 before the adjustments. This is the only hit that disables the capsule collider;
	/// OnEnable re-enables it.
	/// </summary>
	public void EnabledRagdoll(float _velocityX) {
		gameObject.tag = "Untagged";
		if (CanBeHit) {
			CanBeHit = false;
			canBeHitResetCoroutine = CanBeHitReset (0.2f);
			StartCoroutine (canBeHitResetCoroutine);
		}
		mandemsState = MandemsState.DEAD;
		animatorCache.enabled = false;
		_thisAreaMovement.enabled = false;
		updatePosition = false;
		_velocityX *= 3f;
		var velocity = new Vector3 (_velocityX / 2, UnityEngine.Random.Range (3, 15), UnityEngine.Random.Range (15, 30));
		velocity.y = RandomLowHeight (velocity.y);
		velocity.z = IncreasedBuckPower (velocity.z);
		_thisRigidbody.isKinematic = true;
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = true;
		}
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = false;
			ragdollRigidbodies [i].velocity = velocity;
		}
		enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls (1.0f);
		StartCoroutine (enableAreaMovementRagdollsCoroutine);
		StartCoroutine (EnableCanHitGround (0.2f));
		_thisCapsuleCollider.enabled = false;

	}
	/// <summary>
	/// Hits a body that is already a ragdoll. It turns area movement off and clears the flag so a
	/// ground hit can restart it, then relaunches every limb without changing kinematic states or
	/// the animator.
	/// </summary>
	public void ReBuckRagdoll(float _velocityX) {
		if (CanBeHit) {
			CanBeHit = false;
			canBeHitResetCoroutine = CanBeHitReset (0.2f);
			StartCoroutine (canBeHitResetCoroutine);
		}
		mandemsState = MandemsState.DEAD;
		ragdollRigidbodies [0].GetComponent<AreaMovementRagdolls> ().enabled = false;
		ragdollAreaMovementEnabled = false;
		_velocityX *= 3f;
		var velocity = new Vector3 (_velocityX / 2, UnityEngine.Random.Range (5, 15), UnityEngine.Random.Range (15, 30));
		velocity.y = RandomLowHeight (velocity.y);
		velocity.z = IncreasedBuckPower (velocity.z);
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].velocity = velocity;
		}
		enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls (1.0f);
		StartCoroutine (enableAreaMovementRagdollsCoroutine);
		StartCoroutine (EnableCanHitGround (0.2f));


	}
	/// <summary>
	/// Opens the window in which a ground collision can enable ragdoll area movement.
	/// </summary>
	IEnumerator EnableCanHitGround (float delay){
		yield return new WaitForSeconds (delay);
		canHitGroundRagdoll = true;
	}

	/// <summary>
	/// Public so other code can start it. OnCollisionEnter restarts it with a 0 s wait when a dead
	/// body reaches the ground.
	/// </summary>
	public IEnumerator EnableAreaMovementRagdolls (float timeToWait){
		yield return new WaitForSeconds (timeToWait);
		ragdollRigidbodies [0].GetComponent<AreaMovementRagdolls> ().enabled = true;
		ragdollAreaMovementEnabled = true;
	}
	/// <summary>
	/// The caller supplies x and the base forward power. Forward power goes through buck-power
	/// scaling, and each limb gets 0.8 to 1.0 of the result.
	/// </summary>
	public void EnabledRagdollMagnam(float xVel, float velocityPower) {
		gameObject.tag = "Untagged";
		if (CanBeHit) {
			CanBeHit = false;
			canBeHitResetCoroutine = CanBeHitReset (0.2f);
			StartCoroutine (canBeHitResetCoroutine);
		}
		mandemsState = MandemsState.DEAD;
		animatorCache.enabled = false;
		updatePosition = false;
		var velocity = new Vector3 (xVel, UnityEngine.Random.Range (5, 15), velocityPower);
		velocity.y = RandomLowHeight (velocity.y);
		velocity.z = IncreasedBuckPower (velocity.z);
		_thisRigidbody.isKinematic = true;
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = true;
		}
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = false;
			ragdollRigidbodies [i].velocity = velocity * UnityEngine.Random.Range (0.8f, 1f);
		}
		enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls (1.0f);
		StartCoroutine (enableAreaMovementRagdollsCoroutine);
		StartCoroutine (EnableCanHitGround (0.2f));
	}
	/// <summary>
	/// Despite its name, this switches the body into ragdoll physics: root kinematic, animator off,
	/// limb colliders on, limbs released. It sets no velocity, state or tag.
	/// </summary>
	public void DisableRagdoll() {
		_thisRigidbody.isKinematic = true;
		animatorCache.enabled = false;
		for (int i = 0; i < ragdollSphereColliders.Length; i++) {
			ragdollSphereColliders [i].enabled = true;
		}
		for (int i = 0; i < ragdollRigidbodies.Length; i++) {
			ragdollRigidbodies [i].isKinematic = false;
		}
	}


	//Mojofier stuff
	public bool EarnMidasCoin { get; set; }
	/// <summary>
	/// Freezing sets all four limits of every joint to 0 and parents the ice cube to the root limb.
	/// Unfreezing copies the limits back from originalJointValues.
	/// </summary>
	public bool MansFrozen{
		get {
			return mansfrozen;
		}
		set {
			mansfrozen = value;
			if (value) {
				//Freeze here
				frozenJoints.limit = 0f;
				// frozenJoints is a struct, so each assignment copies its current limit into the
				// joint.
				for (int i = 0; i < allCharacterJoints.Length; i++) {
					allCharacterJoints [i].highTwistLimit = frozenJoints;
					allCharacterJoints [i].lowTwistLimit = frozenJoints;
					allCharacterJoints [i].swing1Limit = frozenJoints;
					allCharacterJoints [i].swing2Limit = frozenJoints;
				}
				iceCube.transform.SetParent (ragdollRigidbodies [0].transform);
				iceCube.SetActive (true);
			} else {
				//Set back original
				for (int ii = 0; ii < originalJointValues.Length; ii += 1) {
					// Each joint reads four consecutive entries in the order high twist, low
					// twist, swing 1, swing 2, matching the layout Awake writes.
					for (int i = 0; i < allCharacterJoints.Length; i++) {
						frozenJoints.limit = originalJointValues [ii];
						allCharacterJoints [i].highTwistLimit = frozenJoints;
						ii++;
						frozenJoints.limit = originalJointValues [ii];
						allCharacterJoints [i].lowTwistLimit = frozenJoints;
						ii++;
						frozenJoints.limit = originalJointValues [ii];
						allCharacterJoints [i].swing1Limit = frozenJoints;
						ii++;
						frozenJoints.limit = originalJointValues [ii];
						allCharacterJoints [i].swing2Limit = frozenJoints;
						ii++;
					}
				}
				iceCube.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Rebuilt in Awake from limbs 1 onward, replacing any value assigned in the inspector.
	/// </summary>
	public CharacterJoint[] allCharacterJoints;
	/// <summary>
	/// Allocated in Start with one entry per limb.
	/// </summary>
	Quaternion[] ragdollRigidbodyLocalRotation;

	//Frozen stuff
	bool mansfrozen;
	private bool mansElectrocuted;
	/// <summary>
	/// Scratch limit value reused when writing joint limits.
	/// </summary>
	SoftJointLimit frozenJoints;
	/// <summary>
	/// Four saved limits per joint, captured in Awake.
	/// </summary>
	float[] originalJointValues;
	public GameObject iceCube;
	public GameObject electricShock;

	/// <summary>
	/// The backing flag and the electric shock object's active state are always set together.
	/// </summary>
	public bool MansElectrocuted {
		get {
			return mansElectrocuted;
		}
		set {
			if(value){
				electricShock.SetActive(true);
				mansElectrocuted = true;
			}else{
				electricShock.SetActive(false);
				mansElectrocuted = false;
			}
		}
	}

	/// <summary>
	/// Order matters here. Joints are collected, their limits are saved, and only then can
	/// MansFrozen = false write them back. Example: 11 limbs give 10 joints and 40 saved values.
	/// </summary>
	void Awake(){

		MansElectrocuted = false;
		frozenJoints.limit = 0f;
		allCharacterJoints = new CharacterJoint[ragdollRigidbodies.Length - 1];
		originalJointValues = new float[allCharacterJoints.Length * 4];
		for (int i = 1; i < ragdollRigidbodies.Length; i++) {
			allCharacterJoints [i - 1] = ragdollRigidbodies [i].gameObject.GetComponent<CharacterJoint> ();
		}

		for (int ii = 0; ii < originalJointValues.Length; ii += 1) {
			for (int i = 0; i < allCharacterJoints.Length; i++) {
				originalJointValues [ii] = allCharacterJoints [i].highTwistLimit.limit;
				ii++;
				originalJointValues [ii] = allCharacterJoints [i].lowTwistLimit.limit;
				ii++;
				originalJointValues [ii] = allCharacterJoints [i].swing1Limit.limit;
				ii++;
				originalJointValues [ii] = allCharacterJoints [i].swing2Limit.limit;
				ii++;
			}
		}
		MansFrozen = false;


		// The low-angle option is on only when the stored value equals 1.
		lowBuckPower = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption ("BuckLowAngle") == 1;
		// Extra buck power is a percentage added to forward launch speed; 0 means none.
		increasedBuckPower = SaveAndLoadItemsChosen.buckPower;
		extraBuckPower = increasedBuckPower != 0;
		typeOfMansCache = GetComponent<TypeOfMans> ();
		// typeOfMansCache must be set here, before OnEnable reads MansSpeed from it.
		mansSpawnerCache = References.thisMansSpawner;
	}

	bool lowBuckPower;
	bool extraBuckPower;
	float increasedBuckPower;

	/// <summary>
	/// Returns a random 2 to 3 in place of the given height when the low-angle option is on.
	/// </summary>
	float RandomLowHeight(float _originalValue){
		if (lowBuckPower) {
			return UnityEngine.Random.Range (2f, 3f);
		} else {
			return _originalValue;
		}
	}
	/// <summary>
	/// Example: a stored 25 turns a forward value of 20 into 20 * 1.25 = 25.
	/// </summary>
	float IncreasedBuckPower(float _originalValue){
		if (increasedBuckPower != 0) {
			return _originalValue * (1f + (increasedBuckPower / 100));
		} else {
			return _originalValue;
		}
	}
	/// <summary>
	/// Runs on every spawn from the pool. It restores speed and the hit and ragdoll flags,
	/// re-enables the collider and animator, and starts the recycling check.
	/// </summary>
	void OnEnable(){
		EarnMidasCoin = true;
		speed = typeOfMansCache.MansSpeed;
		CanBeHit = true;
		canHitGroundRagdoll = false;
		ragdollAreaMovementEnabled = false;
		updatePosition = true;
		_thisCapsuleCollider.enabled = true;
		animatorCache.enabled = true;
		checkPositionRecyclingCoroutine = CheckPositionRecycling (0.5f);
		StartCoroutine (checkPositionRecyclingCoroutine);
	}
	public CapsuleCollider _thisCapsuleCollider;
	private IEnumerator canBeHitResetCoroutine;
	private IEnumerator checkPositionRecyclingCoroutine;
	private IEnumerator enableAreaMovementRagdollsCoroutine;


	/// <summary>
	/// After the delay the runner heads to a random x between the left and right spawns, at y 0 and
	/// z -105, at full MansSpeed.
	/// </summary>
	IEnumerator SecondCheckpoint(float delay){
		yield return new WaitForSeconds (delay);
		checkpoint = new Vector3 (UnityEngine.Random.Range (References.leftSpawn.transform.position.x, References.rightSpawn.transform.position.x), 0, -105);

		speed = typeOfMansCache.MansSpeed;
	}
	/// <summary>
	/// Sized from ragdollRigidbodies, so that array must be filled before Start.
	/// </summary>
	void Start(){

		ragdollRigidbodyLocalRotation = new Quaternion[ragdollRigidbodies.Length];

	}//End of Start


	/// <summary>
	/// Clears every rigidbody constraint, letting the root rotate and move freely.
	/// </summary>
	public void MansDead(){
		mandemsState = MandemsState.DEAD;
		_thisRigidbody.constraints = RigidbodyConstraints.None;
	}
					
	/// <summary>
	/// Only triggers tagged "Goat" start a reaction.
	/// </summary>
	void OnTriggerEnter(Collider other) { 
		if (other.CompareTag ("Goat")) { 
			NearGoatReaction ();
		} 
	}//End of on trigger enter

	//NearGoatCollision
	void NearGoatReaction(){
		// Females switch to WOMEN_ATTRACTED when that mode is on. Otherwise a living body has a 1
		// in 10 chance (a roll of 3 out of 0 to 9) to pick one of four reactions, each equally
		// likely. UpdateStateAnimation still runs on every trigger entry.
		if (GoatCollisionHandler.womenAttracted && gender == GENDER.FEMALE && mandemsState != MandemsState.DEAD) {
			mandemsState = MandemsState.WOMEN_ATTRACTED;
		}else if(mandemsState != MandemsState.DEAD){ 
			var tempReaction = UnityEngine.Random.Range (0, 10);
			if (tempReaction == 3) {
				tempReaction = UnityEngine.Random.Range (0, 4);
				switch (tempReaction) {
				case 0:
					// Unlike case 1, this does not go through Reaction, so startTime and
					// tempMultiplier keep earlier values.
					mandemsState = MandemsState.REACTION_RUN;
					_thisAreaMovement.enabled = false;
					break;
				case 1:
					mandemsState = MandemsState.REACTION_RUN_RAGDOLL;
					// Reaction replaces this state with a coin flip between REACTION_RUN and
					// REACTION_RUN_RAGDOLL.
					Reaction ();
					break;
				case 2:
					ReactionStill ();
					break;
				case 3:
					mandemsState = MandemsState.SPOTTED_USER;
					break;
				default:
					break;
				}
				updatePosition = true;
			}
		}
		UpdateStateAnimation ();
	}
	public bool Impaled{
		get;
		set;
	}


	/// <summary>
	/// Impaled bodies only react to "Enemy" contacts, and that clears Impaled. For a dead body,
	/// hitting "Ground" inside the window restarts area movement with no wait. For a living body,
	/// an "Enemy" contact ragdolls it on a roll of 7 out of 0 to 14, a 1 in 15 chance.
	/// </summary>
	void OnCollisionEnter(Collision other){
		if (!Impaled) {
			if (mandemsState == MandemsState.DEAD) {
				if (canHitGroundRagdoll) {
					if (!ragdollAreaMovementEnabled) {
						if (other.gameObject.CompareTag ("Ground")) {
							// The pending delayed start is stopped so it does not run a second
							// time.
							if (enableAreaMovementRagdollsCoroutine != null) {
								StopCoroutine(enableAreaMovementRagdollsCoroutine); 
							}
							enableAreaMovementRagdollsCoroutine = EnableAreaMovementRagdolls (0);
							StartCoroutine (enableAreaMovementRagdollsCoroutine);
						}
					}
				}
			} else {
				if (other.gameObject.CompareTag ("Enemy")) {
					var tempChanceOfRagdoll = UnityEngine.Random.Range (0, 15);
					if (tempChanceOfRagdoll == 7) {
						EnabledRagdollCrateHit ();
					}
				}
			}
		} else {
			if (other.gameObject.CompareTag ("Enemy")) {
				GoatCollisionHandler._thisGoatCollisionHandler.CrateHitMans ();
				Impaled = false;
			}
		}
	}
	//Running along with SPEED (Like the speeding train)
	void Reaction(){
		// startTime is reset so the ragdoll-run window in Update counts from now.
		checkpoint = new Vector3 (transform.position.x, 0, transform.localPosition.z);
		mandemsState = (UnityEngine.Random.Range (0, 2)) == 0 ? 
			MandemsState.REACTION_RUN : 
			MandemsState.REACTION_RUN_RAGDOLL;
		startTime = Time.time;
		_thisAreaMovement.enabled = false;
		tempMultiplier = 1f;
	}
	void ReactionStill(){
		_thisAreaMovement.enabled = true;
		mandemsState = MandemsState.REACTION_STAND_ON_SPOT;
	}
	Quaternion LookRotationOfMan{
		get;
		set;
	}
	/// <summary>
	/// Turns toward the van on the horizontal plane only. The Slerp factor deltaTime * 3 closes
	/// about 5% of the remaining angle per frame at 60 fps.
	/// </summary>
	void RunAwayRotation(){
		directionToFace = (References.van.transform.position - transform.position).normalized;
		directionToFace.y = 0f;

		LookRotationOfMan = Quaternion.LookRotation (directionToFace);
		transform.rotation = Quaternion.Slerp (transform.rotation, LookRotationOfMan, Time.deltaTime * 3.0f);
	}
	void Update(){
		//If this object can update its position
		if (updatePosition) {
			switch (mandemsState) {
			case MandemsState.CROSSING:
				// Example: after 4 s at speed 1.5 over a 30 unit journey, fracJourney is 0.2;
				// Vector3.Lerp clamps, so the body stops at the checkpoint.
				float distanceCovered = (Time.time - startTime) * speed;
				float fracJourney = distanceCovered / journeyLength;

				// Both ends take the current z, so only x is interpolated and z is left to other
				// movement.
				checkpoint.z = transform.position.z;
				startPosition.z = transform.position.z;

				// Set our position as a fraction of the distance between the markers.
				transform.position = Vector3.Lerp (startPosition, checkpoint, fracJourney);
				break;
			case MandemsState.RUNNING_AWAY:
				RunAwayRotation ();
				break;
			case MandemsState.SPOTTED_USER:
				RunAwayRotation ();
				break;
			case MandemsState.WOMEN_ATTRACTED:
				transform.position = Vector3.MoveTowards (transform.position, References.goat.transform.position, Time.deltaTime * speed);
				LookAtGoat ();
				break;

			case MandemsState.RUNNING_AT_BILLY:
				transform.position = Vector3.MoveTowards (transform.position, checkpoint, Time.deltaTime * speed);
				LookAtGoat ();
				break;
			case MandemsState.REACTION_RUN:
				// Each frame z moves back by about AreaMovement.speed * tempMultiplier *
				// deltaTime. Example: speed 20, multiplier 1 and deltaTime 0.016 move it 0.32
				// units.
				transform.position = new Vector3 (transform.position.x, transform.position.y, Mathf.Lerp (transform.position.z, transform.position.z - AreaMovement.speed*tempMultiplier, Time.deltaTime));
				// Mathf.Lerp clamps t, so when deltaTime * speed reaches 1 the multiplier jumps
				// straight to 0.4.
				tempMultiplier = Mathf.Lerp(tempMultiplier,0.4f,Time.deltaTime*speed);
				RunAwayRotation ();
				break;
			case MandemsState.REACTION_RUN_RAGDOLL:
				// Runs only for the first 0.1 s after startTime, then drops into a ragdoll.
				if (startTime - Time.time > -0.1f) {
					transform.position = new Vector3 (transform.position.x, transform.position.y, Mathf.Lerp (transform.position.z, transform.position.z - AreaMovement.speed*tempMultiplier, Time.deltaTime));
					tempMultiplier = Mathf.Lerp(tempMultiplier,0.4f,Time.deltaTime*speed);
					RunAwayRotation ();
				} else {
					if (mandemsState != MandemsState.DEAD) {
						// Setting DEAD first keeps this branch from being entered again next
						// frame.
						mandemsState = MandemsState.DEAD;
						EnabledRagdollDrop ();
					}
				}
				break;
			case MandemsState.REACTION_STAND_ON_SPOT:
				LookAtGoat ();

				break;
			default:
				break;
			}	
		} //End of updating the object
	}

	//If the object is reacting to the Goat.prefab, then it will look towards the GOAT
	void LookAtGoat(){
		// Turns toward the goat on the horizontal plane at the same easing rate as
		// RunAwayRotation.
		directionToFace = (References.goat.transform.position - transform.position).normalized;
		directionToFace.y = 0f;

		LookRotationOfMan = Quaternion.LookRotation (directionToFace);
		transform.rotation = Quaternion.Slerp (transform.rotation, LookRotationOfMan, Time.deltaTime * 3.0f);
	} //End of LookAtGoat
}
