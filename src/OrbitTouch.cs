/*
 * Orbits the camera around target with touch input, keeping it distance units away. Start adopts
 * the camera's current angles, and each LateUpdate a two-finger pinch changes distance. Every
 * moved touch adds to the yaw x and pitch y, then places the camera on the sphere around target.
 * xsign reverses horizontal dragging when the camera's up points away from the target's up.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class OrbitTouch : MonoBehaviour {
	
    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 100.0f;
    public float ySpeed = 100.0f;
	
    public int yMinLimit = -20;
 	public int yMaxLimit = 80;
	
	private float x = 0.0f;
    private float y = 0.0f;
	
	
	public int xsign = 1; 
	
	public float pinchDistance;
	public float pinchRatio=1; //sensitivity
	public int minPinchDistance;
	public float pinchDistanceDelta;
	
	// Use this for initialization
	public virtual void Start () {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
	    var rotation = Quaternion.Euler(y, x, 0);
        // With identity rotation and distance 10, the camera sits at target plus (0, 0, -10),
        // facing the target.
        var position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
        transform.rotation = rotation;
        transform.position = position;
	
	}
	
	public virtual void LateUpdate () {
		
		
		   // Resetting each frame means distance changes only on frames where a pinch finger
		   // moves.
		   pinchDistance = pinchDistanceDelta = 0;
		Vector3 cameraUp = transform.TransformDirection(Vector3.up);
		Vector3 targetUp = target.TransformDirection(Vector3.up);
		if (Vector3.Dot(cameraUp,targetUp) >= 0) {
			xsign = 1;
		} else {
			xsign = -1;
		}
	   if( Input.touchCount == 2 )
   {
       var touch0 = Input.touches[0];
       var touch1 = Input.touches[1];
 
       if(touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved )
       {
           // current distance
           pinchDistance = Vector2.Distance( touch0.position, touch1.position);
           // Subtracting each deltaPosition gives the finger positions from the previous frame.
           var prevDistance = Vector2.Distance(touch0.position - touch0.deltaPosition, touch1.position - touch1.deltaPosition);
 
           // difference of touch distances
           pinchDistanceDelta = pinchDistance - prevDistance;
 
           // do zoom if need
           if( Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
           {
               pinchDistanceDelta *= pinchRatio;
           }
           else
           {
               pinchDistance = pinchDistanceDelta = 0;
           }
 
           
       }
	   // Spreading the fingers zooms in, no closer than 1 unit. For example, a 20 px delta at
	   // pinchRatio 1 brings the camera 2 units closer.
	   distance=Mathf.Max(distance-pinchDistanceDelta*0.1f, 1.0f);
   }
		
		foreach (var touch in Input.touches)
        {
			
            
        	if (touch.phase == TouchPhase.Moved) 
        	{
        	 	// For example, a 5 px horizontal move at xSpeed 100 adds 10 degrees of yaw;
        	 	// fingers in a pinch also rotate the camera.
        	 	x += xsign * touch.deltaPosition.x * xSpeed * 0.02f;
            	y -= touch.deltaPosition.y * ySpeed * 0.02f;
 		    	var rotation = Quaternion.Euler(y, x, 0);
        		var position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
             	transform.rotation = rotation;
            	transform.position = position;
			}
		}	
	}
}
