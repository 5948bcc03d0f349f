/*
 * Each Update turns the topLeft and bottomRight corners, measured in native-screen pixels with y
 * growing downward, into the tk2dCamera viewport region. x and width stay in native pixels, while
 * y is flipped so it counts from the bottom of a height of setHeight. SetPositions only stores the
 * corners; they take effect on the next Update.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dCamera))]
public class tk2dClippedCamera : MonoBehaviour
{
	tk2dCamera tkCamera;
	Vector4 newRect;
		
	[SerializeField] Vector2 topLeft = Vector2.zero;
	[SerializeField] Vector2 bottomRight = Vector2.one;

	void Start()
	{
	}
	
	public void SetPositions(Vector2 tl, Vector2 br)
	{
		topLeft = tl;
		bottomRight = br;
	}
	
	void Update()
	{
		// Fetched every frame rather than cached in Start.
		tkCamera = gameObject.GetComponent<tk2dCamera>();
		
		float xTL = topLeft.x / ApplicationManager.NativeScreenWidth;
        float yTL = topLeft.y / ApplicationManager.NativeScreenHeight;
        float widthNormalized = (bottomRight.x - topLeft.x) / ApplicationManager.NativeScreenWidth;
        float heightNormalized = (bottomRight.y - topLeft.y) / ApplicationManager.NativeScreenHeight;
        
        float ratioWidth = Screen.height / ApplicationManager.NativeScreenHeight;
		var ratio = 1f / ratioWidth;
		var setHeight = Screen.height * ratio;
		
		newRect.x = xTL * ApplicationManager.NativeScreenWidth;
		newRect.z = widthNormalized * ApplicationManager.NativeScreenWidth;
		
        // Flips the vertical axis. Example: with setHeight and native height both 960, topLeft.y
        // 100 and bottomRight.y 300, y = 960 − 300 = 660 and w = 200.
        newRect.y = setHeight - ((heightNormalized + yTL) * setHeight ) ;
		newRect.w = heightNormalized * setHeight;
		
		tkCamera.viewportRegion = newRect;
	}
	
	enum eScaleMode
	{
		Height, Width, Visible
	}
}
