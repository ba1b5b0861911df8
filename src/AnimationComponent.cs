/*
 * Plays sprite-sheet animations by moving the material's texture offset over a grid of equal
 * cells. Start sizes the texture to one cell and starts a timer that calls AnimationUpdate every
 * animationDelay seconds. Play, PlayOnce, Pause and Stop only change the frame range, frame number
 * and pause flags that each tick reads. Frames are numbered from 1, left to right, then top to
 * bottom.
 */
using UnityEngine;

[System.Serializable]
public class _Animation
{
	public string _name;
	public int _startFrame;
	public int _endFrame;	
}



[RequireComponent (typeof(TextureComponent))]
public class AnimationComponent : MonoBehaviour 
{
	public _Animation[] animations;
	private float _frameWidth;
	private float _frameHeight;
	
	public float	originalWidth;
	public float	originalHeight;
	
	public int		totalColumns;
	public int		totalRows;
	public int		totalFrames; // this may not be calculated corrctely if last column is not completely filled, so add the actual in if needed
	
	public float	animationDelay = 0.05f;
	public int		frameNumber = 1;
	
	public string	currentAnimName = string.Empty;
	
	
	private int		maxFrame;
	private int		minFrame;
	private int		rowNumber;
	private int		columnNumber;
	private bool	bPause;		
	private bool	bPlayOnce;
	
	public bool		playAutomatically = true;
	
	// Use this for initialization
	void Start () 
	{
		_frameWidth = 1.0f/totalColumns;		// width of each block
		_frameHeight = 1.0f/totalRows;		// height of the each block (f the image has 4 rows, screen division will be equal to 4)
		
		renderer.material.mainTextureScale = new Vector2(_frameWidth, _frameHeight);
		// UV origin is bottom-left, so an offset of 1 minus one cell height shows the top row,
		// which is frame 1.
		renderer.material.mainTextureOffset = new Vector2(0.0f, 1.0f-_frameHeight);
		
		if(animations == null || animations.Length == 0)
		{
			minFrame = 1;
			maxFrame = totalFrames;
		}
		else
		{
			minFrame = animations[0]._startFrame;
			maxFrame = animations[0]._endFrame;
			frameNumber = minFrame;
			
			currentAnimName = animations[0]._name;
		}
		
		if(!playAutomatically)
			bPause = true;
		
		// The timer keeps running while paused, and AnimationUpdate just skips its work, so Play
		// can resume without restarting it.
		InvokeRepeating("AnimationUpdate", animationDelay, animationDelay);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Pause()
	{
		bPause = true;
	}
	
	public void Stop()
	{
		bPause = true;
		frameNumber = minFrame;
	}
	
	/// <summary>
	/// Valid indices are 0 to Length-1. Anything else logs an error and leaves the current clip and
	/// state unchanged.
	/// </summary>
	public void Play(int index)
	{
		if(index >  animations.Length -1 || index < 0)
		{
			Debug.LogError("Error in Animation:  Index is more than the number of animations found.");	
			return;
		}
		
		minFrame = animations[index]._startFrame;
		maxFrame = animations[index]._endFrame;
		frameNumber = minFrame;
		
		currentAnimName = animations[index]._name;
		
		
		bPause = false;
		bPlayOnce = false;
	}
	
	public void Play(string _animName)
	{
		// The first clip with a matching name wins, so clips that share a name can only be told
		// apart by index.
		for(int i = 0; i < animations.Length; ++i)
		{
			if(animations[i]._name == _animName)
			{
				minFrame = animations[i]._startFrame;
				maxFrame = animations[i]._endFrame;
				frameNumber = minFrame;
				
				currentAnimName = animations[i]._name;
		
				bPause = false;
				bPlayOnce = false;
				return;
			}
		}	
		
		Debug.LogError("Error in Animation:  Animation by the given name not found.");
	}
	
	/// <summary>
	/// Works like Play(int) but sets bPlayOnce, so AnimationUpdate pauses after the clip's last
	/// frame.
	/// </summary>
	public void PlayOnce(int index)
	{
		if(index >  animations.Length -1 || index < 0)
		{
			Debug.LogError("Error in Animation:  Index is more than the number of animations found.");	
			return;
		}
		
		minFrame = animations[index]._startFrame;
		maxFrame = animations[index]._endFrame;	
		frameNumber = minFrame;
		
		currentAnimName = animations[index]._name;
		
		
		bPause = false;
		bPlayOnce = true;
	}
	
	/// <summary>
	/// Each tick advances the frame and then draws it. Past maxFrame it wraps to minFrame, and in
	/// play-once mode it also pauses, so the clip comes to rest showing its first frame.
	/// </summary>
	private void AnimationUpdate()
	{
		if(!bPause)
		{
			frameNumber++;
			
			if(frameNumber > maxFrame)
			{
				if(bPlayOnce)
				{
					frameNumber = minFrame;	
					bPause = true;
				}	
				else
				{
					frameNumber = minFrame;	
				}
			}
			
			// With 4 columns and 2 rows, frame 6 gives row floor(5/4)+1 = 2 and column 6%4 = 2, so
			// the offset is (0.25, 0). Frame 4 gives row 1 and column 0, which becomes 4, so the
			// offset is (0.75, 0.5).
			rowNumber = (int)Mathf.Floor((frameNumber-1f)/totalColumns)+1; // index from 1 instead of 0;		// Gets the current row
			columnNumber = frameNumber % totalColumns;					// Gets the current column
		
			// if the  modulus is 0, then the total column needs to be taken instead
			columnNumber = (columnNumber == 0)? totalColumns:columnNumber;
		
			renderer.material.mainTextureOffset = new Vector2( (columnNumber-1) * _frameWidth, 1.0f - rowNumber * _frameHeight);	
		}
	}
	
	/// <summary>
	/// _speed is the delay in seconds between frames, so larger values play slower. The repeat is
	/// cancelled and restarted because InvokeRepeating keeps the interval it started with.
	/// </summary>
	public void ChangeAnimationSpeed(float _speed)
	{
		animationDelay = _speed;
		
		CancelInvoke("AnimationUpdate");
		InvokeRepeating("AnimationUpdate", animationDelay, animationDelay);
	}
}
