/*
 * Once at start, rescales a GUITexture's inset and a GUIText's offset and font size from a
 * 1024x600 reference layout to the screen. It can keep the texture's aspect ratio and centre it
 * horizontally.
 */
using UnityEngine;
using System.Collections;

public class GuiCorrector : MonoBehaviour
{
	public bool		keepRatio;
	public bool		horCenter;
	
	public GUITexture		texture;
	public GUIText			text;
	
	public float		curWidth = 1024f;
	public float		curHeight = 600f;
	private float		factorW;
	private float		factorH;
	private float		factorR;
	private float		screenWidth;
	private float		screenHeight;

	IEnumerator Start ()
	{
		// Reference size is divided by screen size, so dividing by these factors scales up: at
		// 2048 wide factorW is 0.5 and x 100 becomes 200.
		factorW = curWidth / Screen.width;
		factorH = curHeight / Screen.height;
		
		if (texture)
		{
			// The ratio is taken before scaling so keepRatio can rebuild the width from the scaled
			// height.
			factorR = texture.pixelInset.width / texture.pixelInset.height;
			
			texture.pixelInset = new Rect(texture.pixelInset.x / factorW,texture.pixelInset.y / factorH,texture.pixelInset.width / factorW,texture.pixelInset.height / factorH);
			
			if (keepRatio)
			{
				texture.pixelInset = new Rect(texture.pixelInset.x, texture.pixelInset.y, texture.pixelInset.height * factorR, texture.pixelInset.height);
			}
			if (horCenter)
			{
				// Setting x to minus half the width centres the inset on the element's position.
				texture.pixelInset = new Rect(-texture.pixelInset.width / 2f, texture.pixelInset.y, texture.pixelInset.width, texture.pixelInset.height);
			}
		}
		if (text)
		{
			text.pixelOffset = new Vector2(text.pixelOffset.x / factorW,text.pixelOffset.y / factorH);
			// Font size follows the height factor only.
			text.fontSize = Mathf.RoundToInt (text.fontSize / factorH);
		}
		curWidth = Screen.width;
		curHeight = Screen.height;
		yield return null;
	}
}
