/*
 * Runs once when an area scene loads. It registers the area's root with the spawner's pool, moves
 * it far away, destroys the listed objects, deactivates the area and removes this component.
 */
using UnityEngine;

public class AreaLoadEvents : MonoBehaviour
{
    public GameObject[] destroyOnLoadObjects;

    void Start()
    {
        AreaSpawner.instance.LoadAreaIntoPooledAreaList(gameObject);
        gameObject.transform.position = new Vector3(9999, 9999, 9999);
        for (int i = 0; i < destroyOnLoadObjects.Length; i++)
        {

            Destroy(destroyOnLoadObjects[i]);

        }

        gameObject.SetActive(false);

        Destroy(this);
    }
}
