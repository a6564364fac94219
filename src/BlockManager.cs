using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The puzzle board's state as the tutorial reads it. There is no puzzle engine here: the board
/// and the counters are only held; InitBlocks lays a board out, JudgeTiming and ComboFinish stand
/// for a judged move and the end of a combo, and after hintTime seconds with no judged move or
/// finished combo a hint marks two neighbouring blocks (no matching rules).
/// </summary>
public class BlockManager : MonoBehaviour
{
	/// <summary>
	/// Power-up items.
	/// </summary>
	public enum Type
	{
		SameColorRelease,
		Bomb,
		CrossRelease,
		AddTime
	}

	public class Block
	{
		public UISprite sprite;
		public UISprite plateSprite;
		public int plateLife;
		public int type;			// blockAttributeList の添字
		public float blockPosZ;
	}

	public class BlockAttribute
	{
		public bool clearBlockFlag;	// 一番下に落とすとクリアになるブロック
	}

	public int blockTotalX;
	public int blockTotalY;
	public Block[,] blocks = new Block[0, 0];
	public List<BlockAttribute> blockAttributeList = new List<BlockAttribute>();

	public float hintTime = 5f;
	public Block hintBlockA;
	public Block hintBlockB;
	public UISprite hintMark;
	float hintTimer;

	public int releaseTotal;
	public int comboCount;

	public List<CallMethod> judgeTimingCallMethodList = new List<CallMethod>();
	public List<CallMethod> comboFinishCallMethodList = new List<CallMethod>();

	/// <summary>
	/// Lays the board out as a stage file would: rows from the top split by '/', one letter a block:
	/// 'o' a plain block, 'p' a plain block on a background panel, 'c' a block that clears the stage
	/// when dropped to the bottom.
	/// </summary>
	void InitBlocks(string layout)
	{
		blockAttributeList = new List<BlockAttribute> { new BlockAttribute(), new BlockAttribute { clearBlockFlag = true } };
		string[] rows = layout.Split('/');
		blockTotalY = rows.Length;
		blockTotalX = rows[0].Length;
		blocks = new Block[blockTotalY, blockTotalX];
		for( int y = 0; y < blockTotalY; y++ ){
			for( int x = 0; x < blockTotalX; x++ ){
				Block block = new Block();
				block.type = (rows[y][x] == 'c') ? 1 : 0;
				block.sprite = new GameObject("block " + x + "," + y).AddComponent<UISprite>();
				block.sprite.transform.SetParent(transform);
				block.sprite.spriteName = (block.type == 1) ? "block_clear" : "block";
				if( rows[y][x] == 'p' ){
					block.plateLife = 1;
					block.plateSprite = new GameObject("panel").AddComponent<UISprite>();
					block.plateSprite.transform.SetParent(block.sprite.transform);
					block.plateSprite.spriteName = "panel";
					block.plateSprite.depth = -1;
				}
				blocks[y,x] = block;
			}
		}
	}

	/// <summary>
	/// A move is judged: the hint is taken away and the registered calls are made.
	/// </summary>
	public void JudgeTiming()
	{
		RemoveHint();
		foreach( CallMethod call in judgeTimingCallMethodList ){
			call.Send();
		}
	}

	/// <summary>
	/// A combo has finished: the hint is taken away and the registered calls are made.
	/// </summary>
	public void ComboFinish()
	{
		RemoveHint();
		foreach( CallMethod call in comboFinishCallMethodList ){
			call.Send();
		}
	}

	void RemoveHint()
	{
		hintTimer = 0;
		hintBlockA = hintBlockB = null;
		hintMark.gameObject.SetActive(false);
	}

	void Update()
	{
		// The hint: two neighbouring blocks of a row, with the mark between them.
		hintTimer += Time.deltaTime;
		if( hintBlockA == null && hintTimer >= hintTime && blockTotalX > 1 ){
			int y = Random.Range(0, blockTotalY), x = Random.Range(0, blockTotalX - 1);
			hintBlockA = blocks[y,x];
			hintBlockB = blocks[y,x + 1];
			hintMark.transform.localPosition = new Vector3(x * 60 + 30, -y * 60, 0);
			hintMark.gameObject.SetActive(true);
		}
		// Each block is drawn at its blockPosZ.
		for( int y = 0; y < blockTotalY; y++ ){
			for( int x = 0; x < blockTotalX; x++ ){
				blocks[y,x].sprite.transform.localPosition = new Vector3(x * 60, -y * 60, blocks[y,x].blockPosZ);
			}
		}
	}
}
