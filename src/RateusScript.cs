/*
 * Handles the rate-us dialog's three buttons. Each one plays the root object's AudioSource, writes
 * a choice under the "rateus" PlayerPrefs key, and logs the click through SelteMex.MelrovikAds on
 * Android or iPhone players. Each one then hides the dialog. The bug button also composes a
 * feedback mail, either through a native plug-in or through an Android Java class.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class RateusScript : MonoBehaviour {

    private AudioSource buttonSound;
    private GameObject senderObj;

    [DllImport("__Internal")]
    private static extern void sendMail(string subject);


		void Start(){
		// This is cached once here, and every handler calls Play on it, so the root object needs
		// an AudioSource before any click.
		buttonSound = this.transform.root.gameObject.GetComponent<AudioSource>();
		}

    public void showRateUs(GameObject sender_){
		senderObj = sender_;
	}

    public void likeItButton_OnClickListener(){
        buttonSound.Play();
        // Like It stores 1, while Not Now and the bug button store 0; Save writes the value out
        // immediately.
        PlayerPrefs.SetInt("rateus", 1);
        PlayerPrefs.Save();

        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);

		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			SelteMex.MelrovikAds.logScreen("Like It Button Click");
		}

        gameObject.SetActive(false);
    }

    public void notNowButton_OnClickListener(){
        buttonSound.Play();
        PlayerPrefs.SetInt("rateus", 0);
        PlayerPrefs.Save();

		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			SelteMex.MelrovikAds.logScreen("Not Now Button Click");
		}

        gameObject.SetActive(false);
    }

    public void bugButton_OnClickListener(){
        buttonSound.Play();

        SendFeedbackMail();
        PlayerPrefs.SetInt("rateus", 0);
        PlayerPrefs.Save();

		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			SelteMex.MelrovikAds.logScreen("Bug Button Click " );
		}

        gameObject.SetActive(false);
    }

    public void SendFeedbackMail(){

		// The iPhone player sends the mail through its native sendMail plug-in; the Android player
		// uses a Java class in the Android build.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			sendMail(AdNetworkID_Android.EMAIL_SUBJECT);
			return;
		}
		// This path is reached on every platform except the iPhone player; the feedback address is
		// passed after the subject, the package name and the version.
		AndroidJavaClass jc = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");	
		AndroidJavaObject jo;
		jo = jc.CallStatic<AndroidJavaObject>("instance");
		jo.Call("sendEmail",AdNetworkID_Android.EMAIL_SUBJECT,AdNetworkID_Android.PACKAGE_NAME,AdNetworkID_Android.EMAIL_VERSION,"feedback@studio.example");

		}
}
