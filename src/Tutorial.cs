/*
 * Runs step-by-step guidance for a few tutorial stages, and only in normal world mode. Start picks
 * at most one stage setup by StageData.stageNumber. Each setup points updateFunc at its own
 * per-frame routine, and Update calls that routine every frame. Setups also register callbacks by
 * method name with blockManager and stageModeManager, so those managers call back into this object
 * at judge time, at combo end and at clear. Stage 1 runs in two phases: first the hint highlight,
 * then the background-panel phase, which stage 2 starts at directly. Sorting depth and z position
 * lift the blocks being taught above the rest.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{

	public StageModeManager stageModeManager;
	public BlockManager blockManager;
	public MessageWindow messageWindow;
	public GameObject fillter;

	Vector3 vecTemp;
	int comboCount;
	bool raiseDepth;
	System.Action updateFunc;

	void Start () {
		// updateFunc is set before the world-mode check, so Update has a delegate to call even
		// when no tutorial setup runs.
		updateFunc = UpdateDummy;
		messageWindow.openFlag = false;
		
		// ワールドマップ専用仕様
		if( WorldManager.worldMode != WorldManager.WorldMode.Normal ){
			return;
		}

		// Each Init method returns unless its stage number matches, so at most one of them
		// replaces the empty update; any other stage keeps UpdateDummy.
		InitStage001();
		InitStage002();
		InitStage007();
	}




	void Update () {
		updateFunc();
	}



	void UpdateDummy(){
	}




	// ---
	// 初心者講座　専用

	void InitStage001(){
		if( StageData.stageNumber != 1 ){
			return;
		}

		updateFunc		= UpdateStage001;
		messageWindow.openFlag = true;
		messageWindow.text =( (Global.country == "JP")? "マークを3つ並べましょう" : "Line up 3 marks.");
		// A 0.1 second hint delay shows the hint almost at once. UpdateStage001 later sets it to 5
		// seconds.
		blockManager.hintTime = 0.1f;
		// CallMethod gets the method name as a string, so these strings must match the method
		// names below.
		blockManager.judgeTimingCallMethodList.Add(new CallMethod( this.gameObject, "JudgeTimingStage001", string.Empty ));
		blockManager.comboFinishCallMethodList.Add(new CallMethod( this.gameObject, "ComboFinishStage001", string.Empty ));
		stageModeManager.clearCallMethodList.Add(new CallMethod( this.gameObject, "FinishStage001", string.Empty ));
	}

	void UpdateStage001(){
		// Once the result is showing, the tutorial stops changing depths or the message.
		if( stageModeManager.resultFlag ){
			return;
		}

		// comboCount grows by one for each finished combo. After two combos the hint delay goes from
		// 0.1 to 5 seconds and the tutorial moves on to the background panel step.
		if( comboCount >= 2 ){
			blockManager.hintTime = 5;			
			InitUpdateStage001_02();
			this.updateFunc = UpdateStage001_02;
			return;
		}

		// Only hintBlockA is checked for null, so hintBlockB and hintMark are expected to be set
		// whenever it is. Depth 20 lifts the hinted pair and mark; JudgeTimingStage001 puts block
		// depths back to 0.
		if( blockManager.hintBlockA != null ){
			blockManager.hintBlockA.sprite.depth = 20;
			blockManager.hintBlockB.sprite.depth = 20;
			blockManager.hintMark.depth = 20;
		}

		// Reopens the prompt while blockManager reports both releaseTotal and comboCount as 0,
		// after JudgeTimingStage001 has closed it.
		if( blockManager.releaseTotal == 0 && blockManager.comboCount == 0 ){
			messageWindow.openFlag = true;
		}
	}

	void InitUpdateStage001_02(){
		// With results showing, raiseDepth stays false, so no panels are lifted.
		if( stageModeManager.resultFlag ){
			return;
		}
		messageWindow.openFlag = true;
		messageWindow.text =( (Global.country == "JP")? "後ろのパネルを壊しましょう" : "Break the background panel.");
		// raiseDepth makes the depth raise in UpdateStage001_02 run once, on its first frame.
		this.raiseDepth = true;
	}
	
	void UpdateStage001_02(){
		if( raiseDepth ){
			// Each block that still has a panel (plateLife above 0) gets sprite depth 21 over its
			// plate at 20, so the block stays drawn above its own panel.
			for( int y = 0; y < blockManager.blockTotalY; y++ ){
				for( int x = 0; x < blockManager.blockTotalX; x++ ){
					if( blockManager.blocks[y,x].plateLife > 0 ){
						blockManager.blocks[y,x].sprite.depth = 21;
						blockManager.blocks[y,x].plateSprite.depth = 20;
					}
				}
			}
			raiseDepth = false;
		}
		
		// The first click on the open message closes it and drops those sprites to 0 and -1,
		// keeping the block above its plate. Only blocks whose plateLife is still above 0 at click
		// time are reset.
		if ( messageWindow.openFlag && Input.GetMouseButtonDown(0) ){
			messageWindow.openFlag = false;
			for( int y = 0; y < blockManager.blockTotalY; y++ ){
				for( int x = 0; x < blockManager.blockTotalX; x++ ){
					if( blockManager.blocks[y,x].plateLife > 0){
						blockManager.blocks[y,x].sprite.depth = 0;
						blockManager.blocks[y,x].plateSprite.depth = -1;						
					}
				}
			}
		}
	}

	/// <summary>
	/// Called back by blockManager. Setting every block to depth 0 clears the hint highlight, and
	/// closing the message lets UpdateStage001 reopen it later.
	/// </summary>
	void JudgeTimingStage001(){
		for( int y = 0; y < blockManager.blockTotalY; y++ ){
			for( int x = 0; x < blockManager.blockTotalX; x++ ){
				blockManager.blocks[y,x].sprite.depth = 0;
			}
		}
		messageWindow.openFlag = false;
	}

	void ComboFinishStage001(){
		comboCount++;
	}

	void FinishStage001(){
	}


	void InitStage002(){
		if( StageData.stageNumber != 2 ){
			return;
		}
		
		// This runs during Start, so the resultFlag check inside normally passes and raiseDepth is
		// set for the first frame.
		InitUpdateStage001_02();
		updateFunc		= UpdateStage001_02;
		stageModeManager.clearCallMethodList.Add( new CallMethod( this.gameObject, "FinishStage002", string.Empty) );

	}

	void FinishStage002(){
	}



	void InitStage007(){
		if( StageData.stageNumber != 7 ){
			return;
		}
		updateFunc		= UpdateStage007;
		messageWindow.openFlag = true;
		messageWindow.text =( (Global.country == "JP")? "アイテムを一番下に落としましょう" : "Drop the items to the bottom.");
		// raiseDepth is reused here as the one-shot flag for UpdateStage007.
		raiseDepth = true;
		
		stageModeManager.clearCallMethodList.Add( new CallMethod( this.gameObject, "FinishStage011", string.Empty) );
	}

		void UpdateStage007(){
		if( raiseDepth ){
			for( int y = 0; y < blockManager.blockTotalY; y++ ){
				for( int x = 0; x < blockManager.blockTotalX; x++ ){
					// The attribute is found by indexing blockAttributeList with the block's type.
					// Blocks whose attribute has clearBlockFlag move to z -500 while the message
					// is open.
					if( blockManager.blockAttributeList[blockManager.blocks[y,x].type].clearBlockFlag ){
						blockManager.blocks[y,x].blockPosZ = -500;
					}
				}
			}
			raiseDepth = false;
		}
		
		if ( messageWindow.openFlag && Input.GetMouseButtonDown(0) ){
			messageWindow.openFlag = false;
			for( int y = 0; y < blockManager.blockTotalY; y++ ){
				for( int x = 0; x < blockManager.blockTotalX; x++ ){
					// On closing, every block goes back to z 0, not only the ones that were moved.
					blockManager.blocks[y,x].blockPosZ = 0;
				}
			}
		}
	}
	
	void FinishStage011(){
	}
}
