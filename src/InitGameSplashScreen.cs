using UnityEngine;
using System.Collections;

public class InitGameSplashScreen : MonoBehaviour {
 // Splash screen texture
 public Texture2D splash = null;
 
 // Background texture
 private Texture2D background;
 
 // If loading or not
 private bool loading = true;
 
 // On start
 void Start() {
     // Set background
     background = new Texture2D(2,2);
     
     // Create background array
     Color[] sColor = new Color[]{Color.black, Color.black, Color.black, Color.black};
     
     // Set the background color and apply
     background.SetPixels(sColor);
     background.Apply();
     
     // Wait for the loading to start
     StartCoroutine(Loading());
 }
 
 
 // Loading state
 IEnumerator Loading() {
     // Wait for 1 second
     yield return new WaitForSeconds(1);
     // Load one level above
     Application.LoadLevel(Application.loadedLevel + 1);
     // This loop never exits; it runs for the life of this object, and loading only ever changes
     // from true to false.
     while(true) {
         // If application is no longer loading
         if(!Application.isLoadingLevel) {
             // Set loading to false
             loading = false;
         }
         
         // Wait to continue
         yield return null;
     }
}

 // On GUI call
 void OnGUI() {
     // If is not loading, return and do not show anything
     if(!loading) {
         return;
     }

     // Set size Width and Height of SplashTexture
     float width = splash.width;
     float height = splash.height;
     
     // If the scale is off, reset by the size of the screen
     if(width > Screen.width) {
         // For example, a 1024x512 splash on an 800-wide screen gives a scale of 0.78125 and a
         // 800x400 image.
         float scale = Screen.width/width;
         width = width * scale;
         height = height * scale;
     } 
     
     // Set the background so the loaded level will ignore it
     GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
     // The splash is centred on the full-screen black background.
     GUI.DrawTexture(new Rect((Screen.width - width) * 0.5f, (Screen.height - height) * 0.5f, width, height), splash);
 }
}
