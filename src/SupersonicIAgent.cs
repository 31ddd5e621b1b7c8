/// <summary>
/// Contract for an ad agent: lifecycle calls, user age and gender, and init, show and availability
/// checks for rewarded video, interstitial and offerwall ads.
/// </summary>
public interface SupersonicIAgent
{

	void start() ;

	void onResume() ;

	void onPause() ;


	void setAge(int age);

	void setGender(string gender);

	void initRewardedVideo(string userId) ;

	void showRewardedVideo() ;

	bool isRewardedVideoAvailable() ;

	void initInterstitial(string userId) ;

	void showInterstitial() ;

	bool isInterstitialAdAvailalbe();

	void initOfferwall(string userId) ;

	void showOfferwall() ;

	bool isOfferwallAvailable() ;

	void getOfferwallCredits() ;

}
