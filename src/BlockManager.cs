using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The puzzle board's state as the tutorial reads it. There is no puzzle engine here: the board,
/// the hint and the counters are only held.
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

	public int releaseTotal;
	public int comboCount;

	public List<CallMethod> judgeTimingCallMethodList = new List<CallMethod>();
	public List<CallMethod> comboFinishCallMethodList = new List<CallMethod>();
}
