/*
 * Draws a centered 50-pixel button under a GUI matrix scaled around the screen center; each click
 * adds 0.5 to both scale axes.
 */
using UnityEngine;

public class ScaleAroundPivotEx : MonoBehaviour {

  private Vector2 pivotPoint;
    private Vector2 scale = new Vector2(1, 1);

    void OnGUI() {
    pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
        
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);
        
        if (GUI.Button(new Rect(Screen.width / 2 - 25, Screen.height / 2 - 25, 50.0f, 50f), "Big!"))
            scale += new Vector2(0.5f, 0.5f);
     
  }
}
