/*
 * Places this object so its renderer bounds sit flush against a chosen edge, corner or centre of
 * the main orthographic camera's view. It converts screen pixels to world units, then offsets each
 * position by half the object's size. Start applies it only when startAnchored is set.
 */
using UnityEngine;
using System;

public class AnchorObject : MonoBehaviour {
	
	public enum AnchorType {
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
		/// <summary>
		/// TOTAL is not a placement; passing it reaches the default case and throws.
		/// </summary>
		TOTAL
	}
	
	public AnchorType anchorType;
	
	public bool startAnchored;
	
	void Start() {
		if(startAnchored)
			SetAnchor(anchorType);
	}
	
	public void SetAnchor(AnchorType type)
	{
		anchorType = type;
		
		float screenY = Screen.height;
		float screenX = Screen.width;
		
		Debug.Log("screenY: "+ screenY);
		Debug.Log("screenX: "+ screenX );
		
		// World units per pixel: with a 600-pixel-high screen and orthographicSize 5 this is
		// 5/300, so an 800-pixel width gives nudgeX 6.67 and nudgeY 5.
		float pixelFactor = Camera.main.orthographicSize / (screenY / 2);
		Debug.Log("pixelFactor: " + pixelFactor);
		float nudgeX = screenX/2 * pixelFactor;
		float nudgeY = screenY/2 * pixelFactor;
		
		Debug.Log("nudgeX: " + nudgeX);
		Debug.Log("nudgeY: " + nudgeY);
		
		float halfObjectWidth = gameObject.renderer.bounds.size.x / 2.0f;
		float halfObjectHeight = gameObject.renderer.bounds.size.y / 2.0f;
		
		float posX = 0;
		float posY = 0;
		
		switch (anchorType)
		{
		case AnchorType.TopLeft:
			// Positions are measured from world origin, and the camera position is not read; a
			// 2-unit-wide object at TopLeft gets posX -6.67 + 1 = -5.67.
			posX = -nudgeX + halfObjectWidth;
			posY = nudgeY-halfObjectHeight;
			break;
		
		case AnchorType.TopCenter:
			posX = 0;
			posY = nudgeY-halfObjectHeight;
			break;
			
		case AnchorType.TopRight:
			posX = nudgeX-halfObjectWidth;
			posY = nudgeY-halfObjectHeight;
			break;
			
		case AnchorType.MiddleLeft:
			posX = -nudgeX + halfObjectWidth;
			posY = 0;
			break;
		
		case AnchorType.MiddleCenter:
			posX = 0;
			posY = 0;
			break;
			
		case AnchorType.MiddleRight:
			posX = nudgeX-halfObjectWidth;
			posY = 0;
			break;
			
		case AnchorType.BottomLeft:
			posX = -nudgeX + halfObjectWidth;
			posY = -nudgeY+halfObjectHeight;
			break;
		
		case AnchorType.BottomCenter:
			posX = 0;
			posY = -nudgeY+halfObjectHeight;
			break;
			
		case AnchorType.BottomRight:
			posX = nudgeX-halfObjectWidth;
			posY = -nudgeY+halfObjectHeight;
			break;
			
		default:
			throw new Exception("!!! ERRO !!! AnchorObject: Tipo de ancora inexistente - " + anchorType);
		}
		
		Debug.Log("posX: "+posX);
		Debug.Log("posY: "+posY);
		
		transform.position = new Vector3(posX, posY, transform.position.z);
	}
}
