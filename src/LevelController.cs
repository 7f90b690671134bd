/*
 * Drives a swipeable page picker for puzzles: three button groups act as a carousel, and each is
 * labeled with a run of puzzle numbers starting at page*25+1 and marked solved or unsolved from
 * the shared game data. Touches become world-space drags that slide all groups together. On
 * release, the drag decides whether the page index moves, and Update then eases each group to its
 * slot one step per frame before accepting input again. Once sliding ends, a group pushed two
 * slots off-screen is moved to the far side and relabeled for the next or previous page. Tapping a
 * button stores the chosen puzzle number in the shared object and loads scene 2.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class LevelController : MonoBehaviour {
	/// <summary>
	/// NORMAL is the only state that reads input; the other three mean groups are still sliding,
	/// and LEFT and RIGHT also choose which wrap-around runs once the groups settle.
	/// </summary>
	private enum States { NORMAL, LEFT, CENTER, RIGHT }
	private States Status;
	
	public Button BackButton;
	public Button SoundButton;
	/// <summary>
	/// World-space x gap between adjacent slots; a group in slot n rests at x = n times this value,
	/// so with 13 slot -1 rests at -13.
	/// </summary>
	public int LevelGroupXDifference = 13;
	public Transform Level1ButtonGroup;
	public Transform Level2ButtonGroup;
	public Transform Level3ButtonGroup;
	public Button[] Level1Buttons;
	public Button[] Level2Buttons;
	public Button[] Level3Buttons;
	/// <summary>
	/// Slot of each group relative to the visible one: 0 is on screen, negative is to the left,
	/// positive to the right. A swipe shifts all three by one together.
	/// </summary>
	private int Level1GroupIndex = 0;
	private int Level2GroupIndex = 1;
	private int Level3GroupIndex = 2;
	/// <summary>
	/// Page shown in slot 0, kept between 0 and 7 by DragEnded, so the visible numbering starts at
	/// 1, 26, 51 and so on up to 176.
	/// </summary>
	private int CurrentLevelGroupIndex;
	/// <summary>
	/// These hold world x values, since every caller passes a ScreenToWorldPoint result.
	/// </summary>
	private float DragStartPositionX;
	private float PrevDragX;
	private bool HasDragStarted;
	private AudioSource AudioManager;
	public AudioClip[] Clips;
	/// <summary>
	/// Set on each frame by NormalizeButtonGroups; the animating states wait until all three are
	/// true.
	/// </summary>
	private bool IsLevel1Normalized;
	private bool IsLevel2Normalized;
	private bool IsLevel3Normalized;
	public Sprite MuteSprite;
	public Sprite SoundSprite;
	public Sprite SolvedPuzzleCoinSprite;
	public Sprite UnSolvedPuzzleCoinSprite;
	private SharedObject SharedObject;
	private BannerView LevelBanner;
	
	// Use this for initialization
	void Start () {
		// Must run before SetLevelGroupValues below, which reads the solved list through this
		// reference.
		SharedObject=(SharedObject)GameObject.FindGameObjectWithTag("SharedObject").GetComponent(typeof(SharedObject));
		
		CurrentLevelGroupIndex=0;
		SetLevelGroupPosition(Level1ButtonGroup,0);
		SetLevelGroupPosition(Level2ButtonGroup,1);
		SetLevelGroupPosition(Level3ButtonGroup,2);
		
		// With page 0 the three groups start their numbering at 1, 26 and 51.
		SetLevelGroupValues(Level1Buttons,(CurrentLevelGroupIndex*25)+1);
		SetLevelGroupValues(Level2Buttons,((CurrentLevelGroupIndex+1)*25)+1);
		SetLevelGroupValues(Level3Buttons,((CurrentLevelGroupIndex+2)*25)+1);
		
		AudioManager=(AudioSource)GetComponent(typeof(AudioSource));
		AudioManager.mute=!SharedObject.GameData.IsSoundOn;
		SetVolumeButton();
		
		Status=States.NORMAL;
		
		// Clip 0 loops as background sound; clip 1 is the one-shot played when a level is tapped.
		PlayAudio(0,true);
		LoadAdBanner();
	}
	
	private void LoadAdBanner(){
		string AdUnitID="YOUR_ADMOB_AD_UNIT_ID";
		LevelBanner=new BannerView(AdUnitID,AdSize.SmartBanner,AdPosition.Bottom);
		AdRequest LevelAdRequest = new AdRequest.Builder().Build();
		LevelBanner.LoadAd(LevelAdRequest);
	}
	
	void OnDestroy () {
		// Releases the banner created in LoadAdBanner during Start.
		LevelBanner.Destroy();
	}
	
	private void NormalizeButtonGroups(){
		// Each call moves every group up to 0.5 units toward its slot's resting x, and it runs
		// once per frame, so the slide speed depends on frame rate.
		IsLevel1Normalized=NormalizeAButtonGroup(Level1ButtonGroup,Level1GroupIndex*LevelGroupXDifference,0.5f);
		IsLevel2Normalized=NormalizeAButtonGroup(Level2ButtonGroup,Level2GroupIndex*LevelGroupXDifference,0.5f);
		IsLevel3Normalized=NormalizeAButtonGroup(Level3ButtonGroup,Level3GroupIndex*LevelGroupXDifference,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		switch(Status){
		
		case States.CENTER:
			NormalizeButtonGroups();
			
			if(IsLevel1Normalized && IsLevel2Normalized && IsLevel3Normalized){
				Status=States.NORMAL;
			}
			
			break;
		
		case States.LEFT:
			NormalizeButtonGroups();
			
			if(IsLevel1Normalized && IsLevel2Normalized && IsLevel3Normalized){
				
				// After a left swipe, the group now at slot -2 moves to slot 1 and is relabeled
				// for the page after the current one; this is skipped on page 7, which has no next
				// page. Example: from slots 0,1,2, two left swipes give -2,-1,0 with page 2
				// current, so the first group jumps to slot 1 showing numbers from 76.
				if(CurrentLevelGroupIndex<7){
					if(Level1GroupIndex==-2){
						Level1GroupIndex=1;
						SetLevelGroupValues(Level1Buttons,((CurrentLevelGroupIndex+1)*25)+1);
						SetLevelGroupPosition(Level1ButtonGroup,Level1GroupIndex);
					}
					
					if(Level2GroupIndex==-2){
						Level2GroupIndex=1;
						SetLevelGroupValues(Level2Buttons,((CurrentLevelGroupIndex+1)*25)+1);
						SetLevelGroupPosition(Level2ButtonGroup,Level2GroupIndex);
					}
					
					if(Level3GroupIndex==-2){
						Level3GroupIndex=1;
						SetLevelGroupValues(Level3Buttons,((CurrentLevelGroupIndex+1)*25)+1);
						SetLevelGroupPosition(Level3ButtonGroup,Level3GroupIndex);
					}
				}
				
				Status=States.NORMAL;
			}
			
			break;
		
		case States.RIGHT:
			NormalizeButtonGroups();
			
			if(IsLevel1Normalized && IsLevel2Normalized && IsLevel3Normalized){
				// Mirror of the left case: a group at slot 2 moves to slot -1 with the page before
				// the current one, unless the current page is 0.
				if(CurrentLevelGroupIndex>0){
					if(Level1GroupIndex==2){
						Level1GroupIndex=-1;
						SetLevelGroupValues(Level1Buttons,((CurrentLevelGroupIndex-1)*25)+1);
						SetLevelGroupPosition(Level1ButtonGroup,Level1GroupIndex);
					}
					
					if(Level2GroupIndex==2){
						Level2GroupIndex=-1;
						SetLevelGroupValues(Level2Buttons,((CurrentLevelGroupIndex-1)*25)+1);
						SetLevelGroupPosition(Level2ButtonGroup,Level2GroupIndex);
					}
					
					if(Level3GroupIndex==2){
						Level3GroupIndex=-1;
						SetLevelGroupValues(Level3Buttons,((CurrentLevelGroupIndex-1)*25)+1);
						SetLevelGroupPosition(Level3ButtonGroup,Level3GroupIndex);
					}
				}
				Status=States.NORMAL;
			}
			
			break;
			
		case States.NORMAL:
			// Input is read only here, so touches made while the groups are sliding are ignored.
			ProcessPlatformInputs();
			break;
		}
	}
	
	/// <summary>
	/// Mouse form of ProcessPlatformInputs, mapping the Fire1 button to the same three drag calls.
	/// </summary>
	private void ProcessUnityEditorInputs(){
		if(Input.GetButtonDown("Fire1")){
			DragStarted(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
		
		if(Input.GetButton("Fire1")){
			Dragged(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
		
		if(Input.GetButtonUp("Fire1")){
			DragEnded(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}

	private void ProcessPlatformInputs(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape goes to scene 0, the same scene BackButtonPressed loads.
			Application.LoadLevel(0);
		}

		// Only the first touch is tracked, and a resting finger makes no call, so Dragged runs
		// only on frames where the finger moves.
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Began){
				DragStarted(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
			}

			if(Input.GetTouch(0).phase==TouchPhase.Moved){
				Dragged(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
			}
			
			if(Input.GetTouch(0).phase==TouchPhase.Ended){
				DragEnded(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
			}
		}
	}
	
	private bool NormalizeAButtonGroup(Transform ButtonGroup, float TargetPosition, float NormalizeXBy){

		// Within one step of the target, the group snaps onto it, so the comparisons below find it
		// equal and report done. Example with target 13: x 12.3 steps to 12.8 and returns false;
		// on the next frame the 0.2 gap snaps it to 13 and it returns true.
		if(Mathf.Abs(ButtonGroup.position.x-TargetPosition)<=NormalizeXBy){
			MoveAnObjectOnXBy(ButtonGroup,TargetPosition-ButtonGroup.position.x);
		}

		if(ButtonGroup.position.x>TargetPosition){
			MoveAnObjectOnXBy(ButtonGroup,-NormalizeXBy);
		}else if(ButtonGroup.position.x<TargetPosition){
			MoveAnObjectOnXBy(ButtonGroup,NormalizeXBy);
		}else{
			return true;
		}
		
		return false;
	}
	
	private void DragStarted(Vector3 ScreenPosition){
		DragStartPositionX=ScreenPosition.x;
		PrevDragX=ScreenPosition.x;
		HasDragStarted=true;
	}
	
	private void DragEnded(Vector3 ScreenPosition){
		if(HasDragStarted){
			// A release more than 2 world units from the start counts as a swipe, and a shorter
			// drag only snaps the groups back. Moving right shows the previous page and moving
			// left shows the next; a swipe past page 0 or page 7 also just snaps back.
			if(Mathf.Abs(ScreenPosition.x-DragStartPositionX)>2){
				if(ScreenPosition.x>DragStartPositionX){
					//Right
					if(CurrentLevelGroupIndex>0){
						CurrentLevelGroupIndex--;
						Level1GroupIndex++;
						Level2GroupIndex++;
						Level3GroupIndex++;
						Status=States.RIGHT;
					}else{
						Status=States.CENTER;
					}
				}else{
					//Left
					if(CurrentLevelGroupIndex<7){
						CurrentLevelGroupIndex++;
						Level1GroupIndex--;
						Level2GroupIndex--;
						Level3GroupIndex--;
						Status=States.LEFT;
					}else{
						Status=States.CENTER;
					}
				}
			}else{
				Status=States.CENTER;
			}
			HasDragStarted=false;
		}
	}
	
	private void Dragged(Vector3 ScreenPosition){
		if(HasDragStarted){
			// Moves by the change since the previous call, not since the start, so the steps add
			// up to the finger's total travel.
			MoveObjectsOnXBy(ScreenPosition.x-PrevDragX);
			PrevDragX=ScreenPosition.x;
		}
	}
	
	private void MoveAnObjectOnXBy(Transform ButtonGroup,float ByX){
		ButtonGroup.position=new Vector3(ButtonGroup.position.x+ByX,ButtonGroup.position.y,ButtonGroup.position.z);
	}
	
	private void MoveObjectsOnXBy(float ByX){
		Level1ButtonGroup.position=new Vector3(Level1ButtonGroup.position.x+ByX,Level1ButtonGroup.position.y,Level1ButtonGroup.position.z);
		Level2ButtonGroup.position=new Vector3(Level2ButtonGroup.position.x+ByX,Level2ButtonGroup.position.y,Level2ButtonGroup.position.z);
		Level3ButtonGroup.position=new Vector3(Level3ButtonGroup.position.x+ByX,Level3ButtonGroup.position.y,Level3ButtonGroup.position.z);
	}
	
	private void SetObjectsToXBy(float ByX){
		Level1ButtonGroup.position=new Vector3(ByX,Level1ButtonGroup.position.y,Level1ButtonGroup.position.z);
		Level2ButtonGroup.position=new Vector3(ByX,Level2ButtonGroup.position.y,Level2ButtonGroup.position.z);
		Level3ButtonGroup.position=new Vector3(ByX,Level3ButtonGroup.position.y,Level3ButtonGroup.position.z);
	}
	
	private void SetLevelGroupPosition(Transform LevelGroup,int PositionIndex){
		// Places a group directly at its slot's resting x and also sets y and z to 0.
		LevelGroup.position=new Vector3(LevelGroupXDifference*PositionIndex,0,0);
	}
	
	private void SetLevelGroupValues(Button[] LevelGroup,int StartIndex){
		foreach(Button PuzzleToggle in LevelGroup){
			((Text)PuzzleToggle.GetComponentInChildren(typeof(Text))).text=StartIndex+string.Empty;
			if(SharedObject.GameData.SolvedPuzzles.Contains(StartIndex)){
				((Image)PuzzleToggle.GetComponent(typeof(Image))).sprite=SolvedPuzzleCoinSprite;
			}else{
				((Image)PuzzleToggle.GetComponent(typeof(Image))).sprite=UnSolvedPuzzleCoinSprite;
			}
			StartIndex++;
		}
	}
	
	public void BackButtonPressed(){
		Application.LoadLevel(0);
	}
	
	public void VolumeButtonPressed(){
		AudioManager.mute=!AudioManager.mute;
		SharedObject.SetMusicOn(!AudioManager.mute);
		SetVolumeButton();
	}
	
	private void SetVolumeButton(){
		if(AudioManager.mute){
			((Image)SoundButton.GetComponent(typeof(Image))).sprite=MuteSprite;
		}else{
			((Image)SoundButton.GetComponent(typeof(Image))).sprite=SoundSprite;
		}
	}
	
	private void PlayAudio(int ClipIndex,bool Loop){
		// Stopping first lets the new clip replace the current one on this single source.
		if(AudioManager.isPlaying){
			AudioManager.Stop();
		}
		AudioManager.clip=Clips[ClipIndex];
		AudioManager.loop=Loop;
		AudioManager.Play();
	}

	public void Level1ButtonClicked(Button TargetButton){
		LevelButtonClicked(Level1Buttons,TargetButton);
	}
	
	public void Level2ButtonClicked(Button TargetButton){
		LevelButtonClicked(Level2Buttons,TargetButton);
	}
	
	public void Level3ButtonClicked(Button TargetButton){
		LevelButtonClicked(Level3Buttons,TargetButton);
	}

	private void LevelButtonClicked(Button[] LevelButtons,Button TargetButton){
		// PuzzleNo ends as the 1-based position of TargetButton in the array; if the button is
		// absent, the loop runs out and leaves the array length.
		int PuzzleNo=0;
		foreach(Button LevelButton in LevelButtons){
			PuzzleNo++;
			if(LevelButton==TargetButton){
				break;
			}
		}
		// The page is always CurrentLevelGroupIndex, whichever array the button came from.
		// Example: page 2 and the third button give 2*25+3 = 53.
		SharedObject.PuzzleIndex=(CurrentLevelGroupIndex*25)+PuzzleNo;
		PlayAudio(1,false);
		Application.LoadLevel(2);
	}
}
