/*
 * Resizes its RectTransform from a 720x1280 reference, widening or heightening it so its aspect
 * matches the screen.
 */
using UnityEngine;

public class ScreenExpand : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		//------为了在手机中显示可以调整的边长
		int width = Screen.width;
		int height = Screen.height;

        int newwidth = 720;
        int newheight = 1280;
        
        float wantAspect = (float)newwidth / (float)newheight;
        float curAspect = (float)width / (float)height;
        // A wider screen grows the width and a taller one grows the height: 1200x1600 gives
        // 960x1280, 1000x2000 gives 720x1440, and an equal aspect keeps 720x1280.
        if(wantAspect < curAspect)
            newwidth = Mathf.FloorToInt(newheight * curAspect);
        else if(wantAspect > curAspect)
            newheight = Mathf.FloorToInt(newwidth / curAspect);

        /*-------
         * 手机屏幕：1280 * 720
         * 旺达屏幕：1280 * 800
         * 差距原因隐藏旺达上面和下面，就显示手机屏幕，提高游戏难度～
         */

		RectTransform rect = transform as RectTransform;
        if (rect != null)
        {
            rect.sizeDelta = new Vector2(newwidth, newheight);
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	

	}
}
