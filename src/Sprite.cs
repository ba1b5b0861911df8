using UnityEngine;

/// <summary>
/// Steps a UV window across a sprite sheet; _dimensions is that window in 0..1 texture space, read
/// back through DrawSprite.
/// </summary>
public class Sprite : ScriptableObject
{	
	private float _previous_time;
	private Texture _image;
	private bool _complete;
	private Rect _dimensions;
	
	public enum playDirection
	{
		FORWARD,   // -1 - 0 - 1 : 1
		BACKWARD,  //  1 - 0 - 1 : -1		
	}
	
	public enum playType
	{
		PLAYONCE , // play once reverse sprite and reverse it back
		PLAYONCE_AND_STOP, //play frame once stop
		PLAYLOOP, //continue looping frame returns
		FRAME, //constantly play single frame - 
		PAUSE, //pause and don't reverse
		STOP, //don't progress frame at all
	}
	
	public struct sprite_data
	{
		public Texture  _spriteImage;
		
		//row and collumns
		public int _rowcount;
		public int _columncount;
		public playDirection _direction;
		//speed
		public float _playdelay;
		//to indicate when it should play the frames in a sprite sheet
		public playType _playtype;	
		//frame
		public int _frame;
		
	}
	public sprite_data _sprite_data;
	
	/// <summary>
	/// Only _image changes; the cast throws if the loaded asset is not a Texture2D.
	/// </summary>
	public void ChangeSourceSheet(string path)
	{
		_image = (Texture2D)Resources.Load(path);	
	}
	
	/// <summary>
	/// Number of rows in the sprite sheet
	/// </summary
	public void setrowcount(int val)
	{
		_sprite_data._rowcount = val;
	}
	/// <summary>
	/// Number of columns in the sprite sheet
	/// </summary
	public void setcolumn(int val)
	{
		_sprite_data._columncount = val;
	}	
	/// <summary>
	/// Play direction of the image sequence. 
	/// FORWARD will play from top left to bottom right
	/// BACKWARD will play from bottom right to top left
	/// </summary
	public void setplaydirection(playDirection dir)
	{
		_sprite_data._direction = dir;
	}
	/// <summary>
	/// Delay between frames in seconds.
	/// </summary
	public void setplaydelay(float delay)
	{
		_sprite_data._playdelay = delay;
	}
	/// <summary>
	/// Set state of the sprite playback
	/// </summary
	public void setplaytype(playType type)
	{
		_sprite_data._playtype = type;
	}
	public bool getcompleted()
	{
		return _complete;
	}
	public int getframe()
	{
		return _sprite_data._frame;
	}
	public int getrowcount()
	{
		return _sprite_data._rowcount;
	}
	public int getcolumncount()
	{
		return _sprite_data._columncount;
	}
	public playDirection getplaydirection()
	{
		return _sprite_data._direction;
	}
	public float getplaydelay()
	{
		return _sprite_data._playdelay;
	}
	public playType getplaytype()
	{
		return _sprite_data._playtype;
	}	

