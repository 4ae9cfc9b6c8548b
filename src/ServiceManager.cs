/*
 * Gives lazy access to a single ServiceManager component. It reuses one already in the scene, or
 * else creates one on a new object that survives scene loads.
 */
using UnityEngine;

public class ServiceManager : MonoBehaviour
{

	private static ServiceManager instance = null;
	public static ServiceManager Instance
	{
		get
		{
            if (instance == null)
			{ 
				// An instance found in the scene is used as it is; only a newly created one is
				// marked to survive scene loads here.
				instance = FindObjectOfType(typeof(ServiceManager)) as ServiceManager;
				if (instance == null)
				{
					GameObject go = new GameObject("ServiceManager");
					DontDestroyOnLoad(go);
                    instance = go.AddComponent<ServiceManager>();
                }
			} 
			return instance;
		}
	}

	/// <summary>
	/// Dropping the reference on quit stops the getter from returning a component that is being
	/// destroyed.
	/// </summary>
	void OnApplicationQuit()
	{
		instance = null;
	}
}
