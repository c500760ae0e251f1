/*
 * Runs each scene through one per-frame component that branches on the loaded scene index. Scene 0
 * hands straight off to the menu scene 1, scene 2 runs the intro, and scene 4 is the main
 * gameplay. Start restores saved preferences and sets up the scene's systems. Update enforces
 * resolution and aspect, advances game time, combat and the commander, and routes hotkeys and
 * mouse input; LateUpdate then updates the battleship after every other Update. Mouse input picks
 * the single frontmost collider under the cursor by sprite sorting and forwards click and hover
 * messages to it by SendMessage, which objects such as crew members handle.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Globals;
using ResourceLoadingScreen;
using LevelLoading;
using IntroGameSystem;
using EventGameSystem;
using CrewMembers;
using Tutorials;
using Sound;
using RoomsControls;
using Player;
using shipSelection;
using SectorSystem;

public class __mainGame : MonoBehaviour {

    #region Fields
    /// <summary>
    /// Last object sent OnLeftClick; it is set only when a left click hits a collider.
    /// </summary>
    private GameObject leftClickedObject;
    /// <summary>
    /// Last object sent OnRightClick; it is set only when a right click hits a collider.
    /// </summary>
    private GameObject rightClickedObject;
    /// <summary>
    /// Object most recently sent OnMouseHover. It is not cleared when the cursor leaves, so
    /// OnMouseOut goes to it again on every later frame with nothing under the cursor.
    /// </summary>
    private GameObject hoveredObject;
    private GetFrontmostRaycastHitResult frontmostRaycastHit;
    /// <summary>
    /// Scratch reference that GetFrontmostRaycastHit reuses for each hit's renderer.
    /// </summary>
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Width-to-height ratio forced onto the main camera every frame; 1.6 is 16:10, for example
    /// 1440 by 900.
    /// </summary>
    private float targetRatio = 1.6f;
    #endregion

    #region Methods

    void Awake()
    {
        // Runs before Start, so the 60 frames per second target is in place as soon as this scene
        // starts.
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        // A saved index into widthResolutions and heightResolutions overrides the default; Update
        // then applies it every frame.
        GlobalVariables.resolutionSetting = PlayerPrefs.HasKey("ResolutionSetting") ? PlayerPrefs.GetInt("ResolutionSetting") : GlobalVariables.resolutionSetting;
        // Resources load only while GlobalVariables.menuClick is null; once it is set, later
        // scenes skip the load.
        if (GlobalVariables.menuClick == null) { ResourceLoader.LoadResources(); }

        if (Application.loadedLevel == 0)
        {
            // Scene 0 only reads full-screen mode, which is false if it was never saved, and then
            // loads the menu scene 1 at once.
            GlobalVariables.FullScreenMode = PlayerPrefs.HasKey("FullScreenMode") ? Convert.ToBoolean(PlayerPrefs.GetInt("FullScreenMode")) : false;
            LoadLevel.LoadLevelId(1);  //Menu
        }
        if (Application.loadedLevel == 1)
        { //Menu

            // Each saved preference overrides its global only if its key exists; otherwise the
            // current value stays. Booleans are stored as ints, where any non-zero value reads as
            // true.
            GlobalVariables.musicVolume = PlayerPrefs.HasKey("MusicVolume") ? PlayerPrefs.GetFloat("MusicVolume") : GlobalVariables.musicVolume;
            GlobalVariables.cameraSensitivity = PlayerPrefs.HasKey("CameraSensitivity") ? PlayerPrefs.GetFloat("CameraSensitivity") : GlobalVariables.cameraSensitivity;
            GlobalVariables.sfxVolume = PlayerPrefs.HasKey("SfxVolume") ? PlayerPrefs.GetFloat("SfxVolume") : GlobalVariables.sfxVolume;
            GlobalVariables.ambianceVolume = PlayerPrefs.HasKey("AmbianceVolume") ? PlayerPrefs.GetFloat("AmbianceVolume") : GlobalVariables.ambianceVolume;
            GlobalVariables.autoSaveEnabled = PlayerPrefs.HasKey("AutoSaveEnabled") ? Convert.ToBoolean(PlayerPrefs.GetInt("AutoSaveEnabled")) : GlobalVariables.autoSaveEnabled;
            GlobalVariables.screenShakeEnabled = PlayerPrefs.HasKey("ScreenShakeEnabled") ? Convert.ToBoolean(PlayerPrefs.GetInt("ScreenShakeEnabled")) : GlobalVariables.screenShakeEnabled;
            GlobalVariables.FullScreenMode = PlayerPrefs.HasKey("FullScreenMode") ? Convert.ToBoolean(PlayerPrefs.GetInt("FullScreenMode")) : GlobalVariables.FullScreenMode;
            GlobalVariables.PushCameraEnabled = PlayerPrefs.HasKey("PushCameraMode") ? Convert.ToBoolean(PlayerPrefs.GetInt("PushCameraMode")) : GlobalVariables.PushCameraEnabled;


        }
        else if (Application.loadedLevel == 2)
        { //Intro
            Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom = 4;
            IntroManager.StartIntro();

            // A skipped intro with tutorials on marks the memory-sync objective done and moves
            // straight to the ship-selection tutorial.
            if (GlobalVariables.IntroSkipped && GlobalVariables.tutorialEnabled)
            {
                TutorialManager.CompleteTutorialObjective(TutorialObjectives.MemorySync);
                TutorialManager.StartTutorial(TutorialTypes.ShipSelection);
            }

        }
        else if (Application.loadedLevel == 4)
        { //Main gameplay

            Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom = 3;
            // The ship picked in ship selection becomes the commander's ship, and its sprite is
            // loaded from the same index. The number of extra recruits depends on the commander's
            // level.
            Commander.setCommanderShip(battleships.gameShips[ship_Selection.selectedShip]);
            CompleteCrew.AddAdditionalRecruits(Commander.commanderLevel);
            battleships.LoadBattleshipSprite(false, ship_Selection.selectedShip);

            // A requested save load skips the movement tutorial; the load itself runs in Update.
            if (!Commander.RequestedGameLoad)
            {
                TutorialManager.StartTutorial(TutorialTypes.MovementControls);
            }
            Combat.CombatManager.InitializeCombatManager();
            EventManager.LoadEvents();
            CompleteCrew.placeInitialTestCrew();
            // Fixed starting camera view, set before the map is initialized with 0 and the
            // commander ship is placed.
            Camera.main.transform.position = new Vector3(3.26f,-3.5f,-10);
            Camera.main.orthographicSize = 4;
            Map.map.initializeMap(0);
            Commander.setCommanderShipLocation();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Re-applies the chosen resolution and full-screen mode whenever the window differs in
        // size or in mode, so a change to resolutionSetting or FullScreenMode takes effect on the
        // next frame.
        if ((Screen.width != GlobalVariables.widthResolutions[GlobalVariables.resolutionSetting]) || (Screen.height != GlobalVariables.heightResolutions[GlobalVariables.resolutionSetting]))
        {
                Screen.SetResolution(GlobalVariables.widthResolutions[GlobalVariables.resolutionSetting], GlobalVariables.heightResolutions[GlobalVariables.resolutionSetting], GlobalVariables.FullScreenMode);
        }
        else if (Screen.fullScreen != GlobalVariables.FullScreenMode)
        {
            Screen.SetResolution(GlobalVariables.widthResolutions[GlobalVariables.resolutionSetting], GlobalVariables.heightResolutions[GlobalVariables.resolutionSetting], GlobalVariables.FullScreenMode);
        }
        Camera.main.aspect = targetRatio;


        music.adjustVolume();

        // The intro view is pinned every frame: a fixed camera spot and size, and Earth reset
        // through SectorManager.
        if (Application.loadedLevel == 2) {
            Camera.main.transform.position = new Vector3(0.78f, 1.37f, -2);
            Camera.main.orthographicSize = 3.5f;
            SectorManager.ResetEarth();
        }
        if (Application.loadedLevel == 4)
        {
            // A pending load runs only once, because the flag is cleared right after LoadGame.
            if(Commander.RequestedGameLoad)
            {
                GameObject.Find("LoadGameCanvas").GetComponent<LoadGameScript>().SetOffSet();
                GameObject.Find("LoadGameCanvas").GetComponent<LoadGameScript>().LoadGame(true);
                Commander.RequestedGameLoad = false;
            }
            // Both the game clock and the combat clock get the raw frame time every frame.
            time.gameTime.UpdateTime(Time.deltaTime);
            time.gameTime.UpdateCombatTime(Time.deltaTime);

            // Combat logic ticks only while a combat exists and reports itself active.
            if ( Combat.CombatManager.CurrentCombat != null && Combat.CombatManager.CurrentCombat.IsCombatActive() ){
                Combat.CombatManager.Update();
            }
            Commander.commanderUpdate(Time.deltaTime);


            // Hotkeys work only in gameplay; mouse handling and screen shake below run in every
            // scene.
            CheckHotKeys();
        }
        MouseControls();
        Player.commander_controls.ShakeSystemUpdate();

    }
    public void LateUpdate()
    {
        if (Application.loadedLevel == 4)
        {
            // LateUpdate runs after every Update of the frame, so the battleship update sees the
            // state those Updates left.
            battleships.battleShipUpdate();
        }
    }

    /// <summary>
    /// The immediate-mode screens of gameplay: the mission map, and otherwise the mission statuses.
    /// </summary>
    void OnGUI()
    {
        // Commander controls are drawn only in the gameplay scene; other scenes draw nothing here.
        if (Application.loadedLevel == 4)
        {
            Player.commander_controls.drawCommanderControls();
        }
    }

    #region HotKeyMethods

    /// <summary>
    /// The else-if chain handles at most one hotkey per frame, in the order written: zoom keys
    /// first, Escape last.
    /// </summary>
    private void CheckHotKeys()
    {
        //Zoom in on a battle ship
        if( ( Input.GetKeyDown(KeyCode.Plus) || Input.GetKeyDown(KeyCode.KeypadPlus) ) ){
            battleships.zoomIn();
        }
        else if( Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus) ){
            battleships.zoomOut();
        }
        //Change time based on the user's need
        else if ( Input.GetKeyDown(KeyCode.Tab) )
        {
            // Speed cycles only while none of these six canvases or panels is open.
            if ( !CanvasControls.CanvasController.IsEventManagerActive() 
    		  && !CanvasControls.CanvasController.IsRewardCanvasActive() 
    		  && !CanvasControls.CanvasController.IsDemandCanvasActive()
    		  && !CanvasControls.CanvasController.IsOptionsCanvasActive()
    		  && !CanvasControls.CanvasController.IsBuildRoomsCanvasActive()
    		  && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() )
            {
                // Tab cycles speed from 0 to 1 to 3 and back to 0; any other speed is left
                // unchanged.
                if( time.gameTime.getGameSpeed() == 0 ){
                    time.gameTime.setGameSpeed(1);
                }else if( time.gameTime.getGameSpeed() == 1 ){
                    time.gameTime.setGameSpeed(3);
                }else if( time.gameTime.getGameSpeed() == 3 ){
                    time.gameTime.setGameSpeed(0);
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space pauses whenever time runs, even with a canvas open, but resumes to speed 1
            // only when none is open. For example, at speed 3 Space gives 0, and pressing it again
            // gives 1, not 3.
            if ( time.gameTime.getGameSpeed() > 0)
            {
                time.gameTime.setGameSpeed(0);
            }else if ( !CanvasControls.CanvasController.IsEventManagerActive() 
    		  && !CanvasControls.CanvasController.IsRewardCanvasActive() 
    		  && !CanvasControls.CanvasController.IsDemandCanvasActive()
    		  && !CanvasControls.CanvasController.IsOptionsCanvasActive()
    		  && !CanvasControls.CanvasController.IsBuildRoomsCanvasActive()
    		  && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() )
            {
                time.gameTime.setGameSpeed(1);
            }
        }//Select the prior crew member
        else if (Input.GetKeyDown(KeyCode.LeftBracket))
        {
            Player.commander_controls.AutoSelectCrewMember(true);
        }//Select the next crew member
        else if( Input.GetKeyDown(KeyCode.RightBracket) ){
            Player.commander_controls.AutoSelectCrewMember(false);
        }//Close any windows
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            CanvasControls.CanvasController.EscapePressed();
        }
    }

    #endregion

    #region #CameraMethods
    void OnApplicationFocus(bool focusStatus)
    {
        // Stores the window's focus state so other systems can read it globally.
        GlobalVariables.ApplicationFocused = focusStatus;
    }
    #endregion

    #region #MouseMethods

    /// <summary>
    /// A left click takes priority over a right click, and hover handling runs only on frames when
    /// neither button is pressed. Each path ignores the cursor while it is over either the
    /// EventSystem UI or masterGUI.
    /// </summary>
    private void MouseControls()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (EventSystem.current.IsPointerOverGameObject() || gameGUI.masterGUI.CheckOverGUI())
            {
                return; // we are over a UI element. So don't do anything.
            }
            // Messages go only to the single frontmost object; DontRequireReceiver lets objects
            // without a handler be clicked without error.
            frontmostRaycastHit = GetFrontmostRaycastHit();
            if(!frontmostRaycastHit.nothingClicked){
                leftClickedObject = frontmostRaycastHit.rayCastHit2D.collider.gameObject;
                leftClickedObject.SendMessage("OnLeftClick", frontmostRaycastHit, SendMessageOptions.DontRequireReceiver);

                if (Application.loadedLevel == 4){
                    // Clicks on objects whose first underscore-separated name segment matches
                    // these words, or is a number, clear the crew selection. Of the hangar's, only
                    // the floor tiles ("hangar_4_3") do: a bay ("hangar_0") has just selected its fighter.
                    string[] tempName = leftClickedObject.name.Split('_');
                    int test_int;
                    if( tempName.Length > 1 && (tempName[0].ToLower().Contains("stairs") || tempName[0].ToLower().Contains("door")  || tempName[0].ToLower().Contains("stairs") ) || ( (tempName[0].ToLower().Contains("hangar") && tempName.Length > 2) || tempName[0].ToLower().Contains("down") || tempName[0].ToLower().Contains("up") || int.TryParse(tempName[0] , out test_int) ) ){
                        Player.commander_controls.RemoveSelections();
                    }
                }

            }else{
                // In gameplay, a click on empty space clears the crew selection.
                if (Application.loadedLevel == 4){
                    Player.commander_controls.RemoveSelections();
                }
            }
            
            
        }
        else if (Input.GetMouseButtonDown(1))
        {
    		if (EventSystem.current.IsPointerOverGameObject() || gameGUI.masterGUI.CheckOverGUI())
            {
                return; // we are over a UI element. So don't do anything.
            }
            frontmostRaycastHit = GetFrontmostRaycastHit();
            if(!frontmostRaycastHit.nothingClicked){
                rightClickedObject = frontmostRaycastHit.rayCastHit2D.collider.gameObject;
                rightClickedObject.SendMessage("OnRightClick", frontmostRaycastHit, SendMessageOptions.DontRequireReceiver);
            }
        }else{
    		// Over UI, the cursor goes back to default and the interaction tip hides, since no
    		// world object is hovered.
    		if ( EventSystem.current.IsPointerOverGameObject() || gameGUI.masterGUI.CheckOverGUI() ){
				Cursor.SetCursor(GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
				CanvasControls.CanvasController.HideInteractionTip();
                return; // we are over a UI element. So don't do anything.
            }
            frontmostRaycastHit = GetFrontmostRaycastHit();
            // A RaycastHit2D converts to true only when it holds a collider. On each frame with a
            // hit, the previous object gets OnMouseOut before the new one gets OnMouseHover, even
            // when both are the same object.
            if(frontmostRaycastHit.rayCastHit2D){
                if(hoveredObject != null){
                    hoveredObject.SendMessage("OnMouseOut", frontmostRaycastHit, SendMessageOptions.DontRequireReceiver);    
                }
                hoveredObject = frontmostRaycastHit.rayCastHit2D.collider.gameObject;
                hoveredObject.SendMessage("OnMouseHover", frontmostRaycastHit, SendMessageOptions.DontRequireReceiver);
            }else{
                if(hoveredObject != null){
                    hoveredObject.SendMessage("OnMouseOut", frontmostRaycastHit, SendMessageOptions.DontRequireReceiver);    
                }
            }
        }
    }

    /// <summary>
    /// Result of a pick: nothingClicked is true only when no collider lies under the cursor, and
    /// then rayCastHit2D is left at its default.
    /// </summary>
    public struct GetFrontmostRaycastHitResult{
        public RaycastHit2D rayCastHit2D;
        public bool nothingClicked;
    }

    /// <summary>
    /// Returns the RaycastHit2D structure of the gameObject that should be on, that is closest to the camera, in the current
    /// mouse position
    /// </summary>
    /// <returns>The frontmost raycast hit.</returns>
    private GetFrontmostRaycastHitResult GetFrontmostRaycastHit()
    {
        GetFrontmostRaycastHitResult newStruct = new GetFrontmostRaycastHitResult();

        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A linecast from a point to itself returns every 2D collider that contains that point.
        RaycastHit2D[] hit = Physics2D.LinecastAll(mousePosition, mousePosition);
        
        if (hit.Length == 0) {
            newStruct.nothingClicked = true;
            return newStruct;
        }
        else
        {
            int sortingLayer = -1000;
            int[] layerTracker = new int[hit.Length];
            int[] sortingOrderTracker = new int[hit.Length];
            int sortingOrder = -1000;
            int bestSortOrder = 0;

            // Hits without a SpriteRenderer get -9999, below the -1000 starting values. They can
            // win only when no hit has a renderer; then bestSortOrder stays 0 and hit[0] is
            // returned.
            for (int i = 0; i < hit.Length; i++){
                spriteRenderer = hit[i].collider.gameObject.GetComponent<SpriteRenderer>();
                if (spriteRenderer != null){
                    layerTracker[i] = spriteRenderer.sortingLayerID;
                    sortingOrderTracker[i] = spriteRenderer.sortingOrder;
                } else {
                    layerTracker[i] = -9999;
                    sortingOrderTracker[i] = -9999;
                }
            }

            // Takes the greatest sortingLayerID value among the hits.
            for (int j=0; j < layerTracker.Length; j++){
                if (layerTracker[j] >= sortingLayer){
                    sortingLayer = layerTracker[j];
                }
            }

            // Among hits on that layer, the greatest sortingOrder wins, and because the test is
            // >=, a tie goes to the later hit. For example, hits (layer 5, order 2), (layer 5,
            // order 7) and (layer 3, order 10) give layer 5 and index 1.
            for (int c = 0; c < sortingOrderTracker.Length; c++){
                if (sortingOrderTracker[c] >= sortingOrder && layerTracker[c] == sortingLayer){
                    sortingOrder = sortingOrderTracker[c];
                    bestSortOrder = c;
                }
            }

            newStruct.rayCastHit2D = hit[bestSortOrder];
            newStruct.nothingClicked = false;
            return newStruct;    
        }
    }

    #endregion
    #endregion
}
