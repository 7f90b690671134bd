/*
 * Runs one puzzle screen. Start reads the current puzzle from the tagged SharedObject, lays its
 * pieces out in a rest area and starts loading a banner and an interstitial ad. A small state
 * machine drives play. A touch-down in WAITING picks up a piece and moves to DRAGGED. Update then
 * feeds finger moves to Dragged, which shifts the piece, projects it onto a board cell and shows
 * or hides its shadow. On touch-up the piece either snaps to that cell or tweens back. When every
 * piece is on the board the state becomes PUZZLE_SOLVED, and about a second later the next puzzle
 * is laid out.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Update does nothing in PLACING or WAITING, and WAITING is the only state in which a piece
	/// can be picked up.
	/// </summary>
	private enum States: int{ WAITING, DRAGGED, PLACING, PUZZLE_SOLVED };

	private States Status;
	public float BoardCellSize = 1.8f;
	public float ShapeInitialScale = 0.33f;
	public float ShapeFinalScale = 0.9f;
	public int BoardWidthInCells = 5;
	public int BoardHeightInCells = 5;
	public Button BackButton;
	public Button SoundButton;
	public Sprite MuteSprite;
	public Sprite SoundSprite;
	public Text PuzzleTitleText;
	public Image PuzzleLockImage;
	public Sprite PuzzleLockSprite;
	public Sprite PuzzleOpenedSprite;
	private AudioSource AudioManager;
	public AudioClip[] Clips;

	private SharedObject SharedObject;

	public Transform[] PuzzleShapePrefabs;
	public Transform[] PuzzleShadowPrefabs;

	private Vector2 InitialShapesRestOrigin = new Vector2(-4.2f, 3.8f);
	private List<PuzzleShape> PuzzleShapes;
	private float InitialShapeCellSize = 0.6f;
	private PuzzleShape DraggedPuzzleShape;
	private Vector3 PrevDragPosition;
	private Rect BoardRect;
    /// <summary>
    /// Row-major index of the board cell under the dragged piece, or -1 when it is off the board.
    /// </summary>
    private int ProjectedBoardCellIndex;
    /// <summary>
    /// Dragged compares this with the new cell so the clash check and shadow update run only when
    /// the cell changes.
    /// </summary>
    private int PrevProjectedBoardCellIndex;
    private float deltaTime;
    /// <summary>
    /// Set only when an interstitial is closed; after that, Back and Escape leave without showing
    /// another ad.
    /// </summary>
    private bool HasAdShown;
    private InterstitialAd AdView;
    private BannerView bannerView;
	
	void Start () {
		PuzzleShapes = new List<PuzzleShape>();

		// Needs a GameObject tagged "SharedObject" that carries a SharedObject component; it
		// supplies the puzzle index, layouts, solved flags and the sound setting.
		SharedObject = (SharedObject) GameObject.FindGameObjectWithTag("SharedObject").GetComponent(typeof(SharedObject));

        // The board's origin is this object's position; with the defaults it is 5 × 1.8 = 9 units
        // wide and high.
        BoardRect = new Rect (transform.position.x, transform.position.y, BoardWidthInCells * BoardCellSize, BoardHeightInCells * BoardCellSize);

		AudioManager = (AudioSource)GetComponent(typeof(AudioSource));
		AudioManager.mute = !SharedObject.GameData.IsSoundOn;
        RequestInterstitials("YOUR_INTERSTITIAL_AD_UNIT_ID");
		// Must follow the mute assignment, since the button sprite is chosen from
		// AudioManager.mute.
		SetVolumeButton();
		SetPuzzleOnBoard();
        LoadAdBanner();
	}

    private void LoadAdBanner(){


        string adBannerId = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(adBannerId, AdSize.SmartBanner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

    }

    void OnDestroy()
    {
        bannerView.Destroy();
    }

    
    private void RequestInterstitials(string adunitId)
    {
        // Initialize an InterstitialAd.
        AdView = new InterstitialAd(adunitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        AdView.LoadAd(request);
        AdView.AdClosed += HandleAdClosed;
    }

    public void HandleAdClosed(object Sender, EventArgs Args)
    {
        HasAdShown = true;
    }
	
	// Update is called once per frame
	void Update () {
		switch (Status) {
		case States.DRAGGED:
			ProcessPlatformInputs();
			break;
		case States.PLACING:
				
			break;
		case States.PUZZLE_SOLVED:
                // Accumulates frame time after a solve; once past one second it resets and lays
                // out the next puzzle.
                deltaTime += Time.deltaTime;

                if (deltaTime > 1)
                {
                    deltaTime = 0.0f;
                    // PuzzleSolved has already advanced SharedObject.PuzzleIndex, so clearing and
                    // refilling here shows the following puzzle.
                    ClearBoard();
                    SetPuzzleOnBoard();

                    if (AdView.IsLoaded())
                    {
                        AdView.Show();
                    }
                }
			break;
		case States.WAITING:

			break;
		}

        // Escape follows the same rule as BackButtonPressed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HasAdShown)
            {
                Application.LoadLevel(1);
            }else if (AdView.IsLoaded()){
                AdView.Show();    
            }else{
                Application.LoadLevel(1);
            }
        }
	}

	
	/// <summary>
	/// Mouse counterpart of ProcessPlatformInputs: while Fire1 is held, it passes the cursor's
	/// world position to Dragged.
	/// </summary>
	private void ProcessUnityEditorInputs(){
		if (Input.GetButton("Fire1"))
            Dragged(Camera.main.ScreenToWorldPoint(Input.mousePosition));
	}
	
	private void ProcessPlatformInputs(){
		if (Input.touchCount > 0){
			// Only the first touch is read, and only in its Moved phase; stationary frames leave
			// PrevDragPosition at the last moved point.
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
				Dragged(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
		}
	}

    private void ClearBoard()
    {
        foreach (PuzzleShape puzzleShape in PuzzleShapes)
        {
            // The shadow is a separately instantiated object, so it has to be destroyed on its
            // own.
            Destroy(puzzleShape.Shadow);
            Destroy(puzzleShape.gameObject);
        }
        // Emptying the list keeps the clash and solved checks limited to the next puzzle's pieces.
        PuzzleShapes.Clear();
    }

    private void SetPuzzleOnBoard()
    {
        PuzzleTitleText.text = "PUZZLE " + SharedObject.PuzzleIndex;

        if (SharedObject.HasPuzzleSolved(SharedObject.PuzzleIndex))
            PuzzleLockImage.sprite = PuzzleOpenedSprite;
        else PuzzleLockImage.sprite = PuzzleLockSprite;

        string PuzzleLayout = SharedObject.GetPuzzle(SharedObject.PuzzleIndex);
        // The layout is a comma-separated list of prefab indices; each index selects both the
        // shape prefab and its shadow prefab, and int.Parse throws on a non-number.
        string[] shapePieces = PuzzleLayout.Split(',');
        int PlaceX = 0;
        int PlaceY = 0;

        foreach (string pieceIndex in shapePieces)
        {
            PuzzleShape puzzleShape = AddPuzzlePiece(int.Parse(pieceIndex), PlaceX, PlaceY);
            puzzleShape.Shadow = GameObject.Instantiate(PuzzleShadowPrefabs[int.Parse(pieceIndex)], Vector3.zero, Quaternion.identity).gameObject;
            puzzleShape.Shadow.transform.localScale = new Vector3(ShapeFinalScale, ShapeFinalScale, ShapeFinalScale);
            puzzleShape.HideShadow();
            // Each piece advances the slot by its width plus 2. With widths of 3, pieces sit at 0,
            // 5, 10 and 15, after which PlaceX becomes 20 > 16 and the fifth piece wraps to (0,
            // 1).
            PlaceX += puzzleShape.WidthInCells + 2;
            if (PlaceX > 16)
            {
                PlaceX = 0;
                PlaceY = 1;
            }
        }

        Status = States.WAITING;
    }

	private PuzzleShape AddPuzzlePiece(int PieceIndex, int PlaceX, int PlaceY){
		PuzzleShape puzzleShape = (PuzzleShape)GameObject.Instantiate(PuzzleShapePrefabs[PieceIndex], Vector3.zero, Quaternion.identity).GetComponent(typeof(PuzzleShape));
		// Rows are four slots tall. For example, PlaceX 5 and PlaceY 1 give (-4.2 + 3.0, 3.8 +
		// 2.4) = (-1.2, 6.2).
		puzzleShape.transform.position = new Vector3(InitialShapesRestOrigin.x + PlaceX * InitialShapeCellSize, InitialShapesRestOrigin.y + PlaceY * InitialShapeCellSize * 4.0f, 0.0f);
		puzzleShape.transform.localScale = Vector3.one * ShapeInitialScale;
		// Kept so a rejected drop can tween the piece back to its rest slot.
		puzzleShape.InitialPosition = puzzleShape.transform.localPosition;
		PuzzleShapes.Add(puzzleShape);
		return puzzleShape;
	}
	
	private void PuzzleSolved(){
        Status = States.PUZZLE_SOLVED;
		PlayAudio(1);
		PuzzleLockImage.sprite = PuzzleOpenedSprite;
		
		// The puzzle is marked solved before the index advances, and index 201 wraps back to 1.
		SharedObject.SetSolvedPuzzleIndex(SharedObject.PuzzleIndex);
		SharedObject.PuzzleIndex ++ ;
		if (SharedObject.PuzzleIndex > 200)
			SharedObject.PuzzleIndex = 1;
	}
	
	private bool CheckIfDraggedPuzzleIsClashingOnTheBoard(){
		bool result = false;
		
		// The column is the index % width and the row is the index / width. On the 5-wide board,
		// index 13 is column 3, row 2, so a 2-wide piece fits (3 + 2 = 5) but a 3-wide one does
		// not. An off-board or overflowing position counts as a clash.
		if(ProjectedBoardCellIndex > -1 &&
           ProjectedBoardCellIndex % BoardWidthInCells + DraggedPuzzleShape.WidthInCells <= BoardWidthInCells &&
           ProjectedBoardCellIndex / BoardWidthInCells + DraggedPuzzleShape.HeightInCells <= BoardHeightInCells){
			
			// Fills DraggedPuzzleShape.ShapeInBoardCells for this cell, which each other piece's
			// IsClashing then reads.
			DraggedPuzzleShape.LoadShapeInBoardCells(ProjectedBoardCellIndex);
			
			foreach(PuzzleShape puzzleShape in PuzzleShapes){
				if (puzzleShape != DraggedPuzzleShape && puzzleShape.IsClashing(DraggedPuzzleShape.ShapeInBoardCells)){
					result = true;
					break;
				}
			}
		}else result = true;
		
		return result;
	}

	/// <summary>
	/// A piece is picked up only while the board waits, and grows to board size while it is dragged.
	/// </summary>
	public void PuzzleShapeTouchedDown(PuzzleShape PuzzleShape){
		if (Status == States.WAITING){
			DraggedPuzzleShape = PuzzleShape;
			PrevDragPosition = GetMousePointer();
			// No cell yet, so the shadow shows at the first cell the piece projects to.
			PrevProjectedBoardCellIndex = -1;
			LeanTween.scale(DraggedPuzzleShape.gameObject, new Vector3(ShapeFinalScale, ShapeFinalScale, ShapeFinalScale), 0.2f);
			Status = States.DRAGGED;
		}
	}

	public void PuzzleShapeTouchedUp(PuzzleShape PuzzleShape){
		// Uses the ProjectedBoardCellIndex left by the last Dragged call.
		if (CheckIfDraggedPuzzleIsClashingOnTheBoard()){
			LeanTween.moveLocal(DraggedPuzzleShape.gameObject, DraggedPuzzleShape.InitialPosition, 0.2f);
			LeanTween.scale(DraggedPuzzleShape.gameObject,new Vector3(ShapeInitialScale, ShapeInitialScale, ShapeInitialScale) , 0.2f);
			DraggedPuzzleShape.TakenOutOfTheBoard();
		}else{
			LeanTween.moveLocal(DraggedPuzzleShape.gameObject, DraggedPuzzleShape.GetShapePositionOnBoardFor(ProjectedBoardCellIndex), 0.1f);
			DraggedPuzzleShape.DroppedOnTheBoard(ProjectedBoardCellIndex);
            PlayAudio(0);
		}
		DraggedPuzzleShape.HideShadow();
		DraggedPuzzleShape = null;
		// Runs after every release, including rejected ones.
		if (CheckIfPuzzleIsSolved()){
			PuzzleSolved();
		}else{
			Status = States.WAITING;
		}
	}

	private bool CheckIfPuzzleIsSolved(){
		// An empty piece list counts as solved.
		bool result = true;
		foreach(PuzzleShape puzzleShape in PuzzleShapes){
			if (!puzzleShape.IsDroppedOnTheBoard()){
				result = false;
				break;
			}
		}
		return result;
	}

	
	private void Dragged(Vector3 ScreenPosition){
		if (Status == States.DRAGGED){
			// The piece moves by the finger's delta rather than jumping to it, so it keeps its
			// offset from the finger.
			MoveAnObject(DraggedPuzzleShape.transform, ScreenPosition.x - PrevDragPosition.x, ScreenPosition.y - PrevDragPosition.y);

            // Offsets the piece position by half its size in board units. A 2×2 piece at (3.0,
            // 2.0) probes (1.2, 0.2).
            ProjectedBoardCellIndex = GetBoardCellIndex(new Vector3(DraggedPuzzleShape.transform.position.x - DraggedPuzzleShape.WidthInCells * BoardCellSize *0.5f,
                                                                    DraggedPuzzleShape.transform.position.y - DraggedPuzzleShape.HeightInCells * BoardCellSize *0.5f,
                                                                    0.0f));

			if (ProjectedBoardCellIndex < 0){		
				DraggedPuzzleShape.HideShadow();
            }else if (ProjectedBoardCellIndex != PrevProjectedBoardCellIndex){
                if (CheckIfDraggedPuzzleIsClashingOnTheBoard()){
					DraggedPuzzleShape.HideShadow();
				}else{
					DraggedPuzzleShape.DisplayShadowAt(ProjectedBoardCellIndex);
				}

            }
            PrevProjectedBoardCellIndex = ProjectedBoardCellIndex;
			PrevDragPosition = ScreenPosition;
		}
	}
	
	private Vector3 GetMousePointer(){
		Vector3 result = Vector3.zero;
		if (Input.touchCount > 0){
			result = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		}
		return result;
	}
	
	private int GetBoardCellIndex(Vector3 ScreenPosition){
		// Rect.Contains includes the minimum edges and excludes the maximum ones, so the offsets
		// are non-negative and each cell value stays below the board size.
		if (BoardRect.Contains(ScreenPosition)){
			
			int CellX = (int)((ScreenPosition.x - transform.position.x)/BoardCellSize);
			int CellY = (int)((ScreenPosition.y - transform.position.y)/BoardCellSize);
			// With the board at (0, 0), the point (4.0, 2.0) gives CellX 2 and CellY 1, so the
			// index is 1 × 5 + 2 = 7.
			return CellY * BoardWidthInCells + CellX;
		}
		return -1;
	}

	private void MoveAnObject(Transform PuzzleShape, float ByX, float ByY){
		PuzzleShape.position = new Vector3(PuzzleShape.position.x + ByX, PuzzleShape.position.y + ByY, PuzzleShape.position.z);
		
	}



	/// <summary>
	/// Before any interstitial has closed, a loaded one is shown instead of leaving; otherwise
	/// scene 1 is loaded.
	/// </summary>
	public void BackButtonPressed(){
        if (HasAdShown){
            Application.LoadLevel(1);
        }else if (AdView.IsLoaded()){
            AdView.Show();    
        }else{
            Application.LoadLevel(1);
        }
	}

	public void VolumeButtonPressed(){
		AudioManager.mute = !AudioManager.mute;
		// The setting is saved as the inverse of mute.
		SharedObject.SetMusicOn(!AudioManager.mute);
		SetVolumeButton();

	}

	private void SetVolumeButton(){
		if (AudioManager.mute){
			((Image)SoundButton.GetComponent(typeof(Image))).sprite = MuteSprite;
		}else{
			((Image)SoundButton.GetComponent(typeof(Image))).sprite = SoundSprite;
		}
	}

	private void PlayAudio(int ClipIndex){
			// Clip 0 plays on a successful drop and clip 1 on a solve.
			AudioManager.clip = Clips[ClipIndex];
			AudioManager.Play();
	}

}
