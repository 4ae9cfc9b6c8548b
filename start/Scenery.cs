// An area's scenery, composed in code: along the road, breakable fences, ladders and crates (FractureAI with their
// points), exploding barrels and loose props (HandleKinematic) that the goat and flying bodies hit; the stadium area
// (index 6) cheers as the goat runs in.
using System;
using UnityEngine;

public static partial class Scenes
{
    static readonly EnvironmentalDestructionPoints.OBJECT_NAME[] SceneryKinds =
    {
        EnvironmentalDestructionPoints.OBJECT_NAME.WOODEN_FENCE, EnvironmentalDestructionPoints.OBJECT_NAME.LADDER,
        EnvironmentalDestructionPoints.OBJECT_NAME.CRATE, EnvironmentalDestructionPoints.OBJECT_NAME.BARREL,
        EnvironmentalDestructionPoints.OBJECT_NAME.METAL_FENCE, EnvironmentalDestructionPoints.OBJECT_NAME.TIRE
    };

    static partial void Scenery(GameObject area, int index)
    {
        float road = index == 15 ? 106 : 100; // the road runs along the area's middle, which the AreaSpawner puts at x 0
        for (int i = 0; i < 6; i++)
        {
            float z = 25 + i * 30, x = road + ((i + index) % 3 - 1) * 6;
            SceneryBreakable(area, SceneryKinds[(i + index) % SceneryKinds.Length], new Vector3(x, 0, z));
            SceneryProp(area, "Prop" + i, new Vector3(road + (i % 2 == 0 ? -8 : 8), 0, z + 15));
        }
        if (index == 6)
        {
            var cheer = Node("StadiumCheer", area, new Vector3(road, 1, 60), typeof(BoxCollider), typeof(AudioSource), typeof(PumaStadiumCheer));
            cheer.GetComponent<BoxCollider>().isTrigger = true;
            cheer.GetComponent<BoxCollider>().size = new Vector3(30, 4, 1);
            cheer.GetComponent<AudioSource>().clip = new AudioClip { name = "StadiumCheer", length = 5f };
            cheer.GetComponent<PumaStadiumCheer>().stadiumAudioSource = cheer.GetComponent<AudioSource>();
        }
    }

    /// A breakable object with its pieces; a barrel also explodes when a body hits it.
    static GameObject SceneryBreakable(GameObject area, EnvironmentalDestructionPoints.OBJECT_NAME kind, Vector3 at)
    {
        bool fence = kind == EnvironmentalDestructionPoints.OBJECT_NAME.WOODEN_FENCE || kind == EnvironmentalDestructionPoints.OBJECT_NAME.METAL_FENCE
            || kind == EnvironmentalDestructionPoints.OBJECT_NAME.LADDER;
        var g = Node(kind.ToString(), area, at, typeof(MeshRenderer), typeof(EnvironmentalDestructionPoints), typeof(FractureAI));
        if (fence) g.tag = "Fence";
        g.GetComponent<EnvironmentalDestructionPoints>().objectName = kind;
        var f = g.GetComponent<FractureAI>();
        f.objectPoints = g.GetComponent<EnvironmentalDestructionPoints>();
        if (fence)
        {
            var c = g.AddComponent<CapsuleCollider>();
            bool ladder = kind == EnvironmentalDestructionPoints.OBJECT_NAME.LADDER; // a fence lies across, a ladder stands
            c.direction = ladder ? 1 : 0; c.height = ladder ? 6 : 4; c.radius = 0.6f; c.center = new Vector3(0, ladder ? 3 : 1.5f, 0);
            f.colliderType = FractureAI.COLLIDER_TYPE.CAPSULE;
            f._thisCapsuleCollider = new[] { c };
        }
        else
        {
            var c = g.AddComponent<SphereCollider>();
            c.radius = 0.8f; c.center = new Vector3(0, 0.8f, 0);
            f._thisBoxCollider = new[] { c };
        }
        f.fractureParts = Build.Many(3, i => Node("Piece" + i, g, new Vector3(i - 1, 0.8f, 0)));
        f._thisRigidbodyFractureParts = Array.ConvertAll(f.fractureParts, p => { var r = p.AddComponent<Rigidbody>(); r.useGravity = false; r.drag = 1f; return r; });
        if (kind == EnvironmentalDestructionPoints.OBJECT_NAME.BARREL)
        {
            var ex = g.AddComponent<ExplodingObject>();
            ex.exRadius = 6; ex.exForce = 20;
            ex._thisRigidbody = g.AddComponent<Rigidbody>();
            ex._thisRigidbody.isKinematic = true;
            ex._thisRigidbody.useGravity = false;
            ex.explosionFX = Off(Build.Obj("Explosion", g, typeof(ParticleSystem)));
        }
        return g;
    }

    /// A loose prop: held still until the goat runs into it or a body or another freed prop knocks it.
    static GameObject SceneryProp(GameObject area, string name, Vector3 at)
    {
        var g = Node(name, area, at, typeof(Rigidbody), typeof(BoxCollider), typeof(SphereCollider), typeof(HandleKinematic));
        var r = g.GetComponent<Rigidbody>();
        r.isKinematic = true; r.useGravity = false; r.drag = 1f;
        g.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        var near = g.GetComponent<SphereCollider>();
        near.isTrigger = true; near.radius = 1f; near.center = new Vector3(0, 0.5f, 0);
        return g;
    }
}
