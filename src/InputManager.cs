/*
 * Polls keyboard, touch and mouse input for one scene-wide instance. Update keeps a held flag for
 * each arrow key and for A and D, and the Get*Pressed methods read those flags; the left and right
 * queries merge the arrows with A and D. Dragging the first touch, or moving the mouse with the
 * left button held, is turned into one of eight directions and sent straight to
 * MyPlayer.Instance.SetLinearVector. The remaining methods answer one-off queries (Return key, a
 * tap inside a screen rectangle, device tilt) from Unity's Input at the moment they are called.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
		
    /// <summary>
    /// Set in Awake to the most recently awakened component; Instance returns null until some Awake
    /// has run.
    /// </summary>
    private static InputManager instance;
	
	
    public static InputManager Instance
    {
        get
        {
            return instance;
        }
    }
	
    /// <summary>
    /// Each flag is set by Update on the frame its key goes down and cleared on the frame it comes
    /// up; the getters read these flags rather than Input.
    /// </summary>
    private bool buttonRightPressed;
    private bool buttonLeftPressed;

    private bool buttonDownPressed;
    private bool buttonUpPressed;
	
	private bool ALTbuttonRightPressed;
    private bool ALTbuttonLeftPressed;
	
    /// <summary>
    /// Anchor and last movement of the current drag, shared by the touch and mouse paths; both
    /// paths advance the anchor after each step, so each direction comes from the latest movement,
    /// not from the original press.
    /// </summary>
    private Vector2 touchStartPoint;
    private Vector2 touchDelta;
 	/// <summary>
 	/// True from the frame the left mouse button goes down until the frame it is released; while
 	/// true, mouse motion is handled like a touch drag.
 	/// </summary>
 	private bool touchSimulator_TouchBegan = false;

    private readonly KeyCode buttonRight = KeyCode.RightArrow;
    private readonly KeyCode buttonLeft = KeyCode.LeftArrow;

    private readonly KeyCode buttonUp = KeyCode.UpArrow;
    private readonly KeyCode buttonDown = KeyCode.DownArrow;
	
	
	private readonly KeyCode ALTbuttonRight = KeyCode.D;
    private readonly KeyCode ALTbuttonLeft = KeyCode.A;
	
	/// <summary>
	/// Awake clears both switches outside the Windows and macOS editors, so they only take effect
	/// in the editor; remotedebug_android makes GetAccelerometer read tilt even when not on
	/// Android.
	/// </summary>
	public bool remotedebug_android = true;
	public bool remotedebug_iphone = true;
	
	private void Awake(){
		if(Application.platform != RuntimePlatform.WindowsEditor 
		&& Application.platform != RuntimePlatform.OSXEditor){
			remotedebug_android = false;
			remotedebug_iphone = false;
		}
		
		if(remotedebug_iphone && remotedebug_android){
			Debug.LogWarning("RemoteDebug Activated to Two Platforms!");
		}
		
		instance = this;
		buttonLeftPressed = false;
		buttonRightPressed = false;
	}

    /// <summary>
    /// Works in a fixed order each frame: key flags, then the first touch, then the mouse; if a
    /// touch and a mouse drag both move in one frame, both call SetLinearVector and the mouse call
    /// comes last.
    /// </summary>
    private void Update()
    {            
		
		//[---- Car Direction ----]//
		
        if(!buttonLeftPressed){
			if(Input.GetKeyDown(buttonLeft)){
				buttonLeftPressed = true;
			}
		}else{
			if(Input.GetKeyUp(buttonLeft)){
				buttonLeftPressed = false;
			}
		}

        if(!buttonDownPressed){
			if(Input.GetKeyDown(buttonDown)){
				buttonDownPressed = true;
			}
		}else{
			if(Input.GetKeyUp(buttonDown)){
				buttonDownPressed = false;
			}
		}

        if(!buttonUpPressed){
			if(Input.GetKeyDown(buttonUp)){
				buttonUpPressed = true;
			}
		}else{
			if(Input.GetKeyUp(buttonUp)){
				buttonUpPressed = false;
			}
		}

        if(!buttonRightPressed){
			if(Input.GetKeyDown(buttonRight)){
				buttonRightPressed = true;
			}
		}else{
			if(Input.GetKeyUp(buttonRight)){
				buttonRightPressed = false;
			}
		}

		if(!ALTbuttonLeftPressed){
			if(Input.GetKeyDown(ALTbuttonLeft)){
				ALTbuttonLeftPressed = true;
			}
		}else{
			if(Input.GetKeyUp(ALTbuttonLeft)){
				ALTbuttonLeftPressed = false;
			}
		}

        if(!ALTbuttonRightPressed){
			if(Input.GetKeyDown(ALTbuttonRight)){
				ALTbuttonRightPressed = true;
			}
		}else{
			if(Input.GetKeyUp(ALTbuttonRight)){
				ALTbuttonRightPressed = false;
			}
		}
        //[---- Car Direction ----]//
        
		
		//[---- Touch Direction -----//
		 if (Input.touchCount > 0)
        {
            // Only the first touch is read. The Ended case sends nothing to the player.
            switch (Input.GetTouch(0).phase)
            {
                //When a touch has first been detected, record the starting position
                case TouchPhase.Began:
                    // Record initial touch position.
                    touchStartPoint = Input.GetTouch(0).position;
                    touchDelta = Vector2.zero;
                    break;

                
                case TouchPhase.Moved:
					touchDelta = Input.GetTouch(0).deltaPosition;
					
					// diff is the negated movement, so its angle is the movement's angle plus
					// 180°. Example: a rightward delta (10,0) gives diff (-10,0), atan2 = 180°,
					// 180/45 = 4, and case 4 sends (0.5,0,0); each case's vector points along the
					// drag.
					Vector2 diff = (touchStartPoint) - (touchStartPoint + touchDelta);
					float rot_z = Mathf.Atan2(diff.y, diff.x);
					rot_z = rot_z*Mathf.Rad2Deg;
					// Atan2 gives -180..180; moving negatives into 0..360 keeps the sector index
					// non-negative.
					if(rot_z<0) rot_z += 360.0f;
					
					// Rounding splits the circle into eight 45° sectors centred on the axes and
					// diagonals; angles just under 360 round to 8, which % 8 folds into sector 0.
					// Example: 350/45 = 7.78 rounds to 8, giving 0.
					switch(Mathf.RoundToInt(rot_z/45.0f)%8){
						case 0:
							MyPlayer.Instance.SetLinearVector(new Vector3(-0.5f,0.0f,0.0f));
							break;
						case 1:
							MyPlayer.Instance.SetLinearVector(new Vector3(-0.5f,-0.5f,0.0f));
							break;
						case 2:
							MyPlayer.Instance.SetLinearVector(new Vector3(0.0f,-0.5f,0.0f));
							break;
						case 3:
							MyPlayer.Instance.SetLinearVector(new Vector3(0.5f,-0.5f,0.0f));
							break;
						case 4:
							MyPlayer.Instance.SetLinearVector(new Vector3(0.5f,0.0f,0.0f));
							break;
						case 5:
							MyPlayer.Instance.SetLinearVector(new Vector3(0.5f,0.5f,0.0f));
							break;
						case 6:
							MyPlayer.Instance.SetLinearVector(new Vector3(0.0f,0.5f,0.0f));
							break;
						case 7:
							MyPlayer.Instance.SetLinearVector(new Vector3(-0.5f,0.5f,0.0f));
							break;
					}
					
					touchStartPoint+=touchDelta;
                    break;

                // Determine action to take when the touch ends
                case TouchPhase.Ended:
					break;
            }
        }
		
		// Mouse path: the same sector mapping as touch, but each axis of the vector is 1.0 instead
		// of 0.5.
		if (Input.GetMouseButtonDown(0))
        {
			touchStartPoint = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			touchSimulator_TouchBegan = true;
		}
		
		
		
        if (Input.GetMouseButtonUp(0))
        {
			touchSimulator_TouchBegan = false;
			
		}
		
		if(touchSimulator_TouchBegan){
			// Nothing is sent while the mouse rests; after each step the anchor equals the current
			// mouse position, so the next direction uses only the motion since the last step.
			if(touchStartPoint != new Vector2(Input.mousePosition.x,Input.mousePosition.y)){
					touchDelta = new Vector2(Input.mousePosition.x,Input.mousePosition.y)-touchStartPoint;
					
					Vector2 diff = (touchStartPoint) - (touchStartPoint + touchDelta);
					float rot_z = Mathf.Atan2(diff.y, diff.x);
					rot_z = rot_z*Mathf.Rad2Deg;
					if(rot_z<0) rot_z += 360.0f;
					
					switch(Mathf.RoundToInt(rot_z/45.0f)%8){
						case 0:
							MyPlayer.Instance.SetLinearVector(new Vector3(-1.0f,0.0f,0.0f));
							break;
						case 1:
							MyPlayer.Instance.SetLinearVector(new Vector3(-1.0f,-1.0f,0.0f));
							break;
						case 2:
							MyPlayer.Instance.SetLinearVector(new Vector3(0.0f,-1.0f,0.0f));
							break;
						case 3:
							MyPlayer.Instance.SetLinearVector(new Vector3(1.0f,-1.0f,0.0f));
							break;
						case 4:
							MyPlayer.Instance.SetLinearVector(new Vector3(1.0f,0.0f,0.0f));
							break;
						case 5:
							MyPlayer.Instance.SetLinearVector(new Vector3(1.0f,1.0f,0.0f));
							break;
						case 6:
							MyPlayer.Instance.SetLinearVector(new Vector3(0.0f,1.0f,0.0f));
							break;
						case 7:
							MyPlayer.Instance.SetLinearVector(new Vector3(-1.0f,1.0f,0.0f));
							break;
					}
					
					touchStartPoint+=touchDelta;
			}
		}
		
	}
	
	
	public bool GetAnyTouch(){
		// True only on the frame Return is pressed; touches are not read here.
		return Input.GetKeyDown(KeyCode.Return);
	}
	
	/// <summary>
	/// True if a touch began, or, when there are no touches at all, the left mouse button went
	/// down, strictly inside region this frame; a point on the border counts as outside. Held or
	/// moving touches don't count, and the loop stops at the first hit.
	/// </summary>
	public bool GetTouchOn(Rect region){
		bool r = false;
		
		if(Input.touchCount > 0){
			for(int i=0;!r&&i<Input.touchCount;++i)
			if(Input.touches[i].phase == TouchPhase.Began){
				if(Input.touches[i].position.x > region.xMin){
					if(Input.touches[i].position.x < region.xMax){
						if(Input.touches[i].position.y > region.yMin){
							if(Input.touches[i].position.y < region.yMax){
								r = true;
							}
						}
					}
				}
			
			}
		}else if(Input.GetMouseButtonDown(0)){
			if(Input.mousePosition.x > region.xMin){
				if(Input.mousePosition.x < region.xMax){
					if(Input.mousePosition.y > region.yMin){
						if(Input.mousePosition.y < region.yMax){
							r = true;
						}
					}
				}
			}
		}
		
		return r;
		
	}
	
	
	
	public bool GetLeftPressed(){
		return (buttonLeftPressed || ALTbuttonLeftPressed);
	}
	
	public bool GetRightPressed(){
		return (buttonRightPressed || ALTbuttonRightPressed);
	}
	
	public bool GetUpPressed(){
		return buttonUpPressed;
	}
	
	public bool GetDownPressed(){
		return buttonDownPressed;
	}
	
	/// <summary>
	/// Gives the sideways tilt (acceleration.x) on Android, or when remotedebug_android is still
	/// set after Awake; on any other platform it gives 0.
	/// </summary>
	public float GetAccelerometer(){
		if(Application.platform == RuntimePlatform.Android
		||remotedebug_android 
		){
			return Input.acceleration.x;
		}
		
		return 0.0f;
	}
}
