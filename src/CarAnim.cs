/*
 * Wraps the object's legacy Animation component. Start sets the NormalState and Hit clips to play
 * once, and the public methods play, cross-fade, stop or reset clips for callers.
 */
using UnityEngine;

public class CarAnim : MonoBehaviour {
	// Use this for initialization
	
	void Start () 
	{
			animation["NormalState"].wrapMode = WrapMode.Once;
			animation["NormalState"].weight = 1;
			
			animation["Hit"].wrapMode = WrapMode.Once;
			animation["Hit"].speed = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void PlayAnimationNormal(){
		animation.Play("NormalState");
	}
	
	public void CrossBlend(string anim){
		animation.CrossFade(anim);
		// ClampForever holds the clip on its last frame after the fade ends, instead of stopping
		// it.
		animation[anim].wrapMode = WrapMode.ClampForever;
	}
	
	public void Play(string anim){
		animation.CrossFade(anim);
	}
	
	public void Stop(){
		animation.Stop();
	}
	
	
	public void SampleAnim(){
		// Samples the default clip at time zero to snap the model back to its first pose.
		gameObject.SampleAnimation(animation.clip, 0);
	}
}
