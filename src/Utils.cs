/*
 * Static helpers that map values given on a 960 by 640 scale onto the current Screen size. getX
 * and percX scale a value to the same fraction of the screen width, and getY and percY do the same
 * for the height. The MultiRes and MultiObject helpers scale x by 640/960 times width/height, and
 * y by the reciprocal.
 */
using UnityEngine;

public class Utils
{
		/// <summary>
		/// For example, getX(480) on a 1920-pixel-wide screen gives 50 percent, which is 960
		/// pixels.
		/// </summary>
		public static float getX(float valX){
			float conv = ( valX / 960.0f) * 100.0f;
			return conv/100.0f * Screen.width;
		}


		public static float getMultiResX(float valX){
			// On 1920 by 1080, 1 * 640/960 * 1920/1080 is about 1.185; at a 3:2 aspect ratio the
			// factor is exactly 1.
			float scaleV = (valX * 640.0f/960.0f * Screen.width/Screen.height);
			return scaleV;
		}

		public static float getMultiResY(float valY){
			// On 1920 by 1080, 1 * 960/640 * 1080/1920 = 0.84375.
			float scaleV = (valY * 960.0f/640.0f * Screen.height/Screen.width);
			return scaleV;
		}



		public static float getY(float valY){
			float conv = ( valY / 640.0f) * 100.0f;
			return conv/100.0f * Screen.height;
		}

		public bool isBackKeyPressed(){
			return Input.GetKeyDown (KeyCode.Escape);
		}

		public static float percX(float valX){
			float conv = ( valX / 960.0f) * 100.0f;
			return conv/100.0f * Screen.width;
		}

		public static float percY(float valY){
			float conv = ( valY / 640.0f) * 100.0f;
			return conv/100.0f * Screen.height;
		}


		public static Vector3 getVector3(Vector3 vect){
			vect.x = vect.x * 640.0f/960.0f * Screen.width/Screen.height;
			return vect;

		}
		/// <summary>
		/// Only the local x scale and the local x position are rescaled; y and z stay as they are.
		/// Each call multiplies x by the factor again.
		/// </summary>
		public static void  makeMultiresObject(Transform obj){
			float baseX = obj.localScale.x;
			float baseY = obj.localScale.y;
			
			float multiScale = baseX * 640.0f/960.0f * Screen.width/Screen.height; 
			float multiScaleY = baseY * 960.0f/640.0f * Screen.height/Screen.width ;
			
			obj.localScale = new Vector3(multiScale,obj.localScale.y,obj.localScale.z);

			float baseXPos = obj.localPosition.x * 640.0f/960.0f * Screen.width/Screen.height;
			obj.localPosition = new Vector3(baseXPos,obj.localPosition.y,obj.localPosition.z);
		}

		public static float getMultiObjectX(Transform obj){
			float baseX = obj.localScale.x;
			float multiScale = baseX * 640.0f/960.0f * Screen.width/Screen.height;
			return multiScale;
		}
		
		public static float getMultiObjectY(Transform obj){
			float baseY = obj.localScale.y;
			float multiScaleY = baseY * 960.0f/640.0f * Screen.height/Screen.width ;
			return multiScaleY;
		}

		public static float getMultiObjPosX(float x){
			float baseXPos = x * 640.0f/960.0f * Screen.width/Screen.height;
			return baseXPos;
		}

    /// <summary>
    /// This is true for LAN or carrier reachability, so it is false only when the network is not
    /// reachable.
    /// </summary>
    public static bool isInternetConnected(){
        return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
                || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
    }

}
