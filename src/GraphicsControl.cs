/*
 * Offers three quality levels by setting the fullscreen resolution to the full, half or third of
 * the resolution read in Awake, and labels the choice. CheckGraphics applies the stored
 * graphicsType, for example after SaveLoad restores it, while ChangeGraphics steps it one level
 * and plays the menu sound.
 */
using UnityEngine;

public class GraphicsControl : MonoBehaviour {
	[System.Serializable]
	public enum graphicsTypes
	{
		high, medium, low
	}
	public UnityEngine.UI.Text graphicsText;
	public graphicsTypes graphicsType;
	public AudioSource menuSound;
	int screenWidth;
	int screenHeight;
	void Awake () {
		// Unity allows no screen queries in a constructor or field initializer.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	/// <summary>
	/// Re-applies the current level without changing it; on 1920x1080, medium gives 960x540.
	/// </summary>
	public void CheckGraphics () {
		if(graphicsType == graphicsTypes.high){
			Screen.SetResolution(screenWidth,screenHeight,true);
			graphicsType = graphicsTypes.high;
			graphicsText.text ="Quality: High";
		}
		else if(graphicsType  == graphicsTypes.medium){
			Screen.SetResolution(screenWidth/2,screenHeight/2,true);
			graphicsType = graphicsTypes.medium;
			graphicsText.text = "Quality: Medium";
		}
		else if(graphicsType  == graphicsTypes.low){
			Screen.SetResolution(screenWidth/3,screenHeight/3,true);
			graphicsType = graphicsTypes.low;
			graphicsText.text =  "Quality: Low";
		}
	}
	/// <summary>
	/// Cycles high to medium to low and back to high; integer division makes low on 1920x1080 come
	/// out as 640x360.
	/// </summary>
	public void ChangeGraphics () {
		if(graphicsType == graphicsTypes.high){
			Screen.SetResolution(screenWidth/2,screenHeight/2,true);
			graphicsType = graphicsTypes.medium;
			graphicsText.text = "Quality: Medium";
		}
		else if(graphicsType  == graphicsTypes.medium){
			Screen.SetResolution(screenWidth/3,screenHeight/3,true);
			graphicsType = graphicsTypes.low;
			graphicsText.text =  "Quality: Low";
		}
		else if(graphicsType  == graphicsTypes.low){
			Screen.SetResolution(screenWidth,screenHeight,true);
			graphicsType = graphicsTypes.high;
			graphicsText.text ="Quality: High";
		}
		menuSound.Play();
	}
}
