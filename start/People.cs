// The run's people: the 42 character prefabs the MansSpawner pools, in TypeOfMans order (11 and 40 are the chickens),
// each an upright body on layer "Mans" tagged "Mandems" with its ragdoll (layer and tag "MansRagdoll"), the trigger
// that lets it see the goat coming, and its ice and electric horn effects.
using System;
using UnityEngine;

public static partial class Scenes
{
    static readonly int[] PeopleWomen = { 2, 3, 6, 12, 13, 15, 16, 21, 34, 40 };

    static partial void People()
    {
        var mans = RunMansSpawner;
        mans.mandems = Build.Many(42, PersonPrefab);
        mans.chackins = new[] { mans.mandems[11], mans.mandems[40] };
        // The Midas coins lie inactive until the golden horns throw one.
        var midas = UnityEngine.Object.FindObjectOfType<GoldCoinMidasTouchBounceEffect>();
        if (midas != null && midas.coinPrefab != null) midas.coinPrefab.SetActive(false);

        // The side barriers hold the goat's body only (see the collision matrix in Layers).
        RunGoat.layer = LayerMask.NameToLayer("Goat");
        foreach (var b in UnityEngine.Object.FindObjectsOfType<Boundaries>()) b.gameObject.layer = LayerMask.NameToLayer("Boundaries");
    }

    /// Character i: the upright body the goat hits first, then the ragdoll the later hits re-launch.
    static GameObject PersonPrefab(int i)
    {
        bool chicken = i == 11 || i == 40;
        var type = (TypeOfMans.TypesOfMans)i;
        var g = Build.Prefab(chicken ? (i == 11 ? "Chicken" : "MissHen") : type.ToString(), typeof(TypeOfMans),
            chicken ? typeof(ChackinAI) : typeof(MandemsAI), typeof(Animator), typeof(Rigidbody), typeof(CapsuleCollider), typeof(AreaMovement), typeof(AudioSource));
        g.tag = "Mandems";
        g.layer = LayerMask.NameToLayer("Mans");
        g.GetComponent<TypeOfMans>().mansType = type;
        var body = g.GetComponent<Rigidbody>();
        body.useGravity = false;
        body.constraints = RigidbodyConstraints.FreezeRotation;
        var capsule = g.GetComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 1, 0);
        capsule.radius = 0.4f;
        var ice = Off(Build.Obj("IceCube", g));
        var shock = Off(Build.Obj("ElectricShock", g, typeof(ParticleSystem)));

        // Seen by the goat 13 units ahead of the body, which is where people notice it.
        var sight = Build.Obj("GoatBuckTrigger", g, typeof(BoxCollider), typeof(CharacterGoatBuckAnimTrigger));
        sight.layer = g.layer;
        sight.GetComponent<BoxCollider>().isTrigger = true;
        sight.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        sight.transform.localPosition = new Vector3(0, 1, -13);
        var look = sight.GetComponent<CharacterGoatBuckAnimTrigger>();
        look._thisTransform = sight.transform;
        look._parentTransform = g.transform;

        // The ragdoll: a torso and a head on a joint. A person's lies inactive until the hit; a chicken's stays on,
        // kinematic with its colliders off.
        var torso = RagdollPart("Torso", g, new Vector3(0, 1, 0), chicken);
        var head = RagdollPart("Head", torso, new Vector3(0, 0.7f, 0), chicken);
        var joint = head.AddComponent<CharacterJoint>();
        joint.lowTwistLimit.limit = -20; joint.highTwistLimit.limit = 20; joint.swing1Limit.limit = 30; joint.swing2Limit.limit = 30;
        joint.connectedBody = torso.GetComponent<Rigidbody>();
        torso.AddComponent<AreaMovementRagdolls>().enabled = false;
        torso.AddComponent<MansTorsoCollisionForceCalculator>()._thisRigidbody = torso.GetComponent<Rigidbody>();
        var parts = new[] { torso.GetComponent<Rigidbody>(), head.GetComponent<Rigidbody>() };
        var limbs = new[] { torso.GetComponent<Collider>(), head.GetComponent<Collider>() };

        if (chicken)
        {
            var ai = g.GetComponent<ChackinAI>();
            ai.gender = Array.IndexOf(PeopleWomen, i) >= 0 ? ChackinAI.GENDER.FEMALE : ChackinAI.GENDER.MALE;
            ai.typeOfThisMans = g.GetComponent<TypeOfMans>();
            ai.ragdollRigidbodies = parts;
            ai.ragdollSphereColliders = new[] { (SphereCollider)limbs[0], (SphereCollider)limbs[1] };
            ai.limbs = limbs;
            ai.animatorCache = g.GetComponent<Animator>(); ai._thisRigidbody = body; ai._thisCapsuleCollider = capsule;
            ai._thisAreaMovement = g.GetComponent<AreaMovement>();
            ai.iceCube = ice; ai.electricShock = shock;
        }
        else
        {
            var ai = g.GetComponent<MandemsAI>();
            ai.gender = Array.IndexOf(PeopleWomen, i) >= 0 ? MandemsAI.GENDER.FEMALE : MandemsAI.GENDER.MALE;
            ai.typeOfThisMans = g.GetComponent<TypeOfMans>();
            ai.ragdollRigidbodies = parts;
            ai.ragdollCapsuleColliders = new[] { (CapsuleCollider)limbs[0] };
            ai.ragdollSphereColliders = new[] { (SphereCollider)limbs[1] };
            ai.headCollider = (SphereCollider)limbs[1];
            ai.limbs = limbs;
            ai.animatorCache = g.GetComponent<Animator>(); ai._thisRigidbody = body; ai._thisCapsuleCollider = capsule;
            ai._thisAreaMovement = g.GetComponent<AreaMovement>(); ai._thisAudioSource = g.GetComponent<AudioSource>();
            ai.iceCube = ice; ai.electricShock = shock;
            ai._thisTransform = g.transform; ai.ragdollTransform = torso.transform; ai.goatBuckTrigger = sight.transform;
            ai.shadowGO = Build.Obj("Shadow", g);
            g.AddComponent<MansCheckPositionForRecycling>()._thisTransform = torso.transform;
            torso.SetActive(false);
        }
        return g;
    }

    /// One ragdoll part: a body (a chicken's kinematic, its sphere off) that knocks over the people it flies into.
    static GameObject RagdollPart(string name, GameObject parent, Vector3 at, bool chicken)
    {
        var p = Node(name, parent, at, typeof(Rigidbody), chicken || name == "Head" ? typeof(SphereCollider) : typeof(CapsuleCollider), typeof(MansRagdollCollisionAI));
        p.tag = "MansRagdoll";
        p.layer = LayerMask.NameToLayer("MansRagdoll");
        var rb = p.GetComponent<Rigidbody>();
        rb.useGravity = false;
        rb.drag = 1f; // with no gravity here, a thrown body slows to a stop and the road carries it away
        rb.isKinematic = chicken;
        p.GetComponent<MansRagdollCollisionAI>()._thisRigidbody = rb;
        var c = p.GetComponent<Collider>();
        if (c is SphereCollider s) { s.radius = 0.3f; s.enabled = !chicken; }
        if (c is CapsuleCollider k) { k.radius = 0.35f; k.height = 1.2f; }
        return p;
    }
}
