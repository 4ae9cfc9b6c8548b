/*
 * Swaps an intact object for a set of prebuilt pieces when it is hit, and restores it when the
 * object is disabled. Awake records each piece's local position and rotation and hides the pieces;
 * EnableFracturing hides the mesh, turns off colliders and launches the pieces; OnDisable puts
 * everything back, but only after a break. OnCollisionEnter decides whether a hit awards points
 * through ScoreTrackerUI and counts a stat in GameStatsOverall, and pointsEarned limits non-enemy
 * objects to one award per break.
 */
using UnityEngine;

public class FractureAI : MonoBehaviour
{
    public enum COLLIDER_TYPE
	{
		BOX=0,
		CAPSULE
	}
	public GameObject[] fractureParts;
    private int fracturePartsCount=0;

    private Vector3[] fracturePartsPosition;
    private Quaternion[] fracturePartsRotation;

    MeshRenderer _thisMesh;

	/// <summary>
	/// In BOX mode only element 0 of this array is switched; in CAPSULE mode every capsule is.
	/// </summary>
	public SphereCollider[] _thisBoxCollider;
	public CapsuleCollider[] _thisCapsuleCollider;
	public COLLIDER_TYPE colliderType = COLLIDER_TYPE.BOX;
	private Rigidbody _thisRigidbody;
	private bool hasRigidbody;
	private bool pointsEarned;

	public EnvironmentalDestructionPoints objectPoints;
	
	/// <summary>
	/// Indexed in step with fractureParts, so it needs at least as many entries, each holding the
	/// Rigidbody of the matching piece.
	/// </summary>
	public Rigidbody[] _thisRigidbodyFractureParts;
    // Use this for initialization
    void Awake()
    {
		
		
		// Objects without a Rigidbody skip the kinematic toggling in EnableFracturing and
		// OnDisable.
		if(GetComponent<Rigidbody>())
		{
			_thisRigidbody = GetComponent<Rigidbody>();
			hasRigidbody = true;
		}
		else
		{
			hasRigidbody = false;
		}

                    fracturePartsCount = fractureParts.Length;
                _thisMesh = this.GetComponent<MeshRenderer>();
        
        fracturePartsPosition = new Vector3[fracturePartsCount];
        fracturePartsRotation = new Quaternion[fracturePartsCount];
        // Poses are taken in local space before any break, so a reset returns each piece to its
        // place relative to the parent, wherever the parent has moved.
        for (int i = 0; i < fracturePartsCount; i++)
        {
            fractureParts[i].SetActive(false);
            fracturePartsPosition[i] = fractureParts[i].transform.localPosition;
            fracturePartsRotation[i] = fractureParts[i].transform.localRotation;
        }
    }

	void ColliderHandler(bool _enableColliders)
	{
		if(colliderType == COLLIDER_TYPE.BOX)
		{
			_thisBoxCollider[0].enabled = _enableColliders;
		}
		else
		{
			for (int i = 0; i < _thisCapsuleCollider.Length; i++) 
			{
				_thisCapsuleCollider[i].enabled = _enableColliders;
			}
		}
	}


