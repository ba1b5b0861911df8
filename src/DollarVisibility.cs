using UnityEngine;

public class DollarVisibility : MonoBehaviour {
	// Use this for initialization
	void Start () {
        
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Coins that leave the view are deactivated through their parent, except during slow motion.
    /// </summary>
    void OnBecameInvisible()
    {
        if(GameController.m_playerRef.cam_state != CAMState.SLOWMOTION)
        {
            gameObject.transform.parent.gameObject.SetActiveRecursively(false);
		}
    }

    void SendMsg()
    {
        // A root object deactivates itself. Otherwise OnInvisible is sent upward, then the whole
        // root is deactivated.
        if (transform == transform.root)
        {
            transform.gameObject.SetActiveRecursively(false);
        }
        else
        {
            gameObject.SendMessageUpwards("OnInvisible",SendMessageOptions.DontRequireReceiver);
            transform.root.gameObject.SetActiveRecursively(false);
        }
        
        return;
    }
}
