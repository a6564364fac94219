/*
 * Drives one hamster sprite, either in a cage or as a menu icon, using a per-instance table of
 * Motion entries indexed by MotionType, which sets each motion's frames, frame interval, duration
 * and follow-up motion. Each frame, Update flips frames in UpdateMotion and then calls UpdateMove,
 * which runs the MoveAction delegate that SetMoveAction chose for the current motion. That
 * delegate advances motionTimer and, through UpdateMotionTime, moves to the entry's
 * nextMotionType; from None it first tries the cage items (bed, bowl, water, hurdle, wheel, toy,
 * slide) and otherwise picks a random idle motion. Every change goes through ChangeMotion, Init,
 * ChangeSprite and SetMoveAction in that order. SetMoveAction also refreshes the per-motion flags
 * that other cats read through cageManager.catList, so each item is kept to one user. Touch
 * handlers turn long presses into catching and short touches into stroking, which updates shared
 * static counters, save data and rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

///
/// 猫を管理するスクリプト.
///

public class CatManager : MonoBehaviour
{
    /// <summary>
    /// モーションの種類.
    /// </summary>
    public enum MotionType
    {
        /// <summary>
        /// Values double as indices into catMotion, so every member up to Scratch must keep the
        /// same position as its entry in that list.
        /// </summary>
        Stroke,
        Eat,
        WakeUp,
        StrokeStomach,
        DrinkWater,
        Stroll,
        Angry,
        TouchWalk,
        TouchRun,
        SeeToy,
        ChaseToy,
        Hurdle,
        FatAngry,
        FatNone,
        FatWalk,
        Wheel,
        GiveUp,
        House,
        Slide,
        Catch,
        /// <summary>
        /// The explicit values 20 to 23 equal the positions these members would get anyway after
        /// Catch at 19; ChangeMotionRandom and ChangeMotionNext rely on None starting the idle
        /// range.
        /// </summary>
        None = 20,
        Look = 21,
        Walk = 22,
        Run = 23,
        Sleep,
        Scratch, //カーペット
        /// <summary>
        /// Max equals the table's entry count (26). It is the exclusive upper bound for random idle
        /// picks and the wrap point in ChangeMotionNext.
        /// </summary>
        Max,
        /// <summary>
        /// RandomType has no table entry. It is only used as a nextMotionType marker that tells
        /// UpdateMotionTime to try the item actions and then a random idle motion.
        /// </summary>
        RandomType,
    };

    /// <summary>
    /// モーションのクラス.
    /// </summary>
    [System.Serializable]
    public class Motion
    {
        /// <summary>
        /// モーションの名前.
        /// 仕様を変更し忘れているがデバッグ表示でのみ使っています.
        /// </summary>
        public string motionName;
        /// <summary>
        /// 画像を切り替える時間.
        /// </summary>
        public float changeTime;
        /// <summary>
        /// モーションする時間.
        /// </summary>
        public float motionTime;
        /// <summary>
        /// モーションする時間にランダムを付けるか.
        /// </summary>
        public bool motionTimeRandom;
        /// <summary>
        /// モーションがループするか.
        /// </summary>
        public bool loop;
        /// <summary>
        /// モーション再生が終わった時に移るモーションタイプ. 食べる、撫でるの終了時は用いない.
        /// </summary>
        public MotionType nextMotionType;
        /// <summary>
        /// モーションで使う画像の名前.
        /// </summary>
        public List<string> spriteNameList;
        /// <summary>
        /// モーションで猫を動かす時のアクション.
        /// </summary>
        public Action MoveAction;
    };

    /// <summary>
    /// Returns the live list, not a copy, so edits made through it change this cat's motions,
    /// including the delegates that SetMoveAction stores.
    /// </summary>
    public List<Motion> CatMotion
    {
        get
        {
            return catMotion;
        }
    }

    /// <summary>
    /// Built per instance, so each cat has its own delegates and runtime overrides:
    /// SetTouchVelocity may rewrite nextMotionType for TouchWalk and TouchRun, and
    /// SetTouchVelocityToy rewrites ChaseToy's follow-up and sets its motionTime to 0.3. Entries
    /// that omit nextMotionType get the enum default, Stroke. Entries without loop stop on their
    /// last frame. Catch has motionTime 0, but its MoveAction is null, so its timer is never
    /// checked. Hurdle's 9999 means UpdateHurdle, not the timer, ends that motion.
    /// </summary>
    private List<Motion> catMotion = new List<Motion>
    {
        new Motion //0
        {
            motionName = "なでなで",
            changeTime = 0.25f,
            motionTime = 1f,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_4", "_5" },
        },
        new Motion //1
        {
            motionName = "食べる",
            changeTime = 0.25f,
            motionTime = 2.5f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_8", "_9" },
        },
        new Motion //2
        {
            motionName = "起きる",
            changeTime = 0.5f,
            motionTime = 0.5f,
            motionTimeRandom = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_13" },
        },
        new Motion //3
        {
            motionName = "お腹なでなで",
            changeTime = 0.25f,
            motionTime = 1f,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_4", "_5" },
        },
        new Motion //4
        {
            motionName = "水飲み",
            changeTime = 0.25f,
            motionTime = 2.5f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_25", "_26" },
        },
        new Motion //5
        {
            motionName = "お散歩",
            changeTime = 0.25f,
            motionTime = 2f,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_23", "_24" },
        },
        new Motion //6
        {
            motionName = "怒る",
            changeTime = 0.5f,
            motionTime = 1f,
            motionTimeRandom = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_19" },
        },
        new Motion //7
        {
            motionName = "タッチされた場所へ歩く",
            changeTime = 0.5f,
            motionTime = 1.5f,
            loop = true,
            spriteNameList = new List<string> { "_2", "_3" },
        },
        new Motion //8
        {
            motionName = "タッチされた場所へ走る",
            changeTime = 0.125f,
            motionTime = 1.5f,
            loop = true,
            spriteNameList = new List<string> { "_6", "_7" },
        },
        new Motion //9
        {
            motionName = "おもちゃを見てる",
            changeTime = 0.5f,
            motionTime = 2f,
            loop = true,
            nextMotionType = MotionType.SeeToy,
            spriteNameList = new List<string> { "_4", "_5" },
        },
        new Motion //10
        {
            motionName = "おもちゃを追いかける",
            changeTime = 0.125f,
            motionTime = 1.5f,
            loop = true,
            nextMotionType = MotionType.Stroll,
            spriteNameList = new List<string> { "_6", "_7" },
        },
        new Motion //11
        {
            motionName = "ハードルを飛び越える",
            changeTime = 0.125f,
            motionTime = 9999f,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_7", "_6" },
        },
        new Motion //12
        {
            motionName = "満腹怒り",
            changeTime = 0.5f,
            motionTime = 1f,
            motionTimeRandom = true,
            nextMotionType = MotionType.FatNone,
            spriteNameList = new List<string> { "_20" },
        },
        new Motion //13
        {
            motionName = "満腹立ち",
            changeTime = 1f,
            motionTime = 2f,
            motionTimeRandom = true,
            nextMotionType = MotionType.FatWalk,
            spriteNameList = new List<string> { "_14" },
        },
        new Motion //14
        {
            motionName = "満腹歩き",
            changeTime = 0.2f,
            motionTime = 2f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType = MotionType.FatNone,
            spriteNameList = new List<string> { "_15", "_16" },
        },
        new Motion //15
        {
            motionName = "滑車回す",
            changeTime = 0.05f,
            motionTime = 4f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_6", "_7" },
        },
        new Motion //16
        {
            motionName = "目がまわる",
            changeTime = 1f,
            motionTime = 2f,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_18" },
        },
        new Motion //17
        {
            motionName = "家に戻る",
            changeTime = 1f,
            motionTime = 9f,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_10" },
        },
        new Motion //18
        {
            motionName = "滑り台を滑る",
            changeTime = 4f,
            motionTime = 4f,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_24" },
        },
        new Motion //19
        {
            motionName = "掴まれとる",
            changeTime = 1f,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_21" },
        },
        new Motion //20
        {
            motionName = "立ち姿",
            changeTime = 1f,
            motionTime = 2f,
            motionTimeRandom = true,
            nextMotionType = MotionType.RandomType,
            spriteNameList = new List<string> { "_1" },
        },
        new Motion //21
        {
            motionName = "きょろきょろ",
            changeTime = 1f,
            motionTime = 2f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_2" },
        },
        new Motion //22
        {
            motionName = "歩く",
            changeTime = 0.5f,
            motionTime = 1f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_2", "_3" },
        },
        new Motion //23
        {
            motionName = "走る",
            changeTime = 0.125f,
            motionTime = 1f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType = MotionType.None,
            spriteNameList = new List<string> { "_6", "_7" },
        },
        new Motion //24
        {
            motionName = "眠る",
            changeTime = 0.75f,
            motionTime = 9f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType = MotionType.WakeUp,
            spriteNameList = new List<string> { "_11", "_12" },
        },
        new Motion //25
        {
            motionName = "かきかき",
            changeTime = 0.2f,
            motionTime = 2f,
            motionTimeRandom = true,
            loop = true,
            nextMotionType =  MotionType.None,
            spriteNameList = new List<string> { "_22", "_23" },
        },
    };

	/// <summary>
	/// Object whose localScale SetDefaultScale sets; it may be left unassigned in the inspector.
	/// </summary>
	[SerializeField]
	private GameObject catScale;
	
	/// <summary>
	/// Falls back to this cat's own GameObject when nothing was assigned, and stores that choice in
	/// the field.
	/// </summary>
	public GameObject CatScale
	{
		get
		{
			if(catScale == null)
				catScale = this.gameObject;
			return catScale;
		}
	}

    /// <summary>
    /// 猫の最大数.
    /// </summary>
    public const int CatMax = 32;

    /// <summary>
    /// CheckUserStroke opens the tired window when the per-login stroke count equals this value
    /// exactly, so it fires once, on the stroke that reaches 500.
    /// </summary>
    public const int StrokeTiredNum = 500;

    /// <summary>
    /// 猫の欠片の画像の名前を返す.
    /// </summary>
    public static string GetImageName(int catNo, int imageNo)
    {
        // Example: catNo 3 and imageNo 4 give hamster_3_4, the same shape ChangeSprite builds from
        // the table's suffixes.
        return ImageName + catNo + "_" + imageNo;
    }

    /// <summary>
    /// 猫の欠片の画像の名前.
    /// </summary>
    public const string ImageName = "hamster_";

    /// <summary>
    /// Lowercase wrapper over the Scale field. Writing it also calls SetDefaultScale, so the
    /// transform, half width and icon collider follow the new value.
    /// </summary>
    public float scale
    {
        get
        {
            return Scale;
        }
        set
        {
            Scale = value;
            SetDefaultScale();
        }
    }

    /// <summary>
    /// モーションを変化させるTimerを、どれだけランダムに動かすか. モーディフェアの計算だと1秒に0.5秒ランダム的な感じ.
    /// </summary>
    private const float RandomMotionTimeRatio = 0.5f;
    /// <summary>
    /// 最大秒速X.
    /// </summary>
    private const float MaxSpeedX = 25f;
    /// <summary>
    /// 最大秒速Y
    /// </summary>
    private const float MaxSpeedY = 25f;
    /// <summary>
    /// 最小秒速X
    /// </summary>
    private const float MinSpeedX = 25f;
    /// <summary>
    /// 最小秒速Y
    /// </summary>
    private const float MinSpeedY = 25f;

    /// <summary>
    /// 猫が走る目的に変わる距離.
    /// </summary>
    private const float DistanceRun = 300f;

    /// <summary>
    /// 満腹歩きの猫ちゃんの指定したの場所に向かう時の速度
	/// この場所にいったら周りをランダムに歩く
    /// </summary>
    private const float FatWalkSpeed = 50f;
    /// <summary>
    /// 何回左右を反転するか.
    /// </summary>
    private const float LookNum = 4f;

    /// <summary>
    /// Z座標最大.
    /// </summary>
    public const float DepthMax = 100f;

    /// <summary>
    /// X座標の壁.
    /// </summary>
    public const float WallX = 240f;
    /// <summary>
    /// Y座標の壁.
    /// </summary>
    public const float WallY = 400f;
    /// <summary>
    /// Y座標の頭の上の壁.
    /// </summary>
    public const float WallYTopGap = 100f;
    /// <summary>
    /// Y座標の足の下の壁.
    /// </summary>
    public const float WallYUnderGap = 100f;

    /// <summary>
    /// 何秒置いたら掴むか.
    /// </summary>
    private const float CatchLimit = 0.5f;

    /// <summary>
    /// Heart alpha starts above 1 and loses 0.5 over HeartTime (0.8 s), so UpdateHeart takes it
    /// from 1.2 to 0.7 before HeartTweenEnd hides it. HeartMoveY is how far the tween lifts it.
    /// </summary>
    private const float HeartAlphaInit = 1.2f;
    private const float HeartAlphaMinus = 0.5f;
    private const float HeartTime = 0.8f;
    private const float HeartMoveY = 20f;

    /// <summary>
    /// Each Percentage is compared with Random.Range(0, 100), so 50 gives about a one-in-two chance
    /// each time the check runs, and 100 always passes.
    /// </summary>
    private const int EatPercentage = 50;

    private const int SleepPercentage = 50;
    /// <summary>
    /// Offsets for a cat entering a bed another cat already sleeps in. Random.Range on ints
    /// excludes the max, so each offset is 10 to 29.
    /// </summary>
    private const int SleepDisplacePosXMin = 10;
    private const int SleepDisplacePosYMin = 10;
    private const int SleepDisplacePosXMax = 30;
    private const int SleepDisplacePosYMax = 30;
    /// <summary>
    /// Where a cat is put, relative to the bed, when it leaves. UpdateEat and SetStroke also reuse
    /// the Y value as the X offset of the level-point popup.
    /// </summary>
    private const float bedOutDisplacePosX = 100;
    private const float bedOutDisplacePosY = -30;

    /// <summary>
    /// Gap kept between cat and toy when the cat goes to it. GetGap scales it, so smaller cats
    /// stand a bit closer.
    /// </summary>
    private const int ToyPercentage = 50;
    private const float ToyDisplacePosX = 30;
    private const float ToyDisplacePosY = 50;

    /// <summary>
    /// Pool-relative spot where a drinking cat is placed.
    /// </summary>
    private const int DrinkWaterPercentage = 50;
    private const float DrinkWaterDisplacePosX = 70;
    private const float DrinkWaterDisplacePosY = -110;

    /// <summary>
    /// At 100, a cat that meets every hurdle condition always jumps.
    /// </summary>
    private const int HurdlePercentage = 100;

    /// <summary>
    /// WheelOffsetY is both the rotationPower limit under which a cat may ride and the vertical
    /// drop below the wheel's position. WheelDisPos moves the cat down when it leaves the wheel.
    /// </summary>
    private const int WheelPercentage = 50;
    private const float WheelOffsetY = 40;
    private const float WheelDisPos = -60f;

    /// <summary>
    /// Number of meals, counted in CheckEat, before CheckFat switches the cat to the full state.
    /// </summary>
    private const int FatMaxCount = 5;

    /// <summary>
    /// Start point relative to the slide, to its right and below, from which UpdateSlide moves the
    /// cat left.
    /// </summary>
    private const int SlidePercentage = 100;
    private const float SlideStartOffsetX = 140;
    private const float SlideStartOffsetY = -40;

    /// <summary>
    /// 猫を管理しているGameObject.
    /// </summary>
    public CageManager cageManager;
    /// <summary>
    /// 猫の画像.
    /// </summary>
    public UISprite catSprite;
    /// <summary>
    /// ハートの画像.
    /// </summary>
    public UISprite heartSprite;
    /// <summary>
    /// BoxCollider.
    /// </summary>
    public BoxCollider boxCollider;
    /// <summary>
    /// カメラ
    /// </summary>
    public Camera camera;

    /// <summary>
    /// アイコンで動かすか.
    /// </summary>
    public bool iconFlag;
    /// <summary>
    /// アイコンのアニメーションを動かすか
    /// </summary>
    public bool moveIconFlag;
    /// <summary>
    /// 猫を動かさないかフラグ
    /// </summary>
    public bool posStopFlag;

    /// <summary>
    /// 猫の愛情度のMAX へと到達済みの数.
    /// 現状ユーザーが持ってる猫ちゃんの愛情度のMAXの数になっています.
    /// </summary>
    public static int LoveMaxNum;

    /// <summary>
    /// 猫ちゃんの撫で総数.
    /// </summary>
    public static int StrokeNum = -1;

    /// <summary>
    /// 猫ちゃんの食事総数.
    /// </summary>
    public static int EatNum = -1;

    /// <summary>
    /// ユーザーの、最後に愛情度がMAXになったフレンドの現時点での撫でた数.
    /// </summary>
    public int thisStrokeNum;

    /// <summary>
    /// ユーザーの、最後に愛情度がMAXになったフレンドの現時点での食事をあげた数.
    /// </summary>
    public int thisEatNum;

    /// <summary>
    /// 愛情度がMAXになったかフラグ. ユーザーフレンド前提の処理です. この猫の愛情度がMAXになったかでなくなくユーザーに対しての猫ちゃん情報になります.
    /// </summary>
    public bool loveMax;

    /// <summary>
    /// 帰ってきたらメッセージを表示するクラス
    /// </summary>
    public TrainingLevelManager trainingLevelManager;

    /// <summary>
    /// 図鑑で使用する撫で、エサの通算を扱うクラス
    /// </summary>
    public CollectionManager collectionManager;

    /// <summary>
    /// モーションの種類
    /// </summary>
    public MotionType motionType = MotionType.None;

    /// <summary>
    /// Atlas number and pose number. ChangeSprite builds names from catNo only, while both numbers
    /// are keys for save data, cage lookups and love marks.
    /// </summary>
    public Int32 catNo = 3;
    public Int32 identityNo = 3;

    /// <summary>
    /// Uniform scale of the cat; set it through the lowercase scale property so it is applied.
    /// </summary>
    public float Scale = 1.0f;


    /// <summary>
    /// Position within the current motion's spriteNameList. It must stay below that list's Count;
    /// Init resets it to 0 on a motion change.
    /// </summary>
    public int spriteIndex;
    /// <summary>
    /// 今モーション中か.
    /// </summary>
    private bool animeFlag = true;
    /// <summary>
    /// モーションする時間.
    /// </summary>
    public float motionTime;
    /// <summary>
    /// モーションしている時間.
    /// </summary>
    public float motionTimer;
    /// <summary>
    /// モーションしている時間(差分).
    /// </summary>
    public float motionDeltaTimer;
    /// <summary>
    /// モーションしていた時間(差分).
    /// </summary>
    public float prevMotionTimer;
    /// <summary>
    /// 画像を切り替える時間を計るタイマー.
    /// </summary>
    public float changeTimer;
    /// <summary>
    /// 動く速度.
    /// </summary>
    public Vector3 velocity;
    /// <summary>
    /// 掴んでるか.
    /// </summary>

    public bool catchFlag;
    /// <summary>
    /// ベッドで寝てるフラグ .
    /// </summary>

    public bool bedSleepFlag;
    /// <summary>
    /// おもちゃの方へ動くフラグ .
    /// </summary>
    public bool toyFlag;
    /// <summary>
    /// おもちゃを見つけたフラグ .
    /// </summary>
    public bool toySeeFlag;
    /// <summary>
    /// ハードルフラグ
    /// </summary>
    public bool hurdleFlag;
    /// <summary>
    /// 飲み水フラグ .
    /// </summary>
    public bool drinkWaterFlag;
    /// <summary>
    /// 滑車フラグ
    /// </summary>
    public bool wheelFlag;
    /// <summary>
    /// 満腹フラグ
    /// </summary>
    public bool fatFlag;
    /// <summary>
    /// 満腹カウント
    /// </summary>
    public int fatCount;
    /// <summary>
    /// 滑り台フラグ
    /// </summary>
    public bool slideFlag;

    /// <summary>
    /// おもちゃに向かって跳ねさせるタイマー
    /// </summary>
    public float dangleJumpTimer;

    /// <summary>
    /// ハートを表示するか.
    /// </summary>
    private bool heartFlag;
    /// <summary>
    /// ハートを表示する時間を計るタイマー.
    /// </summary>
    private float heartTimer;
    /// <summary>
    /// ハートの透明度.
    /// </summary>
    private float percentage;

	/// <summary>
	/// Exclamation mark shown by SetExclamationLabel when the cat spots a moved toy; either
	/// reference may be null.
	/// </summary>
	public UISprite exclamationSprite;
	public TweenPosition exclamationTweenPosition;

    /// <summary>
    /// 猫のZ座標の基準.
    /// </summary>
    public float catPosZ;

    /// <summary>
    /// 猫の画像の本来のスケール.
    /// </summary>
    private float catScaleX;
    /// <summary>
    /// Sprite width read once by SetDefaultScale; 0 means it has not been read yet.
    /// </summary>
    private float catDefaultScaleX;

    /// <summary>
    /// Scratch vectors shared by many methods; their values are not meant to survive between calls.
    /// </summary>
    private Vector3 pos;
    private Vector3 scl;

    /// <summary>
    /// Position at the start of Update, restored at the end of Update when posStopFlag is set.
    /// </summary>
    private Vector3 beforePos;

    private Touch touch;

    /// <summary>
    /// X座標の壁.
    /// </summary>
    private float wallX;
    /// <summary>
    /// Y座標の壁.
    /// </summary>
    private float wallY;
    /// <summary>
    /// Y座標の頭の上の壁.
    /// </summary>
    private float wallYTopGap;
    /// <summary>
    /// Y座標の足の下の壁.
    /// </summary>
    private float wallYUnderGap;

    /// <summary>
    /// 猫の半分の大きさ.
    /// </summary>
    public float catScaleHalf;

    /// <summary>
    /// 壁の判定をしないか.
    /// </summary>
    public bool nonWall = false;

    /// <summary>
    /// 掴んでる時間.
    /// </summary>
    private float count;

    /// <summary>
    /// 撫でた数.
    /// </summary>
    public int strokeLoveNum = 10000;

    /// <summary>
    /// 食べた数.
    /// </summary>
    public int eatLoveNum = 500;

    /// <summary>
    /// Animator whose transform carries the cat through the jump; PlayHurdleAnimation gives it the
    /// cage's hurdle controller.
    /// </summary>
    [SerializeField]
    private Animator hurdleAnimator;
    private AnimatorStateInfo hurdleAnimInfo;

    /// <summary>
    /// Frame counter and timer for the hand-driven climb and walk frames in UpdateSlide, reset by
    /// InitSlide.
    /// </summary>
    private int slideMotionindex = 0;
    private float slideMotionTimer = 0;


    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // Icons skip the cage setup here; InitOnEnable handles their atlas and motion.
        if (iconFlag)
        {
            return;
        }

        // Unity runs OnEnable before Start, so InitOnEnable has already run once by the time this
        // loads the atlas.
        ChangeAtlas(catNo, identityNo);
        if (!moveIconFlag)
        {
            SetDefaultScale();
            // Forcing None first means any random pick other than None resets the frame index and
            // timer in Init.
            motionType = MotionType.None;
            ChangeMotionRandom();
        }
        // Bounds must be set before the clamp below; outside the Cage scene InitWall leaves them
        // as they were.
        InitWall();

        CheckCollisionWall();
    }

    void OnEnable()
    {
        InitOnEnable();
    }

    /// <summary>
    /// OnEnableで必要な初期化処理.
    /// </summary>
    public void InitOnEnable()
    {
        // Icons pick their atlas and a random idle motion every time they are enabled, unless they
        // are moving icons.
        if (iconFlag)
        {
            ChangeAtlas(catNo, identityNo);
            if (!moveIconFlag)
            {
                SetDefaultScale();

                ChangeMotionRandom();
            }
        }
        else if (!moveIconFlag)
        {
            // Non-icon cats come back released from any catch and standing in None, or FatNone
            // when full.
            InitStationary();
        }

        // The depth base is re-read on each enable; UpdateMove adds a height-based offset to it
        // every frame.
        SetDefaultPosZ();
    }

    private void SetDefaultPosZ()
    {
        if (cageManager != null)
        {
            // With a cage, every cat takes the same base z from catBase, so the per-height depth
            // offsets compare across cats.
            catPosZ = cageManager.catBase.transform.localPosition.z;
        }
        else
        {
            catPosZ = this.gameObject.transform.localPosition.z;
        }
    }

    public void SetDefaultScale()
    {
        // Width is cached on the first call only, so later sprite size changes do not alter the
        // cat's margins or icon hit box.
        if(catDefaultScaleX == 0)
            catDefaultScaleX = catSprite.width;
        catScaleX = catDefaultScaleX;

        scl = Vector3.one * scale;

        CatScale.transform.localScale = scl;

        // Half of the scaled width, used as a margin by CheckCollisionWall. Example: width 100 at
        // scale 0.8 gives 40.
        catScaleHalf = catDefaultScaleX * scale * 0.5f;

        if (boxCollider != null && iconFlag)
        {
            // Icon colliders divide by scale: width 100 at scale 0.5 gives a 200 by 200 box with
            // depth 0. SetCat never produces a scale of 0.
            scl = Vector3.one * (catDefaultScaleX / scale);
            scl.z = 0f;
            boxCollider.size = scl;
        }
    }

    /// <summary>
    /// モーションを初期化.
    /// </summary>
    /// <param name="differentMotion">モーション名が変わるか</param>
    private void Init(bool differentMotion)
    {
        // The duration timer always restarts, even when the same motion is re-entered.
        motionTimer = 0;
        animeFlag = true;
        // Re-entering the same motion keeps the frame index and frame timer, so a looping
        // animation continues instead of jumping back to frame 0.
        if (differentMotion)
        {
            spriteIndex = 0;
            changeTimer = 0;
        }
        // Runs after the index reset so it never reads past the new motion's frame list.
        ChangeSprite();
        // Comes last because it may itself change the motion again, for example FatWalk falling
        // back to Sleep when the bed is hidden.
        SetMoveAction();
    }

    // Update is called once per frame
    void Update()
    {
        beforePos = transform.localPosition;

        // Icons only animate; they neither move nor react to items.
        if (iconFlag)
        {
            UpdateMotion();
            return;
        }

        // While caught, the cat only follows the finger. Zeroing the rotation clears any tilt left
        // over from the slide climb.
        if (catchFlag)
        {
            UpdateCatch();
            transform.localEulerAngles = Vector3.zero;
            return;
        }
        // Order matters: UpdateMove advances motionTimer and may change the motion before
        // UpdateHurdle and UpdateSlide read the flags and progress.
        UpdateMotion();
        UpdateMove();
        UpdateHeart();
        UpdateHurdle();
        UpdateSlide();

        // Any movement made this frame by the updates above is undone.
        if (posStopFlag)
        {
            transform.localPosition = beforePos;
        }
    }

    private void UpdateMotion()
    {
        var index = (int)motionType;
        // Frames flip only while animeFlag is set and the frame timer is below the interval. A
        // non-looping motion parks the timer at the interval, which stops flipping until Init
        // resets it.
        if (animeFlag && changeTimer < catMotion[index].changeTime)
        {
            changeTimer += Time.deltaTime;
            if (changeTimer >= catMotion[index].changeTime)
            {
                // Example: Stroke has changeTime 0.25 and frames _4 and _5, so the frame
                // alternates every quarter second and wraps to 0 because Stroke loops.
                spriteIndex++;
                changeTimer = 0f;
                if (spriteIndex >= catMotion[index].spriteNameList.Count)
                {
                    if (catMotion[index].loop)
                    {
                        spriteIndex = 0;
                    }
                    else
                    {
                        // Non-looping motions stay on their last frame; for a one-frame motion
                        // such as None, that is index 0 after the first interval.
                        spriteIndex = catMotion[index].spriteNameList.Count - 1;
                        changeTimer = catMotion[index].changeTime;
                    }
                }
                ChangeSprite();
            }
        }
    }

    /// <summary>
    /// 次のモーションへ.
    /// </summary>
    public void ChangeMotion()
    {
        // Restarts the current motion's duration and move action without resetting its frames.
        Init(false);
    }

    public void ChangeMotion(MotionType motionType)
    {
        // Compare before overwriting, so Init knows whether the frame list changed.
        bool differentMotion = this.motionType != motionType;
        this.motionType = motionType;
        Init(differentMotion);
    }

    /// <summary>
    /// 画像を切り替える.
    /// </summary>
    /// <param name="catNo">猫の画像番号で.</param>
    /// <param name="identityNo">ポーズの画像番号で.</param>
    public void ChangeAtlas(Int32 catNo, Int32 identityNo)
    {
        this.catNo = catNo;
        this.identityNo = identityNo;

        // Needs MainManager.instance to exist; the atlas is chosen by catNo alone.
        catSprite.atlas = MainManager.instance.catAtlasList.GetAtlas(catNo);
        // Refresh the sprite name so the new atlas shows the current motion's frame.
        ChangeSprite();
    }

    public void ChangeInfo(int strokeNum, int eatNum, int needStrokeNum, int needEatNum)
    {
        // Overwrites both counters and both thresholds, then recomputes loveMax directly, without
        // the achievement and icon updates that CheckLove performs.
        thisStrokeNum = strokeNum;
        thisEatNum = eatNum;
        strokeLoveNum = needStrokeNum;
        eatLoveNum = needEatNum;
        loveMax = CheckLoveMax(thisStrokeNum, thisEatNum, catNo, identityNo, strokeLoveNum, eatLoveNum);
    }

    /// <summary>
    /// 一緒の場所にいる猫を変える.
    /// </summary>
    public bool ChangeCatCage()
    {
        // Defaults used when cage 0 holds no cats: atlas 1, pose 0.
        int cageCatNo = 1;
        int cageIdentityNo = 0;
        int cageNo = 0;

        List<Tbl_User_Item> cageCats = CageManager.GetCageCats(cageNo);
        if (cageCats.Count > 0)
        {
            // Random.Range on ints excludes the max, so any listed cat can be picked.
            int index = UnityEngine.Random.Range(0, cageCats.Count);
            // Passing false only copies the numbers and scale; the ChangeAtlas call below applies
            // the atlas.
            SetCat(cageCats[index], false);
            cageCatNo = catNo;
            cageIdentityNo = identityNo;
        }

        ChangeAtlas(cageCatNo, cageIdentityNo);

        return cageCats.Count > 0;
    }

    public bool ChangeCatCage(Tbl_User_Item cat)
    {
        // A null cat is refused without touching the current cat.
        if (cat == null) { return false; }

        SetCat(cat, false);

        ChangeAtlas(catNo, identityNo);

        return true;
    }

    /// <summary>
    /// ユーザーの猫に指定した猫がいるか.
    /// </summary>
    public static bool CheckCageCat(int cageNo, int catNo, int identityNo)
    {
        List<Tbl_User_Item> cageCats = CageManager.GetCageCats(cageNo);

        // Null entries are skipped; a match needs item_id equal to catNo and state03 equal to the
        // pose.
        for (int i = 0, max = cageCats.Count; i < max; i++)
        {
            if (cageCats[i] == null) { continue; }

            if (cageCats[i].item_id == catNo && cageCats[i].state03 == identityNo)
            {
                return true;
            }
        }

        return false;
    }

    public void SetCat(Tbl_User_Item item, bool change)
    {
        catNo = item.item_id;
        identityNo = item.state03;
        // state04 holds the scale as a percentage: 80 gives 0.8, while 0 or below falls back to 1.
        // Setting scale already calls SetDefaultScale.
        if (item.state04 > 0) { scale = item.state04 / 100f; }
        else { scale = 1f; }

        // Callers that pass false apply the atlas themselves.
        if (change)
        {
            ChangeAtlas(catNo, identityNo);
            SetDefaultScale();
        }
    }

    /// <summary>
    /// 画像を変更する.
    /// </summary>
    public void ChangeSprite()
    {
        // Example: catNo 3 in Eat at index 1 gives hamster_3_9. spriteIndex must be valid for the
        // current motion's list.
        catSprite.spriteName = ImageName + catNo + catMotion[(int)motionType].spriteNameList[spriteIndex];
    }

    /// <summary>
    /// ランダムな行動を行う.
    /// </summary>
    public void ChangeMotionRandom()
    {
        // Random.Range on ints excludes Max, so the pick is None, Look, Walk, Run, Sleep or
        // Scratch (20 to 25).
        MotionType type = (MotionType)UnityEngine.Random.Range((int)MotionType.None, (int)MotionType.Max);
        ChangeMotion(type);
    }

    /// <summary>
    ///  シナリオ通りの次の行動へ.
    /// </summary>
    public void ChangeMotionNext()
    {
        // Steps to the next enum value. Past Scratch it wraps to FatNone when the cat is full and
        // to None otherwise.
        int next = (int)motionType + 1;

        if (next >= (int)MotionType.Max)
        {
            if (fatFlag)
            {
                next = (int)MotionType.FatNone;
            }
            else
            {
                next = (int)MotionType.None;
            }
        }
        ChangeMotion((MotionType)next);
    }

    /// <summary>
    /// モーションの種類に合わせて猫を移動させる.
    /// </summary>
    private void UpdateMove()
    {
        var index = (int)motionType;
        // Motions with a null MoveAction, such as Catch, do not advance motionTimer, so they never
        // time out.
        if (catMotion[index].MoveAction != null)
        {
            // prevMotionTimer lets UpdateWalkRun clip the final step to the exact duration.
            prevMotionTimer = motionTimer;
            motionTimer += Time.deltaTime;
            catMotion[index].MoveAction();
        }
        // Depth follows height: z = catPosZ + (y - 400) / 800 * 100, so y 400 adds 0, y 0 adds -50
        // and y -400 adds -100.
        if (!moveIconFlag)
        {
            pos = gameObject.transform.localPosition;
            pos.z = catPosZ;
            pos.z += (pos.y - WallY) / (WallY * 2) * DepthMax;
            gameObject.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// モーションの種類に合わせて猫を移動させるメソッドをセットする.
    /// </summary>
    public void SetMoveAction()
    {
        var index = (int)motionType;
        // Each entry's base duration is re-read on every change, so runtime overrides such as
        // ChaseToy's 0.3 s take effect.
        motionTime = catMotion[index].motionTime;
        if (catMotion[index].motionTimeRandom)
        {
            // Adds up to half again: a 2 s motion lasts between 2 and 3 s.
            motionTime += UnityEngine.Random.Range(0f, motionTime * RandomMotionTimeRatio);
        }

        // These flags are recomputed on every change. Other cats scan them to keep the toy,
        // hurdle, slide and pool to one user.
        toyFlag = motionType == MotionType.Stroll;
        toySeeFlag = motionType == MotionType.SeeToy || motionType == MotionType.ChaseToy;

        hurdleFlag = motionType == MotionType.Hurdle;
        slideFlag = motionType == MotionType.Slide;

        drinkWaterFlag = motionType == MotionType.DrinkWater;

        // Runs only when a motion other than Sleep or WakeUp starts. CheckFat sets bedSleepFlag
        // after its ChangeMotion(House), so entering House does not trigger this, but the later
        // change from House to None does. That change places the cat 100 right and 30 below the
        // bed, shows it again, and ends the bed only if no other cat still sleeps there.
        if (bedSleepFlag && motionType != MotionType.Sleep && motionType != MotionType.WakeUp)
        {
            bedSleepFlag = false;
            if (!cageManager.CheckBedSleepCat())
            {
                cageManager.bed.End();
            }

            gameObject.transform.localPosition = cageManager.bed.transform.localPosition + new Vector3(bedOutDisplacePosX, bedOutDisplacePosY, 0);
            catSprite.flip = UIBasicSprite.Flip.Horizontally;
            boxCollider.enabled = true;
            catSprite.enabled = true;
        }

        // Leaving the wheel frees it for other cats and drops this cat 60 units. CheckWheel sets
        // wheelFlag only after ChangeMotion(Wheel), so entering the wheel does not trigger this.
        if (wheelFlag && motionType != MotionType.Wheel)
        {
            wheelFlag = false;
            cageManager.wheel.useFlag = false;
            gameObject.transform.localPosition += new Vector3(0, WheelDisPos, 0);
        }
        // Delegates are stored in this cat's table entry, and UpdateMove calls them each frame
        // until the next change.
        switch ((MotionType)index)
        {
            case MotionType.WakeUp:
            case MotionType.Stroll:
            case MotionType.Angry:
            case MotionType.SeeToy:
            case MotionType.Hurdle:
            case MotionType.FatAngry:
            case MotionType.FatNone:
            case MotionType.Wheel:
            case MotionType.GiveUp:
            case MotionType.Slide:
            case MotionType.None:
            case MotionType.Sleep:
            case MotionType.Scratch:
                catMotion[index].MoveAction = UpdateMotionTime;
                break;
            case MotionType.Stroke:
            case MotionType.StrokeStomach:
                // Stroke and StrokeStomach also start the heart, which is skipped if one is
                // already rising.
                HeartTweenStart();
                catMotion[index].MoveAction = UpdateMotionTime;
                break;
            case MotionType.Eat:
                catMotion[index].MoveAction = UpdateEat;
                break;
            case MotionType.DrinkWater:
                catMotion[index].MoveAction = UpdateDrinkWater;
                break;
            case MotionType.Look:
                catMotion[index].MoveAction = UpdateLook;
                break;
            case MotionType.Walk:
                catMotion[index].MoveAction = UpdateWalkRun;
                // Walk uses the base random velocity and Run four times it. FatWalk heads for the
                // bed instead, and touch and toy motions keep the velocity their setter already
                // computed.
                SetRandomVelocity(1f);
                break;
            case MotionType.FatWalk:
                catMotion[index].MoveAction = UpdateWalkRun;
                SetVelocityBed();
                break;
            case MotionType.Run:
                catMotion[index].MoveAction = UpdateWalkRun;
                SetRandomVelocity(4f);
                break;
            case MotionType.TouchWalk:
            case MotionType.TouchRun:
            case MotionType.ChaseToy:
                catMotion[index].MoveAction = UpdateWalkRun;
                break;
            case MotionType.House:
                catMotion[index].MoveAction = UpdateBedSleep;
                break;
            // Reached by Catch, which then has no move action.
            default:
                catMotion[index].MoveAction = null;
                break;
        }
    }

    /// <summary>
    /// ランダム方向に動かす.
    /// </summary>
    private void SetRandomVelocity(float multiple)
    {
        // Each axis starts in [-25, 25) and is pushed 25 away from zero, so its size is 25 to 50,
        // or stays 0 if the draw was exactly 0. Example: x 10 becomes 35, and Run (multiple 4) at
        // scale 1 turns that into 140 units per second.
        velocity = new Vector3(UnityEngine.Random.Range(-MinSpeedX, MaxSpeedX), UnityEngine.Random.Range(-MaxSpeedX, MaxSpeedY), 0);
        if (velocity.x > 0)
        {
            velocity.x += MinSpeedX;
        }
        else if (velocity.x < 0)
        {
            velocity.x -= MinSpeedX;
        }
        if (velocity.y > 0)
        {
            velocity.y += MinSpeedY;
        }
        else if (velocity.y < 0)
        {
            velocity.y -= MinSpeedY;
        }

        velocity *= multiple * scale;

        // Face the direction of horizontal travel.
        SetDirection(velocity.x);
    }

    public void SetTouchVelocity(Vector3 touchPos, bool checkLoveMax = false)
    {
        // Use the cat's own depth so distance and velocity are measured in the plane.
        touchPos.z = gameObject.transform.localPosition.z;

        MotionType motionType;
        var distance = Vector3.Distance(touchPos, gameObject.transform.localPosition);
        pos = touchPos - gameObject.transform.localPosition;
        // Farther than 300 units means run, otherwise walk. Both last 1.5 s, so velocity is
        // distance / 1.5; a touch 450 units away gives a run at 300 per second.
        if (distance > DistanceRun)
        {
            motionType = MotionType.TouchRun;
        }
        else
        {
            motionType = MotionType.TouchWalk;
        }
        // The follow-up is rewritten only when asked; otherwise the entry keeps whatever it was
        // last set to, which starts as Stroke.
        if (checkLoveMax)
        {
            catMotion[(int)motionType].nextMotionType = loveMax ? MotionType.StrokeStomach : MotionType.Stroke;
        }

        // Set before ChangeMotion because SetMoveAction leaves the velocity of the touch motions
        // as it is.
        velocity = pos / catMotion[(int)motionType].motionTime;

        SetDirection(velocity.x);
        ChangeMotion(motionType);
    }

    /// <summary>
    /// タッチした場所のおもちゃに見に行かせる.
    /// </summary>
    public void SetTouchVelocityToy(Vector3 touchPos)
    {
        MotionType motionType;
        Vector3 pos = gameObject.transform.localPosition;
        touchPos.z = pos.z;

        float multiple;
        // multiple is +1 when the toy is to the right and -1 otherwise, which keeps the cat on its
        // near side of the toy.
        multiple = (touchPos.x - transform.localPosition.x > 0) ? 1 : -1;
        // GetGap(s, 0.5) is 0.5 + 0.5 s, so at scale 0.6 the offsets become 24 sideways and 40 up.
        touchPos.x -= ToyDisplacePosX * GetGap(CatScale.transform.localScale.x, 0.5f) * multiple;
        touchPos.y += ToyDisplacePosY * GetGap(CatScale.transform.localScale.y, 0.5f);

        this.pos = touchPos - gameObject.transform.localPosition;

        motionType = MotionType.ChaseToy;
        catMotion[(int)motionType].nextMotionType = MotionType.Stroll;
        // Overrides the table so the dash always takes 0.3 s and then goes to Stroll; the override
        // persists for later ChaseToy uses.
        catMotion[(int)motionType].motionTime = 0.3f;

        velocity = this.pos / catMotion[(int)motionType].motionTime;

        SetDirection(multiple);
        ChangeMotion(motionType);

        // The cat has reacted, so its exclamation mark is hidden.
        SetExclamationLabel(false);
    }

    /// <summary>
    /// ベッドの方へ猫をいかせる.
    /// </summary>
    public void SetVelocityBed()
    {
        // Only a visible bed is a target; otherwise the full cat sleeps where it is and its
        // fullness is cleared.
        if (cageManager.bed.itemSprite.gameObject.activeSelf)
        {
            Vector3 pos = cageManager.bed.transform.localPosition;
            pos.z = gameObject.transform.localPosition.z;
            this.pos = pos - gameObject.transform.localPosition;
            MotionType motionType = MotionType.FatWalk;
            velocity = this.pos / catMotion[(int)motionType].motionTime;
            // Only the direction survives normalizing: the speed is always 50 units per second
            // whatever the distance, and a cat already at the bed gets zero velocity.
            velocity = velocity.normalized * FatWalkSpeed;

            SetDirection(velocity.x);
        }
        else
        {
            // This nested ChangeMotion runs inside SetMoveAction for FatWalk, so the motion ends
            // up as Sleep.
            ChangeMotion(MotionType.Sleep);
            fatFlag = false;
            fatCount = 0;
        }
    }

    /// <summary>
    /// 移動に合わせて左右反転させる.
    /// </summary>
    public void SetDirection(float velX)
    {
        // Positive x flips the sprite; zero and negative values show it unflipped.
        if (velX > 0)
        {
            catSprite.flip = UIBasicSprite.Flip.Horizontally;
        }
        else
        {
            catSprite.flip = UIBasicSprite.Flip.Nothing;
        }
    }

    /// <summary>
    /// 時間によって行動.
    /// </summary>
    private void UpdateMotionTime()
    {
        var index = (int)motionType;
        // Fires on the first frame the duration is reached or passed.
        if (motionTimer >= motionTime)
        {
            if (catMotion[index].nextMotionType == MotionType.RandomType)
            {
                // Checks run left to right and stop at the first one that starts a motion, so
                // fullness, then food, sleep, water, hurdle, wheel, toy and slide take priority in
                // that order. An idle motion is drawn only if none of them fires.
                if (!CheckFat() && !CheckEat() && !CheckSleep() && !CheckDrinkWater() && !CheckHurdle() && !CheckWheel() && !CheckDangleToy() && !CheckSlide())
                {
                    ChangeMotionRandom();
                }
            }
            else
            {
                // CheckFat can divert a cat even in fixed sequences.
                if (!CheckFat())
                {
                    ChangeMotion(catMotion[index].nextMotionType);
                }
            }
        }
    }

    /// <summary>
    /// キョロキョロさせる.
    /// </summary>
    private void UpdateLook()
    {
        motionDeltaTimer += Time.deltaTime;
        // Flips about four times per motion; a 2.5 s Look flips every 0.625 s. Init does not reset
        // motionDeltaTimer, so time left over from an earlier motion counts toward the first flip.
        if (motionDeltaTimer >= motionTime / LookNum)
        {
            if (catSprite.flip == UIBasicSprite.Flip.Nothing)
            {
                catSprite.flip = UIBasicSprite.Flip.Horizontally;
            }
            else
            {
                catSprite.flip = UIBasicSprite.Flip.Nothing;
            }
            motionDeltaTimer = 0;
        }
        UpdateMotionTime();
    }

    /// <summary>
    /// 歩いて、走らせる.
    /// </summary>
    private void UpdateWalkRun()
    {
        pos = gameObject.transform.localPosition;
        var deltaTime = Time.deltaTime;
        // On the last frame only the remaining time is used. With motionTime 1.5 and
        // prevMotionTimer 1.48 the step is 0.02 s, so total travel is exactly velocity times
        // duration.
        if (motionTimer >= motionTime)
        {
            deltaTime = motionTime - prevMotionTimer;
        }
        pos += velocity * deltaTime;
        gameObject.transform.localPosition = pos;

        // Clamp before UpdateMotionTime so the next motion starts inside the bounds.
        CheckCollisionWall();

        UpdateMotionTime();
    }

    /// <summary>
    /// 食事をさせる.
    /// </summary>
    private void UpdateEat()
    {
        motionDeltaTimer += Time.deltaTime;
        // Plays a chewing sound every 0.6 s while eating.
        if (motionDeltaTimer >= 0.6f)
        {
            MainManager.instance.PlaySound(MainManager.SoundType.EatFood);
            motionDeltaTimer = 0;
        }
        // If the bowl is picked up mid-meal, the cat gets angry and the rest of this frame,
        // including any reward, is skipped.
        if (cageManager != null && cageManager.bowl != null && cageManager.bowl.stationaryMove != null && cageManager.bowl.stationaryMove.catchFlag)
        {
            if (fatFlag)
            {
                ChangeMotion(MotionType.FatAngry);
            }
            else
            {
                ChangeMotion(MotionType.Angry);
            }
            MainManager.instance.PlaySound(MainManager.SoundType.Cry);
            return;
        }

        // The reward is given once, on the frame the meal's timer runs out, just before
        // UpdateMotionTime ends the motion. At scale 1 the coin appears at +30, +60 from the cat
        // and the level points at -30, +60.
        if (trainingLevelManager && motionTimer >= motionTime)
        {
            Vector3 levelPointOffset = new Vector3(bedOutDisplacePosY, 60, 0) * catScale.transform.localScale.x;

            Vector3 coinOffset = new Vector3(ToyDisplacePosX, 60, 0) * catScale.transform.localScale.x;
            trainingLevelManager.GiveCoin(transform.localPosition + coinOffset, catScale.transform.localScale);

            trainingLevelManager.AddLevelPoint(1, true, transform.localPosition + levelPointOffset, catScale.transform.localScale);
        }

        UpdateMotionTime();
    }

    /// <summary>
    /// ベッド内で寝る動作
    /// </summary>
    private void UpdateBedSleep()
    {
        motionDeltaTimer += Time.deltaTime;

        // A hidden bed evicts the cat. bedSleepFlag is cleared before ChangeMotion(None), so
        // SetMoveAction does not also move the cat beside the bed.
        if (cageManager != null && cageManager.bed != null && cageManager.bed.stationaryMove != null && !cageManager.bed.gameObject.activeSelf)
        {
            bedSleepFlag = false;
            boxCollider.enabled = true;
            catSprite.enabled = true;
            ChangeMotion(MotionType.None);
            if (!cageManager.CheckBedSleepCat())
            {
                cageManager.bed.End();
            }
        }

        // After an eviction the motion is None with a fresh timer, so this call does nothing on
        // that frame.
        UpdateMotionTime();
    }

    /// <summary>
    /// 水を飲む.
    /// </summary>
    private void UpdateDrinkWater()
    {
        motionDeltaTimer += Time.deltaTime;
        if (motionDeltaTimer >= 0.6f)
        {
            MainManager.instance.PlaySound(MainManager.SoundType.DrinkWater);
            motionDeltaTimer = 0;
        }

        // Taking the pool away mid-drink makes the cat angry, using the full variant when it is
        // fat.
        if (cageManager != null && cageManager.pool != null && cageManager.pool.stationaryMove != null && cageManager.pool.stationaryMove.catchFlag)
        {
            if (!fatFlag)
            {
                ChangeMotion(MotionType.Angry);
            }
            else
            {
                ChangeMotion(MotionType.FatAngry);
            }
            MainManager.instance.PlaySound(MainManager.SoundType.Cry);
            return;
        }

        UpdateMotionTime();
    }

    /// <summary>
    /// ケージにいる猫を掴む.
    /// </summary>
    private void UpdateCatch()
    {
        pos = Vector3.zero;
        var isTouch = false;
        // Only the first touch is followed.
        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
            pos = touch.position;
            isTouch = true;
        }
        if (isTouch)
        {
            // Converts from screen to world through the assigned camera, then forces local z to
            // twice catPosZ.
            gameObject.transform.position = camera.ScreenToWorldPoint(pos);
            pos = gameObject.transform.localPosition;
            pos.z = catPosZ * 2;
            gameObject.transform.localPosition = pos;
        }
        else
        {
            // No touch means release: the cat stays where it is and returns to None or FatNone.
            InitStationary();
        }
        // Clamp in both cases so a drag cannot leave the cage bounds.
        CheckCollisionWall();
    }

    private void InitWall()
    {
        // The constants are used as bounds only in the scene named Cage; elsewhere, callers use
        // the overload.
        if (Application.loadedLevelName == "Cage")
        {
            InitWall(WallX, WallY, WallYTopGap, WallYUnderGap);
        }
    }

    public void InitWall(float wallX, float wallY, float wallYTopGap, float wallYUnderGap)
    {
        this.wallX = wallX;
        this.wallY = wallY;
        this.wallYTopGap = wallYTopGap;
        this.wallYUnderGap = wallYUnderGap;

        // Recomputed here because scale may have changed since SetDefaultScale last ran.
        catScaleHalf = catDefaultScaleX * scale * 0.5f;

        //ギリギリだと下がり過ぎだったので補正
        if (wallYTopGap != 0 && scale < 1)
        {
            this.wallYTopGap += 16f;
        }
    }

    public void CheckCollisionWall()
    {
        // nonWall turns all clamping off.
        if (nonWall)
        {
            return;
        }

        pos = gameObject.transform.localPosition;
        // The horizontal range is [-wallX + half, wallX - half]; with wallX 240 and half 50 that
        // is -190 to 190.
        if (pos.x <= -wallX + catScaleHalf)
        {
            pos.x = -wallX + catScaleHalf;
        }
        else if (pos.x >= wallX - catScaleHalf)
        {
            pos.x = wallX - catScaleHalf;
        }
        // The bottom keeps the under gap: -400 + 50 + 100 = -250 with the default constants and
        // half 50.
        if (pos.y <= -wallY + catScaleHalf + wallYUnderGap)
        {
            pos.y = -wallY + catScaleHalf + wallYUnderGap;
        }
        else if (wallYTopGap != 0)
        {
            // With a top gap, the limit uses the unscaled half width and ignores scale: width 100
            // and gap 100 give 400 - 50 - 100 = 250.
            if (pos.y >= wallY - catDefaultScaleX / 2f - wallYTopGap)
            {
                pos.y = wallY - catDefaultScaleX / 2f - wallYTopGap;
            }
        }
        else if (pos.y >= wallY - catScaleHalf)
        {
            pos.y = wallY - catScaleHalf;
        }
        gameObject.transform.localPosition = pos;
    }

    private void TouchEventStationary()
    {
        // Any of these conditions cancels a pending long press and resets its timer.
        if (catchFlag || CheckCatchAll() || cageManager == null || cageManager.CheckEmptyCollisionCatch() || cageManager.CheckItemCatch() || CheckCatSelectWindowOpen() || hurdleFlag)
        {
            count = 0;
            return;
        }
        count += Time.deltaTime;
        // Holding for 0.5 s or more catches the cat, or opens the status window for icons.
        if (count >= CatchLimit)
        {
            SetStationary();
        }
    }

    /// <summary>
    /// キャット選択ウィンドウが表示されているか
    /// </summary>
    private bool CheckCatSelectWindowOpen()
    {
        // True only for non-icon cats while a cage window is open.
        return cageManager.CheckWindowOpen() && !iconFlag;
    }

    private void SetStationary()
    {
        count = 0;
        if (iconFlag)
        {
            if (cageManager)
            {
                // Icons open the status window with this cat's numbers and scale instead of being
                // caught.
                cageManager.OpenCatStatusWindow(catNo, identityNo, scale);
            }
        }
        else
        {
            // The caught cat turns half transparent and uses Catch, whose null move action leaves
            // all movement to UpdateCatch.
            catchFlag = true;
            catSprite.alpha = 0.5f;
            ChangeMotion(MotionType.Catch);
        }
    }

    private void InitStationary()
    {
        count = 0;
        if (!iconFlag)
        {
            catchFlag = false;
            catSprite.alpha = 1f;

            // Releasing keeps fullness: a full cat returns to FatNone.
            if (!fatFlag)
            {
                ChangeMotion(MotionType.None);
            }
            else
            {
                ChangeMotion(MotionType.FatNone);
            }
        }
    }

    private void CancelStationary()
    {
        count = 0;
        if (!iconFlag)
        {
            // A short touch counts as a stroke; icons ignore it.
            SetStroke();
        }
    }

    void OnDisable()
    {
        // InitHurdle must run first, because InitStationary changes the motion, which clears
        // hurdleFlag and would make InitHurdle skip its reset.
        InitHurdle();
        InitStationary();
    }

    private void TouchEventDown()
    {
        // CheckStroke is true while the cat is being stroked, angry, waking, full and angry, or on
        // the hurdle, wheel or slide, so touches during those motions are ignored.
        if (CheckStroke() || cageManager == null || cageManager.CheckEmptyCollisionCatch() || CheckCatSelectWindowOpen())
        {
            return;
        }
        CancelStationary();
    }

    private void TouchEventMove()
    {
        // Moves also wait while any cat is held or an item is being carried.
        if (CheckCatchAll() || CheckStroke() || cageManager == null || cageManager.CheckEmptyCollisionCatch() || cageManager.CheckItemCatch() || CheckCatSelectWindowOpen())
        {
            return;
        }
        CancelStationary();
    }

    private void TouchEventUp()
    {
        // Lifting the finger releases the cat unless it is busy or a window is open.
        if (CheckStroke() || cageManager == null || cageManager.CheckEmptyCollisionCatch() || cageManager.CheckWindowOpen())
        {
            return;
        }
        InitStationary();
    }

    /// <summary>
    /// 掴まれている猫がいるか.
    /// </summary>
    public bool CheckCatchAll()
    {
        if (cageManager == null)
        {
            return false;
        }

        // Scans the first CreateCatMax cage cats; inactive cats do not count.
        for (var i = 0; i < CageManager.CreateCatMax; i++)
        {
            if (cageManager.catList[i].gameObject.activeSelf && cageManager.catList[i].catchFlag)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 撫でる.
    /// </summary>
    private void SetStroke()
    {
        if (cageManager != null)
        {
            // Other held cats are released before this one reacts.
            cageManager.InitStationaryNotCat();
        }
        catchFlag = false;
        catSprite.alpha = 1f;
        // The reaction depends on the current motion: a sleeping cat wakes, and a full, eating or
        // drinking cat gets angry with a cry. Only in other cases does a stroke count.
        if (motionType == MotionType.Sleep)
        {
            ChangeMotion(MotionType.WakeUp);
        }
        else if (motionType == MotionType.FatNone || motionType == MotionType.FatWalk)
        {
            ChangeMotion(MotionType.FatAngry);
            MainManager.instance.PlaySound(MainManager.SoundType.Cry);
        }
        else if (motionType == MotionType.Eat)
        {
            if (!fatFlag)
            {
                ChangeMotion(MotionType.Angry);
            }
            else
            {
                ChangeMotion(MotionType.FatAngry);
            }
            MainManager.instance.PlaySound(MainManager.SoundType.Cry);
        }
        else if (motionType == MotionType.DrinkWater)
        {
            if (!fatFlag)
            {
                ChangeMotion(MotionType.Angry);
            }
            else
            {
                ChangeMotion(MotionType.FatAngry);
            }
            MainManager.instance.PlaySound(MainManager.SoundType.Cry);
        }
        else if (motionType != MotionType.Stroke)
        {
            // Counted strokes happen only here, once per touch that reaches SetStroke while the
            // cat is idle or moving.
            ChangeMotion(MotionType.Stroke);
            MainManager.instance.PlaySound(MainManager.SoundType.Stroke);

            // In visit mode only the friend's stroke value is recorded; no local counters or
            // rewards change.
            if (VisitManager.VisitMode)
            {
                VisitManager.AddFriendStrokeValue(VisitManager.StrokeType.Stroke);
            }
            else
            {
                // StrokeNum is static and shared by all cats; the per-cat total comes back from
                // the save layer.
                StrokeNum++;
                var achieve = AchieveManager.CheckAchieve(AchieveManager.AchieveType.Stroke, StrokeNum);
                // thisStrokeNum becomes the saved per-cat count returned by AddDataState, which
                // CheckLove then compares with strokeLoveNum.
                thisStrokeNum = SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, catNo, identityNo, SaveData.EtcData.StrokeCount, 1);
                SaveData.instance.loginStrokeNum++;
                Debug.Log("猫ちゃんの撫で総数" + StrokeNum);

                // Achievement unlocks run first, then the love check, then the per-login tired
                // window, all using the new counts.
                CheckAchieve(achieve);
                CheckLove();
                CheckUserStroke();

                cageManager.PlayStrokeNum();

                //育成レベルの加算と表示
                if (trainingLevelManager)
                {
                    // Uses the same coin and level-point offsets as after a meal.
                    Vector3 levelPointOffset = new Vector3(bedOutDisplacePosY, 60, 0) * catScale.transform.localScale.x;

                    Vector3 coinOffset = new Vector3(ToyDisplacePosX, 60, 0) * catScale.transform.localScale.x;
                    trainingLevelManager.GiveCoin(transform.localPosition + coinOffset, catScale.transform.localScale);

                    trainingLevelManager.AddLevelPoint(1, true, transform.localPosition + levelPointOffset, catScale.transform.localScale);
                    Debug.Log("育成レベル:" + TrainingLevelManager.ChangeLevelNum());
                }
                //図鑑-通算なで数の加算
                if (collectionManager)
                {
                    collectionManager.SetNumConditionTypeAll(CollectionManager.Condition.Strok);
                }
                //チュートリアル攻略
                cageManager.HamsterStrokeTutorial();

                //実績でなで回数
                Cross.GooglePlayGamesInitialize.CheckAchieveStroke();
            }
        }
    }

    /// <summary>
    /// 撫でることが出来るか.
    /// </summary>
    private bool CheckStroke()
    {
        // True means the touch is ignored for stroking: the cat is already stroked, angry, waking,
        // or busy with the hurdle, wheel or slide.
        if (motionType == MotionType.Stroke || motionType == MotionType.StrokeStomach || motionType == MotionType.Angry || motionType == MotionType.WakeUp || motionType == MotionType.Hurdle || motionType == MotionType.Wheel || motionType == MotionType.Slide || motionType == MotionType.FatAngry)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// フレンドの猫をタッチに行かせることが出来るか
    /// </summary>
    public bool CheckDoubleTouchCome()
    {
        // False in any motion where the cat is busy, asleep, eating, drinking, full, on an item or
        // in the bed. Every item check uses this as its first gate.
        if (motionType == MotionType.Stroke || motionType == MotionType.StrokeStomach || motionType == MotionType.Angry || motionType == MotionType.WakeUp || motionType == MotionType.Sleep || motionType == MotionType.Eat || motionType == MotionType.DrinkWater || motionType == MotionType.Hurdle || motionType == MotionType.Wheel || motionType == MotionType.FatNone || motionType == MotionType.FatAngry || motionType == MotionType.FatWalk || motionType == MotionType.GiveUp || motionType == MotionType.House || motionType == MotionType.Slide)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// ハートを移動させる.
    /// </summary>
    private void HeartTweenStart()
    {
        // Only one heart at a time: a second stroke while it rises does not restart it.
        if (heartFlag)
        {
            return;
        }

        heartFlag = true;
        heartTimer = 0;

        heartSprite.alpha = 1;

        // Places the heart half the cat's width above the cat's centre, keeping the heart's own
        // depth.
        pos.x = 0;
        pos.y = catScaleX / 2f;
        pos.z = heartSprite.gameObject.transform.localPosition.z;
        heartSprite.gameObject.transform.localPosition = pos;

        // The tween moves the heart's local y. When it finishes, HeartTweenEnd runs on this cat,
        // which hides the heart and allows the next one.
        iTween.MoveTo(heartSprite.gameObject, iTween.Hash(
            "y", heartSprite.gameObject.transform.localPosition.y + HeartMoveY,
            "time", HeartTime,
            "easeType", iTween.EaseType.easeOutBack,
            "oncomplete", "HeartTweenEnd",
            "oncompletetarget", gameObject,
            "islocal", true));
    }

    /// <summary>
    /// ハートを移動させた後に行わさせるメソッド.
    /// </summary>
    private void HeartTweenEnd()
    {
        heartFlag = false;
        heartSprite.alpha = 0;
    }

    /// <summary>
    /// ハートの透明度を薄くしていき、見えなさせる.
    /// </summary>
    private void UpdateHeart()
    {
        if (heartFlag)
        {
            heartTimer += Time.deltaTime;
            // Linear fade: 1.2 at the start, 0.95 at 0.4 s and 0.7 at 0.8 s.
            percentage = HeartAlphaInit - (heartTimer / HeartTime) * HeartAlphaMinus;
            heartSprite.alpha = percentage;
        }
    }

    private bool CheckEat()
    {
        // Eating needs a free cat, a bowl nobody is holding, and bowl.CanEat() allowing it.
        if (!CheckDoubleTouchCome() || cageManager == null || cageManager.bowl.stationaryMove.catchFlag || !cageManager.bowl.CanEat())
        {
            return false;
        }

        // Overlap uses the cat's and the bowl's collider sizes as rectangles centred on their
        // local positions.
        if (cageManager.bowl.itemSprite.gameObject.activeSelf && CheckCollisionRect(gameObject.transform.localPosition, boxCollider.size, cageManager.bowl.gameObject.transform.localPosition, cageManager.bowl.boxCollider.size))
        {
            if (UnityEngine.Random.Range(0, 100) < EatPercentage)
            {
                MainManager.instance.PlaySound(MainManager.SoundType.EatFood);
                SetDirection(cageManager.bowl.gameObject.transform.localPosition.x - gameObject.transform.localPosition.x);
                ChangeMotion(MotionType.Eat);
                cageManager.bowl.EatFood();
                // Each meal counts toward fullness, in visit mode too; after FatMaxCount meals,
                // CheckFat makes the cat full.
                fatCount++;

                // Visit mode returns before the local totals, save data and rewards are updated.
                if (VisitManager.VisitMode)
                {
                    VisitManager.AddFriendStrokeValue(VisitManager.StrokeType.Eat);
                    return true;
                }

                EatNum++;
                var achieve = AchieveManager.CheckAchieve(AchieveManager.AchieveType.Eat, EatNum);
                thisEatNum = SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, catNo, identityNo, SaveData.EtcData.EatCount, 1);
                SaveData.instance.loginEatNum++;

                Debug.Log("猫ちゃんの食事総数" + EatNum);

                CheckAchieve(achieve);
                CheckLove();

                Cross.GooglePlayGamesInitialize.CheckAchieveEat();


                //図鑑-通算エサやりの加算
                if (collectionManager)
                {
                    collectionManager.SetNumConditionTypeAll(CollectionManager.Condition.Eat);
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 2つの四角が当たったか.
    /// </summary>
    private bool CheckCollisionRect(Vector3 pos1, Vector2 scl1, Vector3 pos2, Vector2 scl2)
    {
        // Axis-aligned test using centres and full sizes; rectangles that only touch at an edge
        // count as a hit. Example: centres 0 and 100 with widths 100 each meet at 50 and hit.
        if (pos1.x + scl1.x / 2f < pos2.x - scl2.x / 2f || pos1.x - scl1.x / 2f > pos2.x + scl2.x / 2f || pos1.y + scl1.y / 2f < pos2.y - scl2.y / 2f || pos1.y - scl1.y / 2f > pos2.y + scl2.y / 2f)
        {
            return false;
        }
        return true;
    }

    private bool CheckSleep()
    {
        // Every path returns false, so in the UpdateMotionTime chain this check never starts a
        // motion.
        if (!CheckDoubleTouchCome() || cageManager == null || cageManager.bed.stationaryMove.catchFlag || CheckStroke())
        {
            return false;
        }
        return false; //ベッドで寝るように仕様が変わった
    }

    /// <summary>
    /// アイテムを動かしているか.
    /// </summary>
    public void SetItemPos(Vector3 movePos)
    {
        gameObject.transform.localPosition += movePos;
    }

    /// <summary>
    /// おもちゃでさせる.
    /// </summary>
    private bool CheckDangleToy()
    {
        // No toy play while another cat is strolling at the toy, any cat has spotted it, or the
        // toy is being held.
        if (!CheckDoubleTouchCome() || cageManager == null || CheckStroke() || CheckToyCat() || CheckSeeToyCat() != null || cageManager.toy.stationaryMove.catchFlag)
        {
            return false;
        }

        if (cageManager.toy.gameObject.activeSelf && CheckCollisionRect(gameObject.transform.localPosition, boxCollider.size, cageManager.toy.gameObject.transform.localPosition, cageManager.toy.boxCollider.size))
        {
            if (UnityEngine.Random.Range(0, 100) < ToyPercentage)
            {
                pos = gameObject.transform.localPosition;

                float multiple, offsetY;
                Vector3 toyPos = cageManager.toy.transform.localPosition;
                multiple = (toyPos.x - transform.localPosition.x > 0) ? 1 : -1;
                // Same near-side offsets as SetTouchVelocityToy, so the cat appears next to the
                // toy on the side it came from.
                var posOffsetX = ToyDisplacePosX * GetGap(CatScale.transform.localScale.x, 0.5f) * multiple;
                offsetY = ToyDisplacePosY * GetGap(CatScale.transform.localScale.y, 0.5f);

                pos.x = cageManager.toy.gameObject.transform.localPosition.x - posOffsetX;
                pos.y = cageManager.toy.gameObject.transform.localPosition.y + offsetY;
                gameObject.transform.localPosition = pos;
                ChangeMotion(MotionType.Stroll);
                SetDirection(multiple);
                return true;
            }
        }

        return false;
    }

    public float GetScaleGap()
    {
        ///差分値を半分にして
        float multipleValue = 0.5f;

        // Half the width lost to scaling: width 100 at scale 0.8 gives 10.
        return (catDefaultScaleX - catDefaultScaleX * (CatScale.transform.localScale.x)) * multipleValue;
    }

    private float GetGap(float data, float multiple)
    {
        // Moves data toward 1 by the fraction multiple: data 0.6 with multiple 0.5 gives 0.8.
        return (1f - data) * multiple + data;
    }


    private bool CheckToyCat()
    {
        if (cageManager == null)
        {
            return false;
        }

        for (var i = 0; i < CageManager.CreateCatMax; i++)
        {
            if (cageManager.catList[i].gameObject.activeSelf && cageManager.catList[i].toyFlag)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// おもちゃが動かされた時にそちらの方向を向かせる + おもちゃを見つける処理.
    /// </summary>
    public void SetToy(Vector3 toyPos)
    {
        // Every cat told about the moved toy turns toward it.
        SetDirection(toyPos.x - transform.localPosition.x);

        // A cat already seeing or chasing the toy only turns. Otherwise it starts SeeToy, whose
        // follow-up is SeeToy again, so it keeps watching until it is sent to the toy.
        if (toySeeFlag)
        {
            return;
        }

        ChangeMotion(MotionType.SeeToy);
        SetExclamationLabel(true);
    }

    /// <summary>
    /// おもちゃを発見した猫が誰かいるか.
    /// </summary>
    public CatManager CheckSeeToyCat()
    {
        if (cageManager == null)
        {
            return null;
        }

        // Returns the first active cat found, or null.
        for (var i = 0; i < CageManager.CreateCatMax; i++)
        {
            if (cageManager.catList[i].gameObject.activeSelf && cageManager.catList[i].toySeeFlag)
            {
                return cageManager.catList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 水を飲む.
    /// </summary>
    private bool CheckDrinkWater()
    {
        int drinkWaterCatNum = CheckDrinkWaterCat();
        // The drinker count is taken first so the pool stays limited to one cat.
        if (!CheckDoubleTouchCome() || cageManager == null || drinkWaterCatNum >= 1 || cageManager.pool.stationaryMove.catchFlag || CheckStroke())
        {
            return false;
        }

        if (cageManager.pool.itemSprite.gameObject.activeSelf && CheckCollisionRect(gameObject.transform.localPosition, boxCollider.size, cageManager.pool.gameObject.transform.localPosition, cageManager.pool.boxCollider.size))
        {
            if (UnityEngine.Random.Range(0, 100) < DrinkWaterPercentage)
            {
                pos = gameObject.transform.localPosition;
                // Drinkers always stand at the pool plus (70, -110), unflipped.
                pos.x = cageManager.pool.gameObject.transform.localPosition.x + DrinkWaterDisplacePosX;
                pos.y = cageManager.pool.gameObject.transform.localPosition.y + DrinkWaterDisplacePosY;
                catSprite.flip = UIBasicSprite.Flip.Nothing;
                gameObject.transform.localPosition = pos;
                ChangeMotion(MotionType.DrinkWater);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 飲み水に入っている猫が誰かいるか.
    /// </summary>
    private int CheckDrinkWaterCat()
    {
        if (cageManager == null)
        {
            return 0;
        }

        int num = 0;

        for (var i = 0; i < CageManager.CreateCatMax; i++)
        {
            if (cageManager.catList[i].gameObject.activeSelf && cageManager.catList[i].drinkWaterFlag)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// ハードル遊び.
    /// </summary>
    private bool CheckHurdle()
    {
        if (!CheckDoubleTouchCome() || cageManager == null || CheckHurdleCat() || CheckStroke() || cageManager.hurdle.stationaryMove.catchFlag)
        {
            return false;
        }

        if (cageManager.hurdle.itemSprite.gameObject.activeSelf)
        {
            Vector3 hurdlePos = cageManager.hurdle.transform.localPosition;

            // A jump starts only when the hurdle is left of the cat, which then faces left.
            // HurdlePercentage 100 makes the jump certain once the rectangles overlap.
            if (hurdlePos.x < transform.localPosition.x)
            {

                if (CheckCollisionRect(gameObject.transform.localPosition, boxCollider.size, cageManager.hurdle.gameObject.transform.localPosition, cageManager.hurdle.boxCollider.size))
                {
                    if (UnityEngine.Random.Range(0, 100) < HurdlePercentage)
                    {
                        pos = gameObject.transform.localPosition;
                        pos.x = cageManager.hurdle.gameObject.transform.localPosition.x;
                        // The cat starts one unit above the hurdle; UpdateHurdle later subtracts
                        // that unit again.
                        pos.y = cageManager.hurdle.gameObject.transform.localPosition.y + 1f;
                        gameObject.transform.localPosition = pos;
                        SetDirection(-1);
                        ChangeMotion(MotionType.Hurdle);

                        // The Hurdle motion lasts 9999 s, so the animator's progress, read in
                        // UpdateHurdle, is what ends the jump.
                        PlayHurdleAnimation();
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// ハードル飛び越えている猫が誰かいるか.
    /// </summary>
    private bool CheckHurdleCat()
    {
        if (cageManager == null)
        {
            return false;
        }

        for (var i = 0; i < CageManager.CreateCatMax; i++)
        {
            if (cageManager.catList[i].gameObject.activeSelf && cageManager.catList[i].hurdleFlag)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckWheel()
    {
        if (!CheckDoubleTouchCome() || cageManager == null || CheckWheelCat() || cageManager.wheel.stationaryMove.catchFlag || CheckStroke())
        {
            return false;
        }

        if (cageManager.wheel.itemSprite.gameObject.activeSelf && CheckCollisionRect(gameObject.transform.localPosition, boxCollider.size, cageManager.wheel.gameObject.transform.localPosition, cageManager.wheel.boxCollider.size))
        {
            if (UnityEngine.Random.Range(0, 100) < WheelPercentage)
            {
                // A wheel still spinning at power 40 or more cannot be boarded: the cat gives up
                // with a cry and is placed 40 units lower than a rider would be.
                if (cageManager.wheel.rotationPower < WheelOffsetY)
                {
                    pos = gameObject.transform.localPosition;
                    pos.x = cageManager.wheel.gameObject.transform.localPosition.x;
                    // Riders sit 40 below the wheel plus half the height lost to scaling; height
                    // 100 at scale 0.8 puts the cat 50 below.
                    pos.y = cageManager.wheel.gameObject.transform.localPosition.y - WheelOffsetY - (1 - catScale.transform.localScale.x) * catSprite.height * 0.5f;
                    gameObject.transform.localPosition = pos;
                    ChangeMotion(MotionType.Wheel);

                    // Spin direction follows the way the cat faces.
                    if (catSprite.flip == UIBasicSprite.Flip.Nothing)
                    {
                        cageManager.wheel.StartRotation(false);
                    }
                    else
                    {
                        cageManager.wheel.StartRotation(true);
                    }

                    wheelFlag = true;
                }
                else
                {
                    ChangeMotion(MotionType.GiveUp);
                    pos = gameObject.transform.localPosition;
                    pos.x = cageManager.wheel.gameObject.transform.localPosition.x;
                    pos.y = cageManager.wheel.gameObject.transform.localPosition.y - WheelOffsetY - (1 - catScale.transform.localScale.x) * catSprite.height * 0.5f - WheelOffsetY;
                    gameObject.transform.localPosition = pos;
                    MainManager.instance.PlaySound(MainManager.SoundType.Cry);
                }

                // Returns true both for riding and for giving up, so the idle chain stops either
                // way.
                return true;
            }
        }

        return false;
    }

    private bool CheckWheelCat()
    {
        if (cageManager == null)
        {
            return false;
        }

        for (var i = 0; i < CageManager.CreateCatMax; i++)
        {
            if (cageManager.catList[i].gameObject.activeSelf && cageManager.catList[i].wheelFlag)
            {
                return true;
            }
        }

        return false;
    }

    // 満腹
    private bool CheckFat()
    {
        if (fatFlag)
        {
            // A full cat touching a visible bed goes in. It is snapped to the bed, offset 10 to 29
            // on each axis if another cat already sleeps there, then hidden with its collider off.
            if (cageManager.bed.itemSprite.gameObject.activeSelf && CheckCollisionRect(gameObject.transform.localPosition, boxCollider.size, cageManager.bed.gameObject.transform.localPosition, cageManager.bed.boxCollider.size))
            {
                pos = gameObject.transform.localPosition;
                pos.x = cageManager.bed.gameObject.transform.localPosition.x;
                pos.y = cageManager.bed.gameObject.transform.localPosition.y;
                if (cageManager.CheckBedSleepCat())
                {
                    pos.x += UnityEngine.Random.Range(SleepDisplacePosXMin, SleepDisplacePosXMax);
                    pos.y += UnityEngine.Random.Range(SleepDisplacePosYMin, SleepDisplacePosYMax);
                }
                gameObject.transform.localPosition = pos;
                ChangeMotion(MotionType.House);
                // Set after ChangeMotion(House) so SetMoveAction does not treat that change as
                // leaving the bed.
                bedSleepFlag = true;
                fatFlag = false;
                fatCount = 0;
                cageManager.bed.Reset();
                boxCollider.enabled = false;
                catSprite.enabled = false;
                return true;
            }
        }

        // The fifth meal turns fullness on. FatNone then alternates with FatWalk toward the bed
        // until the cat reaches it.
        if (fatCount >= FatMaxCount && !fatFlag)
        {
            fatFlag = true;
            ChangeMotion(MotionType.FatNone);
            return true;
        }

        return false;
    }
    public void SetExclamationLabel(bool disp)
    {
        // Without a sprite the call does nothing.
        if (exclamationSprite == null)
            return;

        if (disp == true)
        {
            if (exclamationTweenPosition != null)
            {
                // Restart the bounce from its beginning each time the mark is shown.
                exclamationTweenPosition.ResetToBeginning();
                exclamationTweenPosition.PlayForward();
            }
            exclamationSprite.alpha = 1.0f;
        }
        else
        {
            exclamationSprite.alpha = 0.0f;
        }
    }

    private void PlayHurdleAnimation()
    {
        // Clearing first makes the assignment a real change even when the same controller was set
        // before.
        hurdleAnimator.runtimeAnimatorController = null;

        hurdleAnimator.runtimeAnimatorController = cageManager.hurdleAnimator.runtimeAnimatorController;
        hurdleAnimator.enabled = true;
        // The hurdle cannot be dragged while a cat jumps it; InitHurdle turns dragging back on.
        cageManager.hurdle.stationaryMove.enabled = false;
    }

    private void InitHurdle()
    {
        // Resets only while a jump is in progress: it returns the animator transform to identity
        // and lets frames flip again.
        if (hurdleFlag)
        {
            hurdleAnimator.enabled = false;
            hurdleAnimator.transform.localPosition = Vector3.zero;
            hurdleAnimator.transform.localScale = Vector3.one;
            hurdleAnimator.transform.localEulerAngles = Vector3.zero;
            animeFlag = true;
            cageManager.hurdle.stationaryMove.enabled = true;
        }
    }

    private void UpdateHurdle()
    {
        if (!hurdleFlag)
        {
            return;
        }

        if (hurdleAnimator.runtimeAnimatorController != null)
        {
            hurdleAnimInfo = hurdleAnimator.GetCurrentAnimatorStateInfo(0);
            // Jump phases by normalized time: below 0.136 frames flip; up to 0.4 the last frame is
            // held; up to 0.7 the cat is pinned at the hurdle and frozen; up to 1 frames flip
            // again. At 1 the cat is placed at the animator's end offset and gets a Stroke.
            if (hurdleAnimInfo.normalizedTime >= 1f)
            {
                pos = transform.localPosition;
                pos.x = hurdleAnimator.transform.localPosition.x + cageManager.hurdle.transform.localPosition.x;
                // Subtracting 1 undoes the one-unit lift applied in CheckHurdle.
                pos.y = hurdleAnimator.transform.localPosition.y + cageManager.hurdle.transform.localPosition.y - 1f;
                transform.localPosition = pos;
                InitHurdle();
                ChangeMotion(MotionType.Stroke);
            }
            else if (hurdleAnimInfo.normalizedTime >= 0.7f)
            {
                animeFlag = true;
            }
            else if (hurdleAnimInfo.normalizedTime >= 0.4f)
            {
                pos = transform.localPosition;
                pos.x = cageManager.hurdle.transform.localPosition.x;
                pos.y = cageManager.hurdle.transform.localPosition.y - 1f;
                transform.localPosition = pos;
                animeFlag = false;
            }
            else if (hurdleAnimInfo.normalizedTime >= 0.136f)
            {
                spriteIndex = catMotion[(int)motionType].spriteNameList.Count - 1;
                ChangeSprite();
                animeFlag = false;
            }
            else
            {
                animeFlag = true;
            }
        }
    }

    private void CheckAchieve(AchieveManager.Achieve achieve)
    {
        // Only achievements that grant items unlock anything, and only when a cage manager is
        // present.
        if (achieve != null && achieve.itemNum > 0 && cageManager != null)
        {
            cageManager.unlockManager.UnlockAchieve(achieve.itemCategory, achieve.itemId, achieve.itemNum);
        }
    }

    private void CheckLove()
    {
        // Runs its body at most once until loveMax is cleared again, for example by ChangeInfo.
        if (!loveMax)
        {
            loveMax = CheckLoveMax(thisStrokeNum, thisEatNum, catNo, identityNo, strokeLoveNum, eatLoveNum);
            if (loveMax)
            {
                Debug.Log("愛情度がMAXになった！ " + LoveMaxNum + " → " + (LoveMaxNum + 1));
                // LoveMaxNum is static and shared by all cats.
                LoveMaxNum++;
                var achieve = AchieveManager.CheckAchieve(AchieveManager.AchieveType.Love, LoveMaxNum);
                CheckAchieve(achieve);

                //自身の状態を知らせる
                for (int i = 0, max = cageManager.catSelectWindow.catIconList.Count; i < max; i++)
                {
                    // Every icon in the select window for this cat and pose gets its love mark
                    // shown.
                    if (cageManager.catSelectWindow.catIconList[i] == null)
                    {
                        continue;
                    }

                    if (cageManager.catSelectWindow.catIconList[i].catManager.catNo == catNo
                        && cageManager.catSelectWindow.catIconList[i].catManager.identityNo == identityNo)
                    {
                        cageManager.catSelectWindow.catIconList[i].loveSprite.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    public static bool CheckLoveMax(int strokeNum, int eatNum, int catNo, int identityNo, int loveNeedStrokeNum, int loveNeedEatNum)
    {
        // Both the stroke count and the meal count must reach their thresholds; equal counts pass.
        if (strokeNum < loveNeedStrokeNum)
        {
            return false;
        }
        if (eatNum < loveNeedEatNum)
        {
            return false;
        }
        return true;
    }

    public static float CheckLoveFillAmount(int strokeNum, int eatNum, int catNo, int identityNo, int loveNeedStrokeNum, int loveNeedEatNum)
    {
        var amount = 0f;
        // Each half of the bar caps at 0.5, and a threshold of zero or below counts as full.
        // Example: 250 of 500 strokes and 500 of 500 meals give 0.25 + 0.5 = 0.75.
        if (strokeNum > loveNeedStrokeNum)
        {
            strokeNum = loveNeedStrokeNum;
        }
        if (eatNum > loveNeedEatNum)
        {
            eatNum = loveNeedEatNum;
        }
        if (loveNeedStrokeNum <= 0)
        {
            amount += 0.5f;
        }
        else
        {
            amount += (float)strokeNum / loveNeedStrokeNum * 0.5f;
        }
        if (loveNeedEatNum <= 0)
        {
            amount += 0.5f;
        }
        else
        {
            amount += (float)eatNum / loveNeedEatNum * 0.5f;
        }
        return amount;
    }

    public void CheckUserStroke()
    {
        // Uses exact equality, so the window opens only on the stroke that reaches 500.
        if (SaveData.instance.loginStrokeNum == StrokeTiredNum) cageManager.OpenUserTiredWindow();
    }

    private bool CheckSlide()
    {
        if (!CheckDoubleTouchCome() || cageManager == null  || CheckSlideCat() || CheckStroke() || cageManager.slide.stationaryMove.catchFlag)
        {
            return false;
        }

        // Unlike the other item checks, this tests activeInHierarchy, so a slide under an inactive
        // parent is ignored.
        if (cageManager.slide.itemSprite.gameObject.activeInHierarchy)
        {
            Vector3 slidePos = cageManager.slide.transform.localPosition;

            // Like the hurdle, the slide is used only from the right. The cat starts 140 right of
            // and 40 below the slide, facing left.
            if (slidePos.x < transform.localPosition.x)
            {

                if (CheckCollisionRect(gameObject.transform.localPosition, boxCollider.size, cageManager.slide.gameObject.transform.localPosition, cageManager.slide.boxCollider.size))
                {
                    if (UnityEngine.Random.Range(0, 100) < SlidePercentage)
                    {
                        pos = gameObject.transform.localPosition;
                        pos.x = cageManager.slide.gameObject.transform.localPosition.x + SlideStartOffsetX;
                        pos.y = cageManager.slide.gameObject.transform.localPosition.y + SlideStartOffsetY;
                        gameObject.transform.localPosition = pos;
                        SetDirection(-1);
                        ChangeMotion(MotionType.Slide);

                        // Reset the hand-driven frame counters for UpdateSlide.
                        InitSlide();
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// しべり台で滑っている猫が誰かいるか.
    /// </summary>
    private bool CheckSlideCat()
    {
        if (cageManager == null)
        {
            return false;
        }

        for (var i = 0; i < CageManager.CreateCatMax; i++)
        {
            if (cageManager.catList[i].gameObject.activeSelf && cageManager.catList[i].slideFlag)
            {
                return true;
            }
        }

        return false;
    }

    private void UpdateSlide()
    {
        if (!slideFlag)
        {
            return;
        }

        // Grabbing the slide mid-ride ends it in anger and straightens the cat.
        if (cageManager.slide.stationaryMove.catchFlag)
        {
            ChangeMotion(MotionType.Angry);
            transform.localEulerAngles = Vector3.zero;
            MainManager.instance.PlaySound(MainManager.SoundType.Cry);
        }
        else
        {
            // Progress runs over the fixed 4 s. From 0 to 0.3 the cat climbs up-left tilted 45
            // degrees; from 0.3 to 0.7 it walks left at 60/s; from 0.7 to 0.9 it slides down-left
            // at 120/s; after that it leaves left at WallX per second. No wall clamp runs during
            // the ride.
            float progress = motionTimer / motionTime;

            if(progress >= 0.9f)
            {
                transform.localPosition += Vector3.left * WallX * Time.deltaTime;

                //progressによるアニメーションへの切替がOverLayだとなぜか機能しなかったため代わりの処理
                spriteIndex = catMotion[(int)motionType].spriteNameList.Count - 1;
                ChangeSprite();
            }
            else if (progress >= 0.7f)
            {
                transform.localPosition += Vector3.down * 120f * Time.deltaTime;
                transform.localPosition += Vector3.left * 120f * Time.deltaTime;

                //progressによるアニメーションへの切替がOverLayだとなぜか機能しなかったため代わりの処理
                spriteIndex = catMotion[(int)motionType].spriteNameList.Count - 1;
                ChangeSprite();
            }
            else if (progress >= 0.3f)
            {
                transform.localPosition += Vector3.left * 60f * Time.deltaTime;

                transform.localEulerAngles = Vector3.zero;

                // Alternates the Walk frames by hand (index 1 then 0, so _3 then _2) at Walk's 0.5
                // s interval.
                spriteIndex = catMotion[(int)MotionType.Walk].spriteNameList.Count - 1 - (slideMotionindex % 2);
                catSprite.spriteName = ImageName + catNo + catMotion[(int)MotionType.Walk].spriteNameList[spriteIndex];

                if (slideMotionTimer >= catMotion[(int)MotionType.Walk].changeTime)
                {
                    slideMotionindex++;
                    slideMotionTimer = 0f;
                }
                slideMotionTimer += Time.deltaTime;
            }
            else
            {
                transform.localPosition += Vector3.up * 60f * Time.deltaTime;
                transform.localPosition += Vector3.left * 63f * Time.deltaTime;

                transform.localEulerAngles = new Vector3(0, 0, -45);

                // Does the same with the Run frames (_7 then _6), switching every 0.125 s while
                // climbing.
                spriteIndex = catMotion[(int)MotionType.Run].spriteNameList.Count - 1 - (slideMotionindex % 2);
                catSprite.spriteName = ImageName + catNo + catMotion[(int)MotionType.Run].spriteNameList[spriteIndex];

                if (slideMotionTimer >= catMotion[(int)MotionType.Run].changeTime)
                {
                    slideMotionindex++;
                    slideMotionTimer = 0f;
                }
                slideMotionTimer += Time.deltaTime;
            }
        }
    }

    private void InitSlide()
    {
        slideMotionTimer = 0f;
        slideMotionindex = 0;
    }
}
