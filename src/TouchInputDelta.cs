/*
 * Turns a single finger's drag into a look delta for each call. Init must run first to set the
 * sensitivity and the excluded screen corners. After that, each GetTouchDelta call either picks up
 * a new touch that began outside those corners or returns the tracked finger's scaled movement
 * since the previous call.
 */
using UnityEngine;

public class TouchInputDelta : MonoBehaviour {

	bool isTouch;
	int touchId;
    public float relativeMouseSencity;
	float mouseSensity;
    float divs = 1f;
	Vector2 lastPosition;
    Rect[] noToucheZones;
    


 public void Init() {
       
        divs = (float)Screen.height / Screen.width;

        // Example on a 1920-pixel-wide screen: a 192-pixel horizontal drag gives x = 0.1 ×
        // relativeMouseSencity.
        mouseSensity = relativeMouseSencity / Screen.width;
        // Touch positions are in pixels from the bottom-left, so these rectangles block touches
        // that begin in the lower-left and lower-right corners.
        noToucheZones = new Rect[] {
            new Rect(0,0,0.25f * Screen.width, 0.25f * Screen.width),
            new Rect(Screen.width -0.25f*Screen.height, 0, 
               0.25f * Screen.height,  0.25f * Screen.height),
            new Rect(Screen.width - 0.42f * Screen.height,0, 
                0.42f * Screen.height,  0.17f * Screen.height)
        };
    }
    
	public Vector2 GetTouchDelta () {

		float x=0, y=0;
        Vector2 delta;
		if (isTouch) {
			// Cleared first so the tracked touch is dropped once its finger ends or is no longer
			// listed; the frame in which it ends returns zero.
			isTouch = false;
			if (Input.touchCount > 0) {
				foreach (Touch t in Input.touches) {
					if (t.fingerId == touchId) {
						if (t.phase != TouchPhase.Ended) {
							isTouch = true;
							delta = t.position - lastPosition;
							lastPosition = t.position;
							delta *= mouseSensity;
							x = delta.x;
							y = delta.y *divs;
						}
						break;
					}
				}
			}
		}
		else if (Input.touchCount > 0) {
			foreach (Touch t in Input.touches) {
				if (t.phase == TouchPhase.Began) {
                    bool outsideZones = true;
                    foreach (Rect r in noToucheZones)
                    {
                        if (r.Contains(t.position))
                        { outsideZones = false; break; }
                    }
                    if (outsideZones) // если не попали туда то
                    {
                        // The call that picks up the touch returns zero; movement counts from the
                        // next call.
                        isTouch = true;
                        touchId = t.fingerId;
                        lastPosition = t.position;
                        break;
                    }
				}
			}
		}
		return new Vector2(x, y);
	}
}
