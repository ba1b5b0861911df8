/*
 * When anything enters its trigger, removes its sphere collider, spawns m_Prefab at its own pose
 * under the same parent, then destroys itself.
 */
using UnityEngine;

public class SpawnCar : MonoBehaviour
{

    public GameObject m_Prefab;
	private GameObject m_Object;
    

    // Use this for initialization
    void Start()
    {
    }
	public void OnTriggerEnter(Collider collision)
	{
		Destroy(gameObject.GetComponent<SphereCollider>());
		m_Object = (GameObject)Instantiate(m_Prefab, transform.position, transform.rotation);
        m_Object.transform.parent = gameObject.transform.parent;
		Destroy(transform.gameObject);
	}
}
