/*
 * Turns a scaled object into a clickable, optionally draggable button by testing mouse events in
 * OnGUI against a viewport-space bounding box. It forwards clicks and drag start and end to the
 * InputHandler's ButtonClickProcessor. It reads the touch and drag points that
 * FrameworkUtilitiesManager records. Moved or Resized must run after any move or rescale so the
 * box follows the object.
 */
using UnityEngine;

[RequireComponent (typeof(TextureComponent))]
public class ButtonComponent : MonoBehaviour {
	private TextureComponent _textureComponent;
	private float _width;
	private float _height;		// width & height are c onsidered from the center of the textrue
	
	private Transform myTransform;
	private Rect _boundingBox;
	private bool _selected = false;
	public string _downStateTexture;
	
	public ButtonClickProcessor			_bcProcessor;
	
	public bool isDragable;	
	public float dragNegotiationValue = 1;
	public bool allowDownStateChange = true;
	private bool dragAccepted = false;
	
	public bool neglectAlpaPixels;
	
	public bool enableOther;
	public GameObject otherObj;
	
	void Awake()
	{
		myTransform = transform;
		_bcProcessor = GameObject.FindGameObjectWithTag("InputHandler").GetComponent<ButtonClickProcessor>();
		_width = myTransform.localScale.x;
		_height = myTransform.localScale.y;
		
		// The Inspector value is in hundredths of the viewport, so 1 becomes 0.01, matching the
		// viewport units of the drag distance test.
		dragNegotiationValue = dragNegotiationValue/100f;
	}
	
	// Use this for initialization
	void Start () {
		_textureComponent = GetComponent<TextureComponent>();
		_textureComponent.Init(); // read in the file
		
		Resized();
		print("_boundingBox     " + _boundingBox);
		print("_boundingBox     " + myTransform.position);
	}
	
	// Update is called once per frame
	void Update () {
		if(!renderer.enabled)
			return;
	}
	
	void OnGUI()
	{
		if(!renderer.enabled)
			return;
		
		// A release inside the box counts as a click and restores the normal texture. A release
		// after an accepted drag ends the drag and rebuilds the box at the new position.
		if(Event.current.type == EventType.MouseUp && _textureComponent._enabled)
		{		
			Vector3 currentPoint = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);	
			if(_boundingBox.Contains(currentPoint))
			{
				_bcProcessor.ButtonClicked(gameObject,string.Empty);
				_textureComponent.LoadOriginalTexture();
				_selected = false;
			}
			
			if(isDragable && !FrameworkUtilitiesManager.isPaused)
			{
				if(dragAccepted)
				{
					Moved();
					_selected = false;
					_bcProcessor.DragEnd(gameObject);
					dragAccepted = false;
				}
			}
		}
		
		if(Event.current.type == EventType.MouseDrag && !FrameworkUtilitiesManager.isPaused)
		{		
			if(_selected == true && !isDragable)
			{
				if(!_boundingBox.Contains(FrameworkUtilitiesManager._currentPoint))
				{
					_selected = false;
					_textureComponent.LoadOriginalTexture();
				}
			}
			else if(_selected == true && isDragable)
			{
				if(!dragAccepted)
				{
					// A drag starts only once the pointer is more than dragNegotiationValue from
					// the touch point. For example, 0.01 means 1% of the screen; smaller moves
					// leave it a press.
					if((FrameworkUtilitiesManager._touchPoint-FrameworkUtilitiesManager._currentPoint).magnitude > dragNegotiationValue)
					{
						dragAccepted = true;
					
						_bcProcessor.DragStarted(gameObject);
						_textureComponent.LoadOriginalTexture();
					}
				}
				else
					transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z ));
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the box around the current position, keeping the existing _width and _height.
	/// </summary>
	public void Moved()
	{		
		Vector3 startingPoint = Camera.main.WorldToViewportPoint(myTransform.position);
		_boundingBox = new Rect(startingPoint.x-_width/2, startingPoint.y-_height/2, _width, _height);
	}
	
	public void Resized()
	{
		// Scale divided by ResolutionAdjuster's world size gives the box size in viewport units,
		// so scale 2 over 10 gives 0.2. The box is centred on the object's viewport position.
		_width = (myTransform.localScale.x/ResolutionAdjuster._worldWidth);
		_height = (myTransform.localScale.y/ResolutionAdjuster._worldHeight);
		
		Vector3 startingPoint = Camera.main.WorldToViewportPoint(myTransform.position);
		_boundingBox = new Rect(startingPoint.x-_width/2, startingPoint.y-_height/2, _width, _height);
	}
	
	public void Deselect()
	{
		_selected = false;
	}
	
	/// <summary>
	/// Hands an in-progress drag to this button: the next drag events move it, and the next release
	/// ends the drag.
	/// </summary>
	public void SetAsDragTarget()
	{
		_selected = true;
		dragAccepted = true;
	}
	
	public void Resize(Vector3 _newScale)
	{
		transform.localScale = _newScale;
		Resized();
	}
	
	public void Resize(float x, float y, float z)
	{
		transform.localScale = new Vector3(x,y,z);
		Resized();
	}
	
	public void MoveTo(Vector3 _newPosition)
	{
		transform.localPosition = _newPosition;
		Moved();
	}
	
	public void MoveTo(float x, float y, float z)
	{
		transform.localPosition = new Vector3(x,y,z);
		Moved();
	}
	
	public void ChangeDownStateDisplay(bool _state)
	{		
		allowDownStateChange = _state;
		
		if(!_state)
			_textureComponent.LoadOriginalTexture();
	}
}
