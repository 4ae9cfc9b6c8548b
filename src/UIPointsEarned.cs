/*
 * Popup text: setting Points writes "+value", and each enable despawns it through EZ_PoolManager
 * one second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIPointsEarned : MonoBehaviour {

		public int Points{
			set{
				GetComponent<Text>().text = "+" + value.ToString();
			}
		}

		void OnEnable(){
			StartCoroutine(DespawnThis(1F));
		}

		IEnumerator DespawnThis(float delay){
			yield return new WaitForSeconds(delay);
			EZ_Pooling.EZ_PoolManager.Despawn(transform);
		}
	
}