	public void Init(sprite_data data)
	{
		_complete = false;
		_sprite_data = data;
		_image = _sprite_data._spriteImage;
		
		// _rowcount sets the cell width and _columncount the cell height: 4 and 2 give a 0.25 by
		// 0.5 cell. A count of zero gives an infinite size.
		_dimensions.width = 1f/_sprite_data._rowcount;
		_dimensions.height = 1f/_sprite_data._columncount;
		
		switch(_sprite_data._direction)
		{
			case Sprite.playDirection.FORWARD:
			{
				// Texture v grows upward, so the top row starts at y = 1 - height.
				_dimensions.x = 0; //0 to 1
				_dimensions.y = 1 - _dimensions.height; // 0 to 1 (buggy)
				break;
			}
			case Sprite.playDirection.BACKWARD:
			{
				_dimensions.x = 1 - _dimensions.width ; //1 to 0
				_dimensions.y = 0; // 1 to 0
				break;
			}
			default:
			{
				_dimensions.x = 0; //0 to 1
				_dimensions.y = 1 - _dimensions.height; // 0 to 1	
				break;
			}
		}
		_previous_time = Time.time;
	}
	/// <summary>
	/// Runs once the last cell is reached. PLAYONCE leaves the window on the last cell.
	/// PLAYONCE_AND_STOP also switches to STOP, so later updates do nothing. PLAYLOOP rewinds to
	/// the start for its direction.
	/// </summary>
	private void checkplaystate()
	{
		switch(_sprite_data._playtype)
		{
			case Sprite.playType.PLAYONCE: //not dependent on direction , direction is derived from the initial animation start direction
			{
				break;
			}
			case Sprite.playType.FRAME:
			{
				_dimensions.x = 0; 
				_dimensions.y = 1 - _dimensions.height;
                break;
			}
			case Sprite.playType.PLAYONCE_AND_STOP: //not dependent on direction , direction is derived from the initial animation start direction
			{
				_sprite_data._playtype = Sprite.playType.STOP;
				break;
			}
			
			case Sprite.playType.PLAYLOOP:
			{
				switch(_sprite_data._direction)
				{
					case Sprite.playDirection.FORWARD:
					{
						_dimensions.x = 0; //start from the first frame	
						_dimensions.y = 1 - _dimensions.height;
						break;
					}
					case Sprite.playDirection.BACKWARD:
					{
						_dimensions.x = 1 - _dimensions.width; // 	
						_dimensions.y = 0; //start from bottom
						break;
					}
				}
				break;
			}	
		}
	}
	public void UpdateSprite()
	{
		if(_sprite_data._playtype == Sprite.playType.STOP)
			return;
			
		if(_sprite_data._playtype == Sprite.playType.FRAME)
		{
			// Frames count from 0 along the rows of _rowcount cells: frame 5 with _rowcount 4 is in
			// row 1, column 1, so y = 1 - 2 * height and x = width.
			float yPos = 1 - _dimensions.height - _dimensions.height*(_sprite_data._frame/_sprite_data._rowcount);
			_dimensions.x = _dimensions.width * (_sprite_data._frame % _sprite_data._rowcount);	
			_dimensions.y = yPos;
		}
		else if(Time.time - _previous_time > _sprite_data._playdelay)
		{	
			// Resetting to now rather than adding the delay means at most one cell per call; a
			// long frame does not catch up.
			_previous_time = Time.time;
			switch(_sprite_data._direction)
			{
				case Sprite.playDirection.FORWARD:
				{
					// Moves right within a row, then down one row back to x = 0; past the bottom
					// row the cycle ends.
					if(_dimensions.x < 1 - _dimensions.width )
					{
						_dimensions.x += _dimensions.width;	
					}
					else
					{
						if(_dimensions.y >= _dimensions.height)
						{
							_dimensions.y -= _dimensions.height;
							_dimensions.x = 0;
						}
						else
						{
							checkplaystate();
							// Set after checkplaystate, so it is true for loops too and stays true
							// until Init or PlayAgain.
							_complete = true;
						}
					}
					break;
				}
				case Sprite.playDirection.BACKWARD:
				{
					// Mirror of the forward case: left within a row, then up a row to the right
					// end.
					if(_dimensions.x > 0 )
					{
						_dimensions.x -= _dimensions.width;	
					}
					else
					{
						if(_dimensions.y < 1 - _dimensions.height)
						{
							_dimensions.y += _dimensions.height;
							_dimensions.x = 1 - _dimensions.width;
						}
						else
						{
							checkplaystate();
							_complete = true;
						}
					}
					break;
				}
			}	
		}
	}		
	public Rect DrawSprite()
	{
		return _dimensions;
	}
	public void PlayAgain()
	{
		_complete = false;
		// Same reset as Init but keeps the current _sprite_data, so a type switched to STOP by
		// PLAYONCE_AND_STOP stays STOP.
		_image =  _sprite_data._spriteImage;
		
		_dimensions.width = 1f/_sprite_data._rowcount; //assuming sprite is square
		_dimensions.height = 1f/_sprite_data._columncount; //assuming sprite is square
		
		switch(_sprite_data._direction)
		{
			case Sprite.playDirection.FORWARD:
			{
				_dimensions.x = 0; //0 to 1
				_dimensions.y = 1 - _dimensions.height; // 0 to 1 (buggy)
				break;
			}
			case Sprite.playDirection.BACKWARD:
			{
				_dimensions.x = 1 - _dimensions.width ; //1 to 0
				_dimensions.y = 0; // 1 to 0
				break;
			}
			default:
			{
				_dimensions.x = 0; //0 to 1
				_dimensions.y = 1 - _dimensions.height; // 0 to 1	
				break;
			}
		}
		_previous_time = Time.time;
	}	
}
