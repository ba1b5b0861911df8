/*
 * Plays a sprite-sheet animation on this object's material: a Sprite advances each frame, and its
 * cell rect is copied into the texture offset and scale.
 */
using UnityEngine;

public class TextureAnimater : MonoBehaviour {
	
	private Sprite anim;
	public int collumnCount = 1;
	public int rowCount = 1;
	public Sprite.playDirection playDirection;
	public int startFrame = 1;
	public Sprite.playType playType = Sprite.playType.STOP;
	public float playDelay = 1.0f;
	
	// Use this for initialization
	void Start () {
		
		anim = (Sprite)ScriptableObject.CreateInstance("Sprite");
		
		// Sprite treats _rowcount as the number of cells across (width = 1 / _rowcount), so
		// collumnCount sets the horizontal cell count and rowCount the vertical one.
		anim._sprite_data._columncount = rowCount;
		anim._sprite_data._rowcount =collumnCount;
		anim._sprite_data._direction = playDirection;
		// _frame is read only in FRAME mode, where it picks one fixed cell.
		anim._sprite_data._frame = startFrame;
		anim._sprite_data._playdelay = playDelay;
		anim._sprite_data._playtype = playType;
		// set and run the animation
		anim.Init(anim._sprite_data);
	}
	
	
	// Update is called once per frame
	void Update () {						
		
		anim.UpdateSprite();
			
		Vector2 size = new Vector2(anim.DrawSprite().width, anim.DrawSprite().height);
		Vector2 offset = new Vector2(anim.DrawSprite().x, anim.DrawSprite().y);
		
		renderer.material.mainTextureOffset = offset;                
		renderer.material.mainTextureScale = size;
	}
}
