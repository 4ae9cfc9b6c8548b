/*
 * Gives a destructible scenery object a score value in Awake, based on its inspector-chosen kind;
 * FractureAI reads PointsWorth when the object breaks.
 */
using UnityEngine;

public class EnvironmentalDestructionPoints : MonoBehaviour 
{
		public enum OBJECT_NAME
	{
		WOODEN_FENCE=0,
		METAL_FENCE=1,
		LADDER=2,
		TIRE=3,
		BARREL=4,
		GOATBUCKS=5,
		CRATE
	}
	
	public OBJECT_NAME objectName;
	public int PointsWorth {get;set;}


	void Awake()
	{
		// 10 is kept for any kind without its own case.
		PointsWorth=10;
		switch(objectName)
		{
		case OBJECT_NAME.METAL_FENCE:
			PointsWorth=15;
		break;
		case OBJECT_NAME.WOODEN_FENCE:
			PointsWorth=10;
			break;
		case OBJECT_NAME.TIRE:
			PointsWorth=15;
			break;
		case OBJECT_NAME.BARREL:
			PointsWorth=20;
			break;
		case OBJECT_NAME.LADDER:
			PointsWorth=25;
			break;
		case OBJECT_NAME.GOATBUCKS:
			PointsWorth=35;
			break;
		case OBJECT_NAME.CRATE:
			PointsWorth=10;
			break;
		default:
			break;
		}
	}
}
