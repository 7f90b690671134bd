/*
 * Runs the main menu: eleven letter animators spell three words, and a timer in Update sets their
 * Woggle triggers in turn, Play from 0.5 s, How from 0.75 s and Rate at 1 s, then waits. Pressing
 * a word sends it to Idle and the others to Fall. Once 1 s has passed, the choice is acted on:
 * Play and How load scenes 1 and 3, and Rate sends the rating prompt message to UniRate. The
 * background sound follows the saved sound flag, and Escape quits.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class MenuController : MonoBehaviour {
	/// <summary>
	/// IDLE plays the staggered entrance, WOGGLE waits for a press, and DROP waits 1 s before
	/// acting on SelectedMenu.
	/// </summary>
	private enum States { IDLE, WOGGLE, DROP }
	private States Status;
	/// <summary>
	/// 0 is Play, 1 is How and 2 is Rate; it is read only in the DROP state.
	/// </summary>
	private int SelectedMenu;
	
	private Animator LetterPAnimator;
	private Animator LetterLAnimator;
	private Animator LetterAAnimator;
	private Animator LetterYAnimator;
	private Animator LetterHAnimator;
	private Animator LetterOAnimator;
	private Animator LetterWAnimator;
	private Animator LetterRAnimator;
	private Animator LetterRAAnimator;
	private Animator LetterTAnimator;
	private Animator LetterEAnimator;
	
	/// <summary>
	/// Seconds since the last reset; it grows on every frame in every state and is reset on
	/// entering WOGGLE and on each press.
	/// </summary>
	private float DeltaTime;
	private AudioSource AudioManager;
	public AudioClip[] Clips;
	private SharedObject SharedObject;
	private BannerView MenuBanner;
	
	// Use this for initialization
	void Start () {
		LetterPAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterP").GetComponent(typeof(Animator));
		LetterLAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterL").GetComponent(typeof(Animator));
		LetterAAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterA").GetComponent(typeof(Animator));
		LetterYAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterY").GetComponent(typeof(Animator));
		LetterHAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterH").GetComponent(typeof(Animator));
		LetterOAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterO").GetComponent(typeof(Animator));
		LetterWAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterW").GetComponent(typeof(Animator));
		LetterRAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterR").GetComponent(typeof(Animator));
		LetterRAAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterRA").GetComponent(typeof(Animator));
		LetterTAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterT").GetComponent(typeof(Animator));
		LetterEAnimator=(Animator)GameObject.FindGameObjectWithTag("LetterE").GetComponent(typeof(Animator));
		
		AudioManager=(AudioSource)GetComponent(typeof(AudioSource));
		
		SharedObject=(SharedObject)GameObject.FindGameObjectWithTag("SharedObject").GetComponent(typeof(SharedObject));
		// Must follow the lookup above; the saved flag decides whether looping clip 0 starts
		// muted.
		AudioManager.mute=!SharedObject.GameData.IsSoundOn;
		
		PlayAudio(0,true);
		LoadAdBanner();
	}
	
	private void LoadAdBanner(){
		string AdUnitID="YOUR_ADMOB_AD_UNIT_ID";
		MenuBanner=new BannerView(AdUnitID,AdSize.SmartBanner,AdPosition.Bottom);
		AdRequest MenuAdRequest = new AdRequest.Builder().Build();
		MenuBanner.LoadAd(MenuAdRequest);
	}
	
	void OnDestroy () {
		MenuBanner.Destroy();
	}
	
	// Update is called once per frame
	void Update () {
		DeltaTime+=Time.deltaTime;
		
		switch(Status){
		
		case States.IDLE:
			// Thresholds are checked from the latest down, so Play's trigger is set on every frame
			// from 0.5 to 0.75 s, How's on every frame from 0.75 to 1 s, and Rate's once at 1 s,
			// which also ends the entrance.
			if(DeltaTime>=1.0f){
				SetRateMenu("Woggle");
				DeltaTime=0.0f;
				Status=States.WOGGLE;
			}else if(DeltaTime>=0.75f){
				SetHowMenu("Woggle");
			}else if(DeltaTime>=0.5f){
				SetPlayMenu("Woggle");
			}
			break;
		
		case States.WOGGLE:
			// Nothing happens here until a press handler moves the state to DROP.
			break;
			
		case States.DROP:
			// The choice is acted on once 1 s has passed. After Rate the state goes back to IDLE
			// with the timer at 0, so the message is sent once and the entrance plays again.
			if(DeltaTime>1.0f){
				switch(SelectedMenu){
				case 0:
					Application.LoadLevel(1);
					break;
				case 1:
					Application.LoadLevel(3);
					break;
				case 2:
					UniRate.Instance.SendMessage("UniRateUserWantToRate");
					Status=States.IDLE;
					DeltaTime=0.0f;
					break;
				}
			}
			break;
		}
		
		// Escape is checked in every state, including during the DROP wait.
		if(Input.GetKeyDown(KeyCode.Escape)){
            Application.Quit();
        }

	}
	
	public void PlayMenuPressed(){
		PlayAudio(1,false);
		// Resetting the timer starts the 1 s wait that DROP counts before loading scene 1.
		Status=States.DROP;
		DeltaTime=0.0f;
		SetPlayMenu("Idle");
		SetHowMenu("Fall");
		SetRateMenu("Fall");
		SelectedMenu=0;
	}
	
	public void HowMenuPressed(){
		PlayAudio(1,false);
		Status=States.DROP;
		DeltaTime=0.0f;
		SetPlayMenu("Fall");
		SetHowMenu("Idle");
		SetRateMenu("Fall");
		SelectedMenu=1;
	}
	
	public void RateMenuPressed(){
		PlayAudio(1,false);
		Status=States.DROP;
		DeltaTime=0.0f;
		SetPlayMenu("Fall");
		SetHowMenu("Fall");
		SetRateMenu("Idle");
		SelectedMenu=2;
	}
	
	private void SetPlayMenu(string TriggerPoint){
		// All letters of a word get the same trigger so the word animates as one.
		LetterPAnimator.SetTrigger(TriggerPoint);
		LetterLAnimator.SetTrigger(TriggerPoint);
		LetterAAnimator.SetTrigger(TriggerPoint);
		LetterYAnimator.SetTrigger(TriggerPoint);
	}
	
	private void SetHowMenu(string TriggerPoint){
		LetterHAnimator.SetTrigger(TriggerPoint);
		LetterOAnimator.SetTrigger(TriggerPoint);
		LetterWAnimator.SetTrigger(TriggerPoint);
	}
	
	private void SetRateMenu(string TriggerPoint){
		LetterRAnimator.SetTrigger(TriggerPoint);
		LetterRAAnimator.SetTrigger(TriggerPoint);
		LetterTAnimator.SetTrigger(TriggerPoint);
		LetterEAnimator.SetTrigger(TriggerPoint);
	}
	
	private void PlayAudio(int ClipIndex,bool Loop){
		// The press sound replaces the looping background clip, and nothing in this class starts
		// clip 0 again afterwards.
		if(AudioManager.isPlaying){
			AudioManager.Stop();
		}
		AudioManager.clip=Clips[ClipIndex];
		AudioManager.loop=Loop;
		AudioManager.Play();
	}
}
