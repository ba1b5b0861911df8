/*
 * Measures the visible world area once at startup and stores it in static fields, so static
 * helpers can convert percentages and development-size values into world units. Awake must run
 * before any helper is used, since the world sizes stay 0 until then.
 */
using UnityEngine;

public class ResolutionAdjuster : MonoBehaviour 
{
    public static float _developmentWidth = 1280;
    public static float _developmentHeight = 962;
    public static float _GUIDevelopmentWidth = 1024;
    public static float _GUIDevelopmentHeight = 768; 

    public static float _worldWidth;
    public static float _worldHeight;

    private Vector3 temp;


    void Awake()
    {
        // The top-right screen corner in world space; doubling it gives the full span only when
        // the world origin sits at screen center.
        temp = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        _worldWidth = temp.x * 2;
        _worldHeight = temp.y * 2;

        print("ResolutionAdjuster " + temp + "   " + _worldWidth + "    " + _worldHeight );
    }

	void Start () 
    {
		
	}
	
	void Update () 
    {
		
	}


    public static float GetPercentageofWorldHeight(float _percent)
    {
        // For example, 25 percent of a world height of 10 gives 2.5.
        return _worldHeight * (_percent / 100);
    }

    public static float GetPercentageOfWorldWidth(float _percent)
    {
        return _worldWidth * (_percent / 100);
    }


    public static float GetResolutionAffectedWidthValue(float _value)
    {
        // For example, 640 with a world width of 20 gives 640 * (20 / 1280) = 10.
        return _value * (_worldWidth / _developmentWidth);
    }

    public static float GetResolutionAffectedHeightValue(float _value)
    {
        return _value * (_worldHeight / _developmentHeight);
    }


    public static Vector3 GetVector3WithRespectToCurrentResolution(Vector3 _pos)
    {
        // Scales x and y from development units to world units; z passes through unchanged.
        return new Vector3(_pos.x / _developmentWidth * _worldWidth,
                           _pos.y / _developmentHeight * _worldHeight,
                           _pos.z);
    }
}
