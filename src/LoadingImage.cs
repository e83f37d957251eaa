using UnityEngine;

public class LoadingImage : MonoBehaviour 
{
	//Frames of the loading animation.
	public Texture2D[] loadingTextures;
	//When to display the loading animation.
	internal bool showLoadingImages;
	//Frame currently displayed.
	private int currentImage;

	//Step to the next frame; the repeating invoke ends itself once the animation is hidden.
	private void LoadingImages()
	{
		if(!showLoadingImages)
		{
			CancelInvoke("LoadingImages");
			return;
		}
		currentImage = (currentImage + 1) % loadingTextures.Length;
	}

	//Draw the current frame in the middle of the screen.
	private void OnGUI()
	{
		if(showLoadingImages)
		{
			GUI.DrawTexture(new Rect(Screen.width / 2 - 64, Screen.height / 2 - 64, 128, 128), loadingTextures[currentImage], ScaleMode.ScaleToFit);
		}
	}
}