    void OnDisable()
    {
        // A hidden mesh shows that EnableFracturing ran; clearing pointsEarned lets the next break
        // score again.
        if (!_thisMesh.enabled)
        {
            for (int i = 0; i < fracturePartsCount; i++)
            {
                fractureParts[i].transform.localRotation = fracturePartsRotation[i];
                fractureParts[i].transform.localPosition = fracturePartsPosition[i];
                fractureParts[i].SetActive(false);
            }
			ColliderHandler(true);
            _thisMesh.enabled = true;
			if(hasRigidbody)
			{
				_thisRigidbody.isKinematic = false;
			}
			pointsEarned=false;
        }
    }
    void OnCollisionEnter(Collision other)
    {
		// A goat hit always breaks the object; whether it scores is decided in the goat branch
		// further down.
		if(other.gameObject.CompareTag("Goat"))
		{
			EnableFracturing(new Vector3(0, UnityEngine.Random.Range(5, 10), UnityEngine.Random.Range(15, 30)));
		}
		if(other.gameObject.CompareTag("MansRagdoll"))
		{
			// Ragdoll hits break the object and score: non-enemies once per break, and enemies on
			// every such hit, since that branch skips the pointsEarned check.
			EnableFracturing(other.gameObject.GetComponent<Rigidbody>().velocity);
			if(!this.CompareTag("Enemy"))
			{
				PlayCorrectAudioForThis();
				if(pointsEarned == false)
				{
					pointsEarned=true;
					References.ScoreTrackerUI.EnvironmentalPointsEarned(objectPoints.PointsWorth);
					RecordStats();
				}
			}
			else
			{
				pointsEarned=true;
				References.ScoreTrackerUI.EnvironmentalPointsEarned(objectPoints.PointsWorth);
				RecordStats();
			}
		}
		else if(other.gameObject.CompareTag("Goat"))
		{
			if(this.CompareTag("Enemy"))
			{
				// Goat hits on enemies score only while MagnetSpawner.magnamSuperActive is true,
				// and only once per break.
				if(MagnetSpawner.magnamSuperActive==true)
				{
					if(pointsEarned == false)
					{
						pointsEarned=true;
						References.ScoreTrackerUI.EnvironmentalPointsEarned(objectPoints.PointsWorth);
						RecordStats();
					}
				}
			}
		}
    }

    void RecordStats()
    {
		 // Barrels and crates both count toward BrokeCrate; tires and anything unlisted record
		 // nothing.
		 switch(objectPoints.objectName)
		{
		case EnvironmentalDestructionPoints.OBJECT_NAME.BARREL:
			GameStatsOverall._thisGameStats.BrokeCrate++;
		break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.LADDER:
			GameStatsOverall._thisGameStats.BrokeLadder++;
			break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.METAL_FENCE:
			GameStatsOverall._thisGameStats.BrokeMetalFence++;
			break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.TIRE:
			break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.WOODEN_FENCE:
			GameStatsOverall._thisGameStats.BrokeWoodenFence++;
			break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.CRATE:
			GameStatsOverall._thisGameStats.BrokeCrate++;
			break;
		default:
			break;
		}
    }

	void PlayCorrectAudioForThis()
	{
		switch(objectPoints.objectName)
		{
		case EnvironmentalDestructionPoints.OBJECT_NAME.BARREL:
        break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.LADDER:
			break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.METAL_FENCE:
			break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.TIRE:
			break;
		case EnvironmentalDestructionPoints.OBJECT_NAME.WOODEN_FENCE:
			break;
		default:
			break;
		}
	}

    public void EnableFracturing(Vector3 _force)
    {
        PlayCorrectAudioForThis();
        // The incoming force is replaced by a launch straight up, and each piece's velocity is
        // drawn within 10 of it on every axis; one piece might get (3.2, 92.5, 9.1).
        _force = Vector3.up * 100;
        _thisMesh.enabled = false;
        // Non-enemy bodies turn kinematic so that the hidden shell stops moving, while enemies
        // keep simulating.
        if (hasRigidbody && !this.CompareTag("Enemy"))
        {
            _thisRigidbody.isKinematic = true;
        }
        // With the colliders off, nothing collides with the now invisible shell; OnDisable turns
        // them back on.
        ColliderHandler(false);
        for (int i = 0; i < fracturePartsCount; i++)
        {
            fractureParts[i].SetActive(true);
            _thisRigidbodyFractureParts[i].velocity = new Vector3
                (UnityEngine.Random.Range(_force.x-10, _force.x+10),
                UnityEngine.Random.Range(_force.y-10, _force.y+10),
                UnityEngine.Random.Range(_force.z-10, _force.z+10)
                );
        }
    }
}
