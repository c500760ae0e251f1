/*
 * Drives one crew member's on-screen sprite by choosing and playing Animator states named
 * "<crewType>_<state>", stepping the GameObject between grid cells, and keeping the LifeForm's
 * grid coordinates, floor and room in step with where the sprite stands. A trip starts in
 * setRoomTile, setLocationTile or setNewLocation, which pathfind from the crew member's tile and
 * start the first walk animation. checkMovement then moves the sprite a small step each time the
 * Animator shows a new sprite frame, and hands arrival to checkNextPosition. checkNextPosition
 * either takes the next path tile or, once the path is empty, finishes a pending floor change and
 * re-plans toward endTile. Floor changes go through checkNewFloor, whose stair searches set
 * moveFloorUp or moveFloorDown for checkNextPosition to act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CrewMembers;
using PathFinding;
using RoomsControls;

namespace CrewMembers {
    public class crewAnimationMovement{
        
        /// <summary>
        /// Prefix of the Animator state names this class plays or checks, joined with an
        /// underscore, as in "&lt;crewType&gt;_walkRight"; playMechanicFillStorage plays a state
        /// without it.
        /// </summary>
        private string crewType = string.Empty;
        /// <summary>
        /// Read to choose animations and directions, and written in checkNextPosition when the
        /// sprite reaches a cell; updateLifeForm swaps it for another LifeForm.
        /// </summary>
        private LifeForm thisCrewMember;
        /// <summary>
        /// Remaining tiles of the current leg, filled by performPathFinding; checkNextPosition
        /// takes the next tile from it on each arrival, and an empty list means the leg is done.
        /// </summary>
        public List<tile> currentPath = new List<tile>();
        private GameObject crewMemberObject;
        /// <summary>
        /// Sprite seen at the last movement step; checkMovement compares it with the renderer's
        /// sprite so the object moves once per animation frame.
        /// </summary>
        public Sprite currentSprite;
        /// <summary>
        /// Cell the sprite is walking toward now; checkMovement and checkNextPosition read it, so
        /// it has to be set before the first frame change of a trip.
        /// </summary>
        public tile nextMove;
        /// <summary>
        /// Final destination of the trip, possibly on another floor; checkNextPosition keeps
        /// re-planning toward it after each leg.
        /// </summary>
        public tile endTile;
        public bool traveling;
        /// <summary>
        /// Set by findStairsDown or findStairsUp when a matching tile is found, and consumed by
        /// checkNextPosition when the path to that tile runs out, which then changes the floor by
        /// one; setRoomTile and setLocationTile clear both flags first.
        /// </summary>
        public bool moveFloorDown;
        public bool moveFloorUp;
        /// <summary>
        /// Guard for the sit methods: once set, further sit calls play nothing and add no offset
        /// until fixChairUp or fixSitChair clears it.
        /// </summary>
        public bool sittingInChair;
        /// <summary>
        /// Set only by PlaySitUpTableChair; it makes fixSitChair take its up-chair branch.
        /// </summary>
        public bool sittingInUpChair;
        /// <summary>
        /// Set by the lay-down methods; together with the current Animator state it gates repeated
        /// lay-down calls.
        /// </summary>
        public bool layingDown;
        
        /// <summary>
        /// The renderer's sprite is cached so the first checkMovement call sees no frame change
        /// until the animation advances.
        /// </summary>
        public crewAnimationMovement(string aCrewType, LifeForm aLifeform, GameObject aCrewMember){
            thisCrewMember = aLifeform;
            crewType = aCrewType;
            crewMemberObject = aCrewMember;
            currentSprite = aCrewMember.GetComponent<SpriteRenderer>().sprite;
        }

        public GameObject getMyGameObject(){
            return this.crewMemberObject;
        }

        /// <summary>
        /// Snaps the object to the world position of the crew member's current cell, then plays the
        /// walk or run state toward (aXPosition, aYPosition) on aGameObject's Animator. Playback
        /// speed is walkSpeed times the game speed, so a faster game plays frames faster and,
        /// through checkMovement, moves the sprite faster.
        /// </summary>
        public void performMovementAnimation(int aXPosition, int aYPosition, GameObject aGameObject){

        	// Snapping first removes drift left from the 0.04 steps, so each leg starts exactly on
        	// the cell's world position.
        	if(crewMemberObject != null){
                crewMemberObject.transform.position = CrewMembers.CompleteCrew.getWorldPosition(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
        	}
            
        	Animator aAnimation = aGameObject.GetComponent<Animator>();

        	string playAnimationStr = determineAnimation(aXPosition, aYPosition, aGameObject, thisCrewMember);
        	if (playAnimationStr.ToLower().Contains("run")) {
        		aAnimation.speed = thisCrewMember.walkSpeed * time.gameTime.getGameSpeed();
        	} else {
        		aAnimation.speed = thisCrewMember.walkSpeed * time.gameTime.getGameSpeed();
        	}

        	// Only a change of state restarts from normalized time 0; calling again while already
        	// in that state keeps the current frame, so direction updates can repeat freely.
        	if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(playAnimationStr)){
                aAnimation.Play(playAnimationStr, -1, 0);
        	}
        }

		public Transform GetCrewTransform(){
			if (crewMemberObject != null) {
				return crewMemberObject.transform;
			}
			return null;
		}
		
        /// <summary>
        /// The BoxCollider2D and the SpriteRenderer are switched off together; enableSprite turns
        /// both back on.
        /// </summary>
        public void disableSprite(){
            if(crewMemberObject != null){
                crewMemberObject.GetComponent<BoxCollider2D>().enabled = false;
                SpriteRenderer cms = crewMemberObject.GetComponent<SpriteRenderer>();
                cms.enabled = false;
            }
        }
        
        public void enableSprite(){
            if(crewMemberObject != null){
                crewMemberObject.GetComponent<BoxCollider2D>().enabled = true;
                SpriteRenderer cms = crewMemberObject.GetComponent<SpriteRenderer>();
                cms.enabled = true;
            }
        }
        
        /// <summary>
        /// Moves the sprite 0.04 world units toward the target cell along one axis only, horizontal
        /// first. A larger target yLoc translates by negative y: from (2,3) to (2,4) gives
        /// Translate(0, -0.04, 0). Several calls are needed per cell, and checkNextPosition decides
        /// when the cell is reached.
        /// </summary>
        public void moveObject(int aXPosition, int aYPosition, int currentXPosition, int currentYPosition){
            if(crewMemberObject == null){
                return;
            }
            float amountMoved = 0.04f;
            if (CanvasControls.CanvasController.IsCombatCanvasActive() && IsMovingToWorkPosition(thisCrewMember)) {
            }
        	if(currentXPosition < aXPosition){
        		crewMemberObject.transform.Translate(amountMoved, 0, 0);
        	}else if(currentXPosition > aXPosition){
                crewMemberObject.transform.Translate(-amountMoved, 0, 0);
        	}else if(currentYPosition < aYPosition){
                crewMemberObject.transform.Translate(0, -amountMoved, 0);
        	}else if(currentYPosition > aYPosition){
                crewMemberObject.transform.Translate(0, amountMoved, 0);
        	}
        }

        /// <summary>
        /// Stands up from a seat: plays the down-facing idle, then shifts the sprite. For up-table
        /// seats 1, 2 and 3 it moves x by +0.34, -0.34 and 0 and y by -0.13; for table seats 1 and
        /// 2 it moves x by +0.3 and -0.3, opposite to playSitTableChair. Both sitting flags are
        /// cleared so the next sit call applies its offset again.
        /// </summary>
        public void fixSitChair(int aSeatId){
            if(crewMemberObject == null){
                return;
            }
            playFaceForward();
            if(sittingInUpChair){
                if(aSeatId == 1){
                    crewMemberObject.transform.Translate(0.34f, -0.13f, 0);
                }else if(aSeatId == 2){
                    crewMemberObject.transform.Translate(-0.34f, -0.13f, 0);
                }else if(aSeatId == 3){
                    crewMemberObject.transform.Translate(0, -0.13f, 0);
                }
            }else{
                if(aSeatId == 1){
                    crewMemberObject.transform.Translate(0.3f, 0f, 0);
                }else if(aSeatId == 2){
                    crewMemberObject.transform.Translate(-0.3f, 0f, 0);
                }
            }
            sittingInChair = false;
            sittingInUpChair = false;
        }

        /// <summary>
        /// True only while a right-facing walk or run state is current on layer 0.
        /// </summary>
        public bool IsMovingRight(){
            if(crewMemberObject == null){
                return false;
            }
            Animator aAnimation = crewMemberObject.GetComponent<Animator>();
            return (aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_walkRight") || aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_runRight"));
        }

        /// <summary>
        /// Starts the dying state once: if the Animator is already dying or dead nothing happens.
        /// Otherwise travel stops and this crew member is moved to the world position of the given
        /// lifeform's cell, which can be a different LifeForm from the one this object tracks.
        /// </summary>
        public void PlayDead(LifeForm lifeform){
            if(crewMemberObject == null){
                return;
            }
            Animator aAnimation = crewMemberObject.GetComponent<Animator>();
            if (!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_dead")) {
                if (!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_dying")) {
                    traveling = false;
                    Vector3 lifeFormGameWorldPosition = CrewMembers.CompleteCrew.getWorldPosition(lifeform.xLoc, lifeform.yLoc, lifeform.floor);
                    thisCrewMember.MoveToWorldLocation(lifeFormGameWorldPosition.x, lifeFormGameWorldPosition.y);
        		    aAnimation.Play(crewType + "_dying");
        	    }
        	}
        }

        /// <summary>
        /// Switches to the console state only from the left-facing chair pose or the console wait
        /// state, and doesn't replay it when it is already current; in any other state the call
        /// does nothing.
        /// </summary>
        public void PlayFlightConsoleUse() {
            if (crewMemberObject == null) {
                return;
            }
            Animator aAnimation = crewMemberObject.GetComponent<Animator>();
            if (aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_chairleft")
                || aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_flightConsoleWait")) {
                if (!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_flightConsole")) {
                    aAnimation.Play(crewType + "_flightConsole");
                }
            }
        }


		/*
		 * When you call this function when the crew member is not in the chair
		 * nothing will happen.
		 */
		public void PlayUseMedicalDesk() {
			if (crewMemberObject == null) {
				return;
			}
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if (aAnimation.GetCurrentAnimatorStateInfo (0).IsName (crewType + "_chairdown")) {
				if (!aAnimation.GetCurrentAnimatorStateInfo (0).IsName (crewType + "_medicalDeskUse")) {
					if (!aAnimation.GetCurrentAnimatorStateInfo (0).IsName (crewType + "_medicalDeskUsing")) {
						aAnimation.Play (crewType + "_medicalDeskUse");
					}
				}
			}
		}

		public void playMechanicFillStorage() {
			if(crewMemberObject == null){
				return;
			}

			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			// This name has no crewType prefix, so every crew type plays the same state name here.
			if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName("mechanicFillTank")){
				aAnimation.Play("mechanicFillTank", -1, 0);	
			}
		}

		/// <summary>
		/// Starts console work only from the "_chairdown" pose that playSitChairDown plays;
		/// playWorkConsoleUp does the same from "_chairup".
		/// </summary>
		public void playWorkConsoleDown(){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if(aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_chairdown")){
				aAnimation.Play(crewType+"_workConsoleDown");
			}
		}
		
		public void playWorkConsoleUp(){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if(aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_chairup")){
				aAnimation.Play(crewType+"_workConsoleUp");
			}
		}

		/// <summary>
		/// Restarts the bar drinking state from time 0 when the crew member is in "_chairup" or
		/// "_drinkBarSit"; during "_drinkBar" itself neither test holds, so the call does nothing.
		/// </summary>
		public void playDrinkBar(){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if(aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_chairup") || aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType+"_drinkBarSit")){
				aAnimation.Play(crewType + "_drinkBar", -1, 0);
			}
		}

		/// <summary>
		/// Returns true while a schedule check is starting or running, and false in "_scheduleIdle"
		/// or without an object. In any other state it plays "_checkSchedule" and returns true.
		/// During "_checkSchedule" the inner test fails, and the later check returns true. In
		/// "_scheduleIdle" both tests fail and it returns false. A "pilot" gets true without any
		/// state being played.
		/// </summary>
		public bool playCheckSchedule(){
			if(crewMemberObject == null){
                return false;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();

			if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_scheduleIdle")){
				if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_checkSchedule")){
					if(crewType != "pilot"){
						aAnimation.Play(crewType + "_checkSchedule");	
					}
					return true;
				}
			}
			if(aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_checkSchedule")){
				return true;
			}
			return false;
		}

		/// <summary>
		/// Requires a side-facing chair pose from playSitTableChair; seat 1 plays "_chatSitRight",
		/// seat 2 "_chatSitLeft", and any other seat plays nothing.
		/// </summary>
		public void playChatSitChair(int aTableSeat){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if(aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_chairleft") || aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_chairright")){
				if(aTableSeat == 1){
					aAnimation.Play(crewType + "_chatSitRight");
				}else if(aTableSeat == 2){
					aAnimation.Play(crewType + "_chatSitLeft");
				}
			}
		}

		/// <summary>
		/// Same seat rule as playChatSitChair: seat 1 plays the right-facing eating state and seat
		/// 2 the left-facing one.
		/// </summary>
		public void playEatSitChair(int aTableSeat){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if(aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_chairleft") || aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_chairright")){
				if(aTableSeat == 1){
					aAnimation.Play(crewType + "_eatingright");
				}else if(aTableSeat == 2){
					aAnimation.Play(crewType + "_eatingleft");
				}
			}
		}

		/// <summary>
		/// Only the "_repairUp" state counts, so the diagnose and begin stages that playRepairShip
		/// starts from return false.
		/// </summary>
		public bool isRepairing(){
			if(crewMemberObject == null){
                return false;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			return (aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_repairUp"));
		}

		/// <summary>
		/// Starts a repair at "_diagnose" unless the diagnose, begin-repair or repair state is
		/// already current, so a repair under way is not restarted by repeated calls.
		/// </summary>
		public void playRepairShip(){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_diagnose")){
				if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_beginRepairUp")){
					if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_repairUp")){
						aAnimation.Play(crewType + "_diagnose");	
					}
				}
			}
		}

		/// <summary>
		/// Starts helmet removal unless it is already the current state, so repeated calls don't
		/// restart it; playEquipHelmet follows the same rule.
		/// </summary>
		public void playRemoveHelmet(){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_removeHelmet")){
				aAnimation.Play(crewType + "_removeHelmet");
			}
		}

		public bool isDownIdle(){
			if(crewMemberObject == null){
                return false;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			return (aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_downIdle"));
		}

		public void playEquipHelmet(){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_equipHelmet")){
				aAnimation.Play(crewType + "_equipHelmet");
			}
		}

		public bool isHelmetOn(){
			if(crewMemberObject == null){
                return false;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			return (aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_helmetOn"));
		}

		/// <summary>
		/// Sits in the "_chairup" pose once; midChair adds a 0.1 lift, the same amount fixChairUp
		/// lowers. If sittingInChair is already true, nothing happens.
		/// </summary>
		public void playSitChairUp(bool midChair){
			if(crewMemberObject == null){
                return;
            }
			if(!sittingInChair){
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				sittingInChair = true;
				aAnimation.Play(crewType + "_chairup");
				if(midChair){
					crewMemberObject.transform.Translate(0,0.1f,0);
				}
			}
		}

		/// <summary>
		/// Same as playSitChairUp but always with a fixed 0.03 lift.
		/// </summary>
		public void playSitBriefingRoom(){
			if(crewMemberObject == null){
                return;
            }
			if(!sittingInChair){
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				sittingInChair = true;
				aAnimation.Play(crewType + "_chairup");
				crewMemberObject.transform.Translate(0,0.03f,0);
			}
		}

		/// <summary>
		/// Lowers the sprite by 0.1 and clears sittingInChair; it does nothing when the flag is not
		/// set.
		/// </summary>
		public void fixChairUp(){
			if(crewMemberObject == null){
                return;
            }
			if(sittingInChair){
				crewMemberObject.transform.Translate(0,-0.1f,0);
				sittingInChair = false;
			}
		}

		/// <summary>
		/// Lifts the sprite 0.04 and plays "_chairdown", the pose that PlayUseMedicalDesk and
		/// playWorkConsoleDown require.
		/// </summary>
		public void playSitChairDown(){
			if(crewMemberObject == null){
                return;
            }
			if(!sittingInChair){
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				sittingInChair = true;
				aAnimation.Play(crewType + "_chairdown");
				crewMemberObject.transform.Translate(0, 0.04f,0);
			}
		}

		/// <summary>
		/// Seat 1 plays the left chair pose and shifts 0.3 left; seat 2 plays the right pose and
		/// shifts 0.3 right; fixSitChair applies the opposite shift for the same seat. Any other
		/// seat still sets sittingInChair but plays no pose and adds no offset.
		/// </summary>
		public void playSitTableChair(int aTableSeat){
			if(crewMemberObject == null){
                return;
            }
			if(!sittingInChair){
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				sittingInChair = true;
				if(aTableSeat == 1){
					aAnimation.Play(crewType + "_chairleft");
					crewMemberObject.transform.Translate(-0.3f, 0f, 0);
				}else if(aTableSeat == 2){
					aAnimation.Play(crewType + "_chairright");
					crewMemberObject.transform.Translate(0.3f, 0f, 0);
				}
			}
		}

		/// <summary>
		/// Only seat 1 is handled, with a 0.26 left shift; other seats still set sittingInChair.
		/// </summary>
		public void playSitFlightStickChair(int aTableSeat){
			if(crewMemberObject == null){
                return;
            }
			if(!sittingInChair){
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				sittingInChair = true;
				if(aTableSeat == 1){
					aAnimation.Play(crewType + "_chairleft");
					crewMemberObject.transform.Translate(-0.26f, 0f, 0);
				}
			}
		}

		/// <summary>
		/// Only seat 1 is handled: left chair pose with a (-0.09, +0.05) shift; other seats still
		/// set sittingInChair.
		/// </summary>
		public void playSitCommandChair(int aTableSeat){
			if(crewMemberObject == null){
                return;
            }
			if(!sittingInChair){
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				sittingInChair = true;
				if(aTableSeat == 1){
					aAnimation.Play(crewType + "_chairleft");
					crewMemberObject.transform.Translate(-0.09f, 0.05f, 0);
				}	
			}
		}

		/// <summary>
		/// Sets both flags so fixSitChair takes its up-chair branch. Every seat plays "_chairup";
		/// the offsets are (-0.34, +0.11) for seat 1, (+0.34, +0.11) for seat 2 and (0, +0.11) for
		/// seat 3.
		/// </summary>
		public void PlaySitUpTableChair(int aTableSeat){
			if(crewMemberObject == null){
                return;
            }
			if(!sittingInChair){
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				sittingInChair = true;
				sittingInUpChair = true;
				aAnimation.Play(crewType + "_chairup");
				if(aTableSeat == 1){
					crewMemberObject.transform.Translate(-0.34f, 0.11f, 0);
				}else if(aTableSeat == 2){
					crewMemberObject.transform.Translate(0.34f, 0.11f, 0);
				}else if(aTableSeat == 3){
					crewMemberObject.transform.Translate(0f, 0.11f, 0);
				}
			}
		}

		/// <summary>
		/// Restarts "_downIdle" from time 0 even when it is current; checkMovement resumes a down
		/// walk from this idle when no new frame has shown.
		/// </summary>
		public void playFaceForward(){
			if(crewMemberObject == null){
                return;
            }
			Animator aAnimation = crewMemberObject.GetComponent<Animator>();
			aAnimation.Play(crewType + "_downIdle", -1, 0);
		}

        /// <summary>
        /// Plays "_upIdle" from time 0, the idle from which checkMovement resumes an up walk.
        /// </summary>
        public void PlayFaceDown() {
            if (crewMemberObject == null) {
                return;
            }
            Animator aAnimation = crewMemberObject.GetComponent<Animator>();
            aAnimation.Play(crewType + "_upIdle", -1, 0);
        }

		/// <summary>
		/// The outer test passes on a first call or while the state is not yet "_laydown". The
		/// inner test adds the bed offset only when "_laydown" is not already current, so later
		/// calls don't raise the sprite again. Bed 1 lifts 0.16 and any other value lifts 0.49.
		/// </summary>
		public void playLayDown(int availableBed){
			if(crewMemberObject == null){
                return;
            }
			if(!layingDown || !crewMemberObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(crewType + "_laydown")){
				layingDown = true;
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				if(!aAnimation.GetCurrentAnimatorStateInfo(0).IsName(crewType + "_laydown")){
					aAnimation.Play(crewType + "_laydown");
                    if(availableBed == 1){
					    crewMemberObject.transform.Translate(0,0.16f,0);
                    }else{
					    crewMemberObject.transform.Translate(0,0.49f,0);
                    }
				}
			}
		}

		/// <summary>
		/// Uses the same gate as playLayDown, but when it passes it plays "_laydown" and lifts 0.21
		/// with no separate state check.
		/// </summary>
		public void playLayDownMedical(int availableBed){
			if(crewMemberObject == null){
                return;
            }
			if(!layingDown || !crewMemberObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(crewType + "_laydown")){
				layingDown = true;
				Animator aAnimation = crewMemberObject.GetComponent<Animator>();
				aAnimation.Play(crewType + "_laydown");
				crewMemberObject.transform.Translate(0,0.21f,0);
			}
		}

        /// <summary>
        /// Builds the movement state name from the crew member's cell to the target cell. A
        /// horizontal difference wins, a larger target y gives Down, a smaller one gives Up, and
        /// the same cell falls back to Down. Running replaces walking only while the combat canvas
        /// is active and the activity passes IsMovingToWorkPosition. Example: from (2,5) to (3,4)
        /// the x test fires first, giving "pilot_walkRight" for crewType "pilot".
        /// </summary>
        string determineAnimation(int aXPosition, int aYPosition, GameObject aGameObject, LifeForm aLifeForm){
            string returnString = string.Empty;
            string walkType = "walk";
            if (CanvasControls.CanvasController.IsCombatCanvasActive() && IsMovingToWorkPosition(aLifeForm)) {
                walkType = "run";
            }
            if(thisCrewMember.xLoc < aXPosition){
                returnString = returnString + walkType + "Right";
        	}else if(thisCrewMember.xLoc > aXPosition){
                returnString = returnString + walkType + "Left";
            }else if(thisCrewMember.yLoc < aYPosition){
                returnString = returnString + walkType + "Down";
            }else if(thisCrewMember.yLoc > aYPosition){
                returnString = returnString + walkType + "Up";
            }else{
                returnString = returnString + walkType + "Down";
        	}
            return crewType + "_" + returnString;
        }


        /// <summary>
        /// Activities listed here switch walk states to run states in determineAnimation and
        /// checkMovement while the combat canvas is active; every other activity walks.
        /// </summary>
        private bool IsMovingToWorkPosition(LifeForm aLifeForm) {
            switch (aLifeForm.currentActivity) {
                case activityTypes.activityType.SCRAMBLING_TO_FIGHTER:
                case activityTypes.activityType.USE_WEAPON_CONSOLE:
                case activityTypes.activityType.MOVING_TO_WEAPON_CONSOLE:
                case activityTypes.activityType.USE_FLIGHT_CONSOLE:
                case activityTypes.activityType.MOVING_TO_FLIGHT_CONSOLE:
                case activityTypes.activityType.MAINTAIN_SHIPS:
                case activityTypes.activityType.PERFORM_MAINTENANCE:
                case activityTypes.activityType.USE_COMMAND_CHAIR:
                case activityTypes.activityType.MOVING_TO_COMMAND_CHAIR:
                case activityTypes.activityType.MOVING_TO_SHIELD_STORAGE:
                case activityTypes.activityType.MOVING_TO_WEAPON_STORAGE:
                case activityTypes.activityType.MAINTAIN_ENGINES:
                case activityTypes.activityType.MOVING_TO_ENGINES:
                case activityTypes.activityType.MEDIC:
                case activityTypes.activityType.MOVING_TO_MEDICAL_DESK:
                case activityTypes.activityType.MOVING_TO_REPAIR_OBJECT:
                case activityTypes.activityType.MOVING_TO_FIX_SHIP:
                case activityTypes.activityType.MOVING_TO_CONSOLE:
                case activityTypes.activityType.USE_SHIELD_CONSOLE:
                case activityTypes.activityType.MOVING_TO_HEAL:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs after each movement step and compares sprite and target positions as strings with
        /// two decimals, so the cell counts as reached only when both axes match to the hundredth.
        /// On arrival it writes the cell and its tile's roomType to the LifeForm. It then starts
        /// the next path tile or, with an empty path, finishes a pending floor change and re-plans
        /// toward endTile.
        /// </summary>
        void checkNextPosition(int aXPosition, int aYPosition){
            if(crewMemberObject == null){
                return;
            }
            Vector3 aWorldPosition =  CrewMembers.CompleteCrew.getWorldPosition(aXPosition, aYPosition, thisCrewMember.floor);
            // The floor flags are read into locals at entry; the fields themselves are cleared
            // inside the branches that use them.
            bool moveFloorDown = this.moveFloorDown;
            bool moveFloorUp = this.moveFloorUp;
        	
        	if(crewMemberObject.transform.position.x.ToString("0.00") == aWorldPosition.x.ToString("0.00")){
                if(crewMemberObject.transform.position.y.ToString("0.00") == aWorldPosition.y.ToString("0.00")){
                    thisCrewMember.xLoc = aXPosition;
                    thisCrewMember.yLoc = aYPosition;
                    // findTile has to return a tile for the reached cell, since its roomType is
                    // read directly.
                    thisCrewMember.roomLocation =  PathFinding.tileManager.findTile(aXPosition, aYPosition, thisCrewMember.floor).roomType;
                    if(currentPath.Count > 0){
                        nextMove = PathFinding.pathFinding.nextMove(currentPath);
                        performMovementAnimation(nextMove.xLoc, nextMove.yLoc, crewMemberObject);
                    }else{
                        Animator aAnimation = crewMemberObject.GetComponent<Animator>();
                        if(moveFloorDown){
							// Going down from floor 3 of a ship with a hangar subtracts two rows;
							// otherwise it adds one. From row 3 that gives row 1 or row 4 on the
							// next floor, e.g. floor 3, yLoc 3 with a hangar becomes floor 4, yLoc
							// 1.
							bool inHangar = Player.Commander.commanderShip.HasHangar && thisCrewMember.floor == 3;
							if(inHangar){
								thisCrewMember.yLoc -= 2;
							}else{
								thisCrewMember.yLoc+=1;
							}
							thisCrewMember.floor++;
                            aAnimation.Play(crewType + "_downIdle");
                            traveling = false;
                            // The sprite is placed on the new floor at the landing cell; x keeps
                            // the column it arrived on.
                            crewMemberObject.transform.position = CrewMembers.CompleteCrew.getWorldPosition(aXPosition, thisCrewMember.yLoc, thisCrewMember.floor);
                            if (thisCrewMember.currentActivity == activityTypes.activityType.WANDER_SHIP || 
                                thisCrewMember.currentActivity == activityTypes.activityType.RELAXING) {
                                thisCrewMember.PerformWander(false);
                            }
                            this.moveFloorDown = false;
                        }else if(moveFloorUp){
                            // fromHangar is evaluated before the floor decrement. Leaving floor 4
                            // of a hangar ship from row 0 lands on row 4 of floor 3; elsewhere row
                            // 3 becomes row 4 one floor up.
                            bool fromHangar = Player.Commander.commanderShip.HasHangar && thisCrewMember.floor == 4;
							thisCrewMember.floor--;
							if(fromHangar){
								thisCrewMember.yLoc += 4;
							}else{
								thisCrewMember.yLoc += 1;
							}
                            aAnimation.Play(crewType + "_upIdle");
                            traveling = false;
                            crewMemberObject.transform.position = CrewMembers.CompleteCrew.getWorldPosition(aXPosition, thisCrewMember.yLoc, thisCrewMember.floor);
                            this.moveFloorUp = false;
                            if (thisCrewMember.currentActivity == activityTypes.activityType.WANDER_SHIP || 
                                thisCrewMember.currentActivity == activityTypes.activityType.RELAXING) {
                                thisCrewMember.PerformWander(false);
                            }
                        }
                        // If endTile is still on another floor, head for the next stairs and keep
                        // traveling; on the same floor but another cell, plan a path there; at
                        // endTile or with no endTile, travel ends.
                        if(endTile != null){
                            if(endTile.shipFloor != thisCrewMember.floor){
                                if(checkNewFloor(endTile.shipFloor)){
                                    traveling = true;
                                }
                            }else if(thisCrewMember.xLoc != endTile.xLoc || thisCrewMember.yLoc != endTile.yLoc){
                                setNewLocation(endTile.xLoc, endTile.yLoc, endTile.shipFloor);
                            }else{
                                traveling = false;
                            }
                        }else{
                            traveling = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All later position reads and writes go to the LifeForm passed here.
        /// </summary>
        public void updateLifeForm(LifeForm aLifeForm){
            thisCrewMember = aLifeForm;
        }

        /// <summary>
        /// Movement driver: the sprite moves only when the SpriteRenderer shows a different sprite
        /// than at the last step, so the step rate follows the animation frame rate and so
        /// Animator.speed. Once a frame change happens, nextMove and endTile have to be set.
        /// </summary>
        public void checkMovement(){
            if(crewMemberObject == null){
                return;
            }
        	if(currentSprite != crewMemberObject.GetComponent<SpriteRenderer>().sprite){
        		moveObject(nextMove.xLoc, nextMove.yLoc, thisCrewMember.xLoc, thisCrewMember.yLoc);
                // The walking sound starts only when the source is silent, so footsteps don't
                // overlap.
                if (!crewMemberObject.GetComponent<AudioSource>().isPlaying)
                {
                    crewMemberObject.GetComponent<AudioSource>().clip = Globals.GlobalVariables.walkingSfx;
                    Sound.sfx.playOneShotFx(crewMemberObject.GetComponent<AudioSource>(), Globals.GlobalVariables.walkingSfx, 1);
                }
                
                Animator aAnimation = crewMemberObject.GetComponent<Animator>();
                AnimatorStateInfo state = aAnimation.GetCurrentAnimatorStateInfo(0);
        		
                // True when the sprite stands on endTile's world position, rounded to two
                // decimals.
                bool locationMatch = IsAtGameWorldLocation(CrewMembers.CompleteCrew.getWorldPosition(endTile.xLoc, endTile.yLoc, endTile.shipFloor), crewMemberObject.transform.position);
                // Idle on arrival: a down walk stops on locationMatch alone, while up, right and
                // left walks also require the LifeForm's cell to be the one with yLoc equal to
                // endTile.yLoc + 1 in endTile's column.
                if (state.IsName(crewType + "_runDown") || state.IsName(crewType + "_walkDown")) {
        			if(locationMatch){
        				aAnimation.Play(crewType + "_downIdle", -1, 0);
        			}
        		}else if(state.IsName(crewType + "_runUp") || state.IsName(crewType + "_walkUp")){
        			if(thisCrewMember.xLoc == endTile.xLoc && thisCrewMember.yLoc == endTile.yLoc+1 && locationMatch){
						aAnimation.Play(crewType + "_upIdle", -1, 0);
        			}
        		}else if(state.IsName(crewType + "_runRight") || state.IsName(crewType + "_walkRight")){
        			if(thisCrewMember.xLoc == endTile.xLoc && thisCrewMember.yLoc == endTile.yLoc+1 && locationMatch){
						aAnimation.Play(crewType + "_rightIdle", -1, 0);
        			}
        		}else if(state.IsName(crewType + "_runLeft") || state.IsName(crewType + "_walkLeft")){
        			if(thisCrewMember.xLoc == endTile.xLoc && thisCrewMember.yLoc == endTile.yLoc+1 && locationMatch){
						aAnimation.Play(crewType + "_leftIdle", -1, 0);
        			}
        		}
				// Arrival is checked after the step, and the sprite is recorded last, so the next
				// step waits for a new frame.
				checkNextPosition(nextMove.xLoc, nextMove.yLoc);
				currentSprite = crewMemberObject.GetComponent<SpriteRenderer>().sprite;
            }else{
                // No new frame: an idle state is turned back into the matching walk, or a run in
                // combat for work activities. A down idle is not resumed as a walk while the
                // build-rooms canvas is active.
                Animator aAnimation = crewMemberObject.GetComponent<Animator>();
                AnimatorStateInfo state = aAnimation.GetCurrentAnimatorStateInfo(0);
                if (state.IsName(crewType + "_downIdle")) {
                    if (CanvasControls.CanvasController.IsCombatCanvasActive() && IsMovingToWorkPosition(thisCrewMember)) {
                        aAnimation.Play(crewType + "_runDown", -1, 0);
                    } else if(!CanvasControls.CanvasController.IsBuildRoomsCanvasActive()) {
                        aAnimation.Play(crewType + "_walkDown", -1, 0);
                    }
                } else if (state.IsName(crewType + "_upIdle")) {
                    if (CanvasControls.CanvasController.IsCombatCanvasActive() && IsMovingToWorkPosition(thisCrewMember)) {
                        aAnimation.Play(crewType + "_runUp", -1, 0);
                    } else {
                        aAnimation.Play(crewType + "_walkUp", -1, 0);
                    }
                    
                } else if (state.IsName(crewType + "_rightIdle")) {
                    if (CanvasControls.CanvasController.IsCombatCanvasActive() && IsMovingToWorkPosition(thisCrewMember)) {
                        aAnimation.Play(crewType + "_runRight", -1, 0);
                    } else {
                        aAnimation.Play(crewType + "_walkRight", -1, 0);
                    }
                    
                } else if (state.IsName(crewType + "_leftIdle")) {
                    if (CanvasControls.CanvasController.IsCombatCanvasActive() && IsMovingToWorkPosition(thisCrewMember)) {
                        aAnimation.Play(crewType + "_runLeft", -1, 0);
                    } else {
                        aAnimation.Play(crewType + "_walkLeft", -1, 0);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Equal when x and y agree after rounding to two decimals; e.g. 1.234 and 1.2349 both give
        /// 1.23 and match, while 1.234 and 1.236 give 1.23 and 1.24 and don't.
        /// </summary>
        public bool IsAtGameWorldLocation(Vector3 crewLocation, Vector3 targetWorldLocation){
            return Math.Round(crewLocation.x, 2) == Math.Round(targetWorldLocation.x, 2) && 
                   Math.Round(crewLocation.y, 2) == Math.Round(targetWorldLocation.y, 2);
        }

        /// <summary>
        /// Plans a path from the crew member's tile to (aNewXLoc, aNewYLoc) on aFloor and starts
        /// the first step. A yLoc above 4 is clamped to 4, and a missing tile at negative yLoc is
        /// replaced by row 1, with the LifeForm moved to the corrected cell. A non-empty path sets
        /// nextMove, plays its animation, sets traveling and, when endTile is set, the target room.
        /// An empty path on the same floor calls rooms.UpdatePathFinding and leaves traveling
        /// unchanged.
        /// </summary>
        public void setNewLocation(int aNewXLoc, int aNewYLoc, int aFloor){
            if(crewMemberObject == null){
                return;
            }

            if(thisCrewMember.yLoc > 4){
                thisCrewMember.yLoc = 4;
                Vector3 lifeFormGameWorldPosition = CrewMembers.CompleteCrew.getWorldPosition(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                thisCrewMember.MoveToWorldLocation(lifeFormGameWorldPosition.x, lifeFormGameWorldPosition.y);
			}
			tile newStartTile = PathFinding.tileManager.findTile(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
			
			if(newStartTile == null && thisCrewMember.yLoc < 0){
                thisCrewMember.yLoc = 1;
                newStartTile = PathFinding.tileManager.findTile(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                Vector3 lifeFormGameWorldPosition = CrewMembers.CompleteCrew.getWorldPosition(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                thisCrewMember.MoveToWorldLocation(lifeFormGameWorldPosition.x, lifeFormGameWorldPosition.y);
            }
            
            tile currentTile = PathFinding.tileManager.findTile(aNewXLoc, aNewYLoc, aFloor);

            
			currentPath = PathFinding.pathFinding.performPathFinding(newStartTile, currentTile, aFloor);
			
			if(currentPath.Count > 0){
                nextMove = PathFinding.pathFinding.nextMove(currentPath);
                performMovementAnimation(nextMove.xLoc, nextMove.yLoc, crewMemberObject);
				traveling = true;
                if (endTile != null) {
                    thisCrewMember.setTargetRoom(endTile.roomType);
                }
            }else{
                if (newStartTile.shipFloor == currentTile.shipFloor) {
                    RoomsControls.rooms.UpdatePathFinding();
                }
            }
        }


		/// <summary>
		/// Floor numbers grow downward: a smaller target floor paths to the tile from findStairsUp,
		/// a larger one to the tile from findStairsDown, and each search sets its floor flag. When
		/// aNewFloor equals the current floor it returns false and does nothing else. Example: on
		/// floor 2 heading for floor 3 it paths to the nearest floorValue 98 tile and sets
		/// moveFloorDown.
		/// </summary>
		public bool checkNewFloor(int aNewFloor){
            if(aNewFloor < thisCrewMember.floor){
                tile targetPosition = findStairsUp();
                setNewLocation(targetPosition.xLoc, targetPosition.yLoc, targetPosition.shipFloor);
                return true;
            }else if(aNewFloor > thisCrewMember.floor){
                tile targetPosition = findStairsDown();
                setNewLocation(targetPosition.xLoc, targetPosition.yLoc, targetPosition.shipFloor);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scans columns 0 to maxSize-1 of one row on the current floor, row 0 on floor 4 of a
        /// hangar ship and row 3 otherwise. It keeps the floorValue 97 tile with the smallest |xLoc
        /// - i|, and the strict less-than keeps the lowest column on ties. Example: xLoc 5 with
        /// matches at columns 2 and 8 gives distances 3 and 3, so column 2 wins. Any match sets
        /// moveFloorUp.
        /// </summary>
        tile findStairsUp(){
            tile spot = new tile();
            int dist = int.MaxValue;
			for(int i = 0; i < Player.Commander.commanderShip.maxSize; i++){
                tile tempTile;
                if(Player.Commander.commanderShip.HasHangar && thisCrewMember.floor == 4){
                    tempTile = tileManager.findTile(i, 0, thisCrewMember.floor);
                }else{
                    tempTile = tileManager.findTile(i, 3, thisCrewMember.floor);
                }
                if (tempTile.floorValue == 97) {
                    moveFloorUp = true;
                    int newDist = Math.Abs(thisCrewMember.xLoc - i);
                    if (newDist < dist) {
                        dist = newDist;
                        spot = tempTile;
                    }
                }
			}
            return spot;
        }

        /// <summary>
        /// Same scan as findStairsUp, but for floorValue 98, and a match sets moveFloorDown.
        /// </summary>
        tile findStairsDown(){
            tile spot = new tile();
            int dist = int.MaxValue;
			for(int i = 0; i < Player.Commander.commanderShip.maxSize; i++){
                tile tempTile;
				if(Player.Commander.commanderShip.HasHangar && thisCrewMember.floor == 4){
					tempTile = tileManager.findTile(i, 0, thisCrewMember.floor);
				}else{
					tempTile = tileManager.findTile(i, 3, thisCrewMember.floor);
				}
                if (tempTile.floorValue == 98) {
                    moveFloorDown = true;
                    int newDist = Math.Abs(thisCrewMember.xLoc - i);
                    if (newDist < dist) {
                        dist = newDist;
                        spot = tempTile;
                    }
                }
            }
			return spot;
		}


        /// <summary>
        /// Starts a trip to the door of room aRoomId. endTile becomes the tile at the room's door
        /// column on the room's floor, in row 1 for a hangar and row 3 otherwise. If no room has
        /// that id, endTile keeps its previous value; if several do, the last one wins. The start
        /// cell is corrected as in setNewLocation.
        /// </summary>
        public void setRoomTile(int aRoomId){
            if(crewMemberObject == null){
                return;
            }
        	moveFloorUp = false;
            moveFloorDown = false;
            int currentFloor = thisCrewMember.floor;
            foreach(room r in RoomsControls.rooms.currentRooms){
                if(r.id == aRoomId){
                    if(r is RoomsControls.hangar){
                        endTile = tileManager.findTile(r.getDoorXLocation(), 1, r.floor);
                    }else{
                        endTile = tileManager.findTile(r.getDoorXLocation(), 3, r.floor);
                    }
                }
            }
            
            if(thisCrewMember.yLoc > 4){
                thisCrewMember.yLoc = 4;
                Vector3 lifeFormGameWorldPosition = CrewMembers.CompleteCrew.getWorldPosition(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                thisCrewMember.MoveToWorldLocation(lifeFormGameWorldPosition.x, lifeFormGameWorldPosition.y);
            }
            tile newStartTile = PathFinding.tileManager.findTile(thisCrewMember.xLoc, thisCrewMember.yLoc, currentFloor);
			
			if(newStartTile == null && thisCrewMember.yLoc < 0){
                thisCrewMember.yLoc = 1;
                newStartTile = PathFinding.tileManager.findTile(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                Vector3 lifeFormGameWorldPosition = CrewMembers.CompleteCrew.getWorldPosition(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                thisCrewMember.MoveToWorldLocation(lifeFormGameWorldPosition.x, lifeFormGameWorldPosition.y);
            }
            
            // On another floor, checkNewFloor (reached only when endTile is set) sends the crew
            // member toward the stairs, and the walk toward nextMove is replayed. On the same
            // floor a new path is planned only when not already traveling, so a trip in progress
            // keeps its path.
            if(endTile != null && checkNewFloor(endTile.shipFloor) && nextMove != null){
				performMovementAnimation(nextMove.xLoc, nextMove.yLoc, crewMemberObject);
                traveling = true;
			}else if(!traveling && endTile != null){
                thisCrewMember.setTargetRoom(endTile.roomType);
                currentPath = PathFinding.pathFinding.performPathFinding(newStartTile, endTile, currentFloor);
                if(currentPath.Count > 0){
                    nextMove = PathFinding.pathFinding.nextMove(currentPath);
                    performMovementAnimation(nextMove.xLoc, nextMove.yLoc, crewMemberObject);
                    traveling = true;
                }
            }
        }

        /// <summary>
        /// Same flow as setRoomTile with the destination given directly; aTargetTile must not be
        /// null, since its floor is read without a check.
        /// </summary>
        public void setLocationTile(tile aTargetTile){
            if(crewMemberObject == null){
                return;
            }
        	moveFloorUp = false;
            moveFloorDown = false;
            endTile = aTargetTile;
            if(thisCrewMember.yLoc > 4){
                thisCrewMember.yLoc = 4;
                Vector3 lifeFormGameWorldPosition = CrewMembers.CompleteCrew.getWorldPosition(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                thisCrewMember.MoveToWorldLocation(lifeFormGameWorldPosition.x, lifeFormGameWorldPosition.y);
            }
            tile newStartTile = PathFinding.tileManager.findTile(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
            
            if(newStartTile == null && thisCrewMember.yLoc < 0){
                thisCrewMember.yLoc = 1;
                newStartTile = PathFinding.tileManager.findTile(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                Vector3 lifeFormGameWorldPosition = CrewMembers.CompleteCrew.getWorldPosition(thisCrewMember.xLoc, thisCrewMember.yLoc, thisCrewMember.floor);
                thisCrewMember.MoveToWorldLocation(lifeFormGameWorldPosition.x, lifeFormGameWorldPosition.y);
            }
            
            if(checkNewFloor(endTile.shipFloor) && nextMove != null){
				performMovementAnimation(nextMove.xLoc, nextMove.yLoc, crewMemberObject);
                traveling = true;
			}else if(!traveling){
                thisCrewMember.setTargetRoom(endTile.roomType);
                currentPath = PathFinding.pathFinding.performPathFinding(newStartTile, endTile, thisCrewMember.floor);
                if(currentPath.Count > 0){
                    nextMove = PathFinding.pathFinding.nextMove(currentPath);
                    performMovementAnimation(nextMove.xLoc, nextMove.yLoc, crewMemberObject);
                    traveling = true;
                }
            }
        }

        private bool checkIfInvalidLocation(int aNewXLocation, int aNewYLocation, tile aTargetTile){
            if(aNewXLocation == thisCrewMember.xLoc && aNewYLocation == thisCrewMember.yLoc){
                return true;
            }
            if(aTargetTile.roomType == thisCrewMember.roomLocation){
                return true;
            }
            if(aTargetTile.roomType != thisCrewMember.roomLocation && !rooms.isAValidEntrance(thisCrewMember.roomLocation, aTargetTile.roomType)){
                return true;
            }
            return false;
        }

        public bool isTraveling(){
            return this.traveling;
        }

        /// <summary>
        /// Only clears the flag; currentPath, nextMove and endTile keep their values.
        /// </summary>
        public void stopTraveling(){
            this.traveling = false;
        }

        /// <summary>
        /// Returns the full-path hash of layer 0's current state, or 0 without an object;
        /// PlayAnimationHash takes such a hash to put layer 0 back into that state.
        /// </summary>
        public int GetAnimationHash() {
            if (crewMemberObject == null) {
                return 0;
            }
            return crewMemberObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0 /* Layer Index*/).fullPathHash;
        }

        public void PlayAnimationHash(int animationHash) {
            if (crewMemberObject == null) {
                return;
            }
            crewMemberObject.GetComponent<Animator>().Play(animationHash, 0/*Layer Index*/, -1 /*Normalized start time*/);
        }
    }
}
