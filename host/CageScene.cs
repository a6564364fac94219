using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Host
{
	/// <summary>The scene "Cage": the cage manager with its parts, windows and the hamster template, with the
	/// inspector values the missing scene file held. Cats and furniture share the cage's space: the floor is
	/// ±240 × ±400 around the cage's origin, one screen (480 × 800) with the camera at its middle.</summary>
	static void BuildCage()
	{
		var go = new GameObject("Cage");
		go.SetActive(false);
		var cage = go.AddComponent<CageManager>();
		Shared[typeof(CageManager)] = cage;
		// Scene-level objects that the hamster template, the dust and the windows point at: one each in the scene,
		// not a copy with every hamster.
		Shared[typeof(TrainingLevelManager)] = Compose<TrainingLevelManager>(go.transform);
		Shared[typeof(CollectionManager)] = Compose<CollectionManager>(go.transform);
		Shared[typeof(HelpManager)] = Compose<HelpManager>(go.transform);
		Shared[typeof(NameInputWindow)] = Compose<NameInputWindow>(go.transform);

		// The floor, behind everything: a touch that hits nothing else lands here.
		var floor = new GameObject("Floor");
		floor.transform.SetParent(go.transform);
		floor.transform.localPosition = new Vector3(0f, 0f, 500f);
		floor.AddComponent<BoxCollider>().size = new Vector3(480f, 800f, 1f);
		cage.emptyCollision = floor.AddComponent<EmptyCollision>();
		cage.emptyCollision.cageManager = cage;

		cage.catBase = CatTemplate(cage);

		// The furniture (the item of each category that is in the cage shows; the others stay hidden).
		cage.ground.Add(Furniture<FurnitureManager>(cage, "Ground", ORMAccess.CategoryType.Ground, new Vector3(0f, -50f, 0f), 480, 600, false));
		cage.backGround.Add(Furniture<FurnitureManager>(cage, "BackGround", ORMAccess.CategoryType.BackGround, new Vector3(0f, 300f, 0f), 480, 200, false));
		cage.fence.Add(Furniture<FurnitureManager>(cage, "Fence", ORMAccess.CategoryType.Fence, new Vector3(0f, 200f, 0f), 480, 60, false));
		cage.bed = Furniture<BedManager>(cage, "Bed", ORMAccess.CategoryType.Bed, new Vector3(-150f, 170f, 0f), 120, 100);
		cage.bowl = Furniture<BowlManager>(cage, "Bowl", ORMAccess.CategoryType.Bowl, new Vector3(140f, -170f, 0f), 80, 60);
		cage.bowl.cageManager = cage;
		cage.bowl.bowlObject = cage.bowl.gameObject;
		cage.bowl.foodSprite = Sprite(cage.bowl.transform, "Food", 60, 30, 0f);
		cage.pool = Furniture<FurnitureManager>(cage, "Pool", ORMAccess.CategoryType.Pool, new Vector3(-160f, -60f, 0f), 100, 60);
		cage.hurdle = Furniture<FurnitureManager>(cage, "Hurdle", ORMAccess.CategoryType.Hurdle, new Vector3(0f, 80f, 0f), 80, 60);
		cage.toy = Furniture<FurnitureManager>(cage, "Toy", ORMAccess.CategoryType.Toy, new Vector3(-60f, -200f, 0f), 60, 60);
		// The slide's path runs from 140 right of it to 224 left of it: all of it on the floor.
		cage.slide = Furniture<FurnitureManager>(cage, "Slide", ORMAccess.CategoryType.Slide, new Vector3(40f, -10f, 0f), 140, 120);
		cage.wheel = Furniture<WheelManager>(cage, "Wheel", ORMAccess.CategoryType.Wheel, new Vector3(150f, 130f, 0f), 120, 120);
		cage.decorationManager = new GameObject("Decorations").AddComponent<DecorationManager>();
		cage.decorationManager.transform.SetParent(go.transform);
		for (int i = 1; i <= 3; i++)
		{
			var decoration = Furniture<FurnitureManager>(cage, "Decoration" + i, ORMAccess.CategoryType.Decoration, new Vector3(-180f + 120f * i, -110f, 0f), 60, 60);
			decoration.itemNo = i;
			cage.decorationManager.decorationList.Add(decoration);
		}
		cage.moveItemList = new List<StationaryMove> { cage.bed.stationaryMove, cage.bowl.stationaryMove, cage.pool.stationaryMove,
			cage.hurdle.stationaryMove, cage.toy.stationaryMove, cage.slide.stationaryMove, cage.wheel.stationaryMove };
		cage.moveItemList.AddRange(cage.decorationManager.decorationList.Select(d => d.stationaryMove));

		// The hurdle's jump (one clip) that each hamster's own animator plays.
		var jump = new GameObject("HurdleAnimation");
		jump.transform.SetParent(go.transform);
		cage.hurdleAnimator = jump.AddComponent<Animator>();
		cage.hurdleAnimator.runtimeAnimatorController = new RuntimeAnimatorController();
		cage.hurdleAnimator.enabled = false;

		// The dust that InitDust copies, on the floor in front of it.
		var dusts = new GameObject("Dusts");
		dusts.transform.SetParent(go.transform);
		var dust = new GameObject("Dust");
		dust.transform.SetParent(dusts.transform);
		dust.transform.localPosition = new Vector3(0f, 0f, 10f);
		dust.AddComponent<UISprite>().spriteName = "dust";
		cage.dustManagerBase = dust.AddComponent<DustManager>();
		cage.dustManagerBase.boxCollider = dust.AddComponent<BoxCollider>();
		cage.dustManagerBase.boxCollider.size = new Vector3(48f, 48f, 1f);
		Fill(cage.dustManagerBase, new List<Component> { cage, cage.dustManagerBase }, 1);

		// No roulette in the cage: the stroke counter shows.
		var roulette = new GameObject("rouletteButton");
		roulette.transform.SetParent(go.transform);
		roulette.SetActive(false);
		Private(cage, "rouletteButton", roulette);
		var shopButton = new GameObject("furnitureShopButton");
		shopButton.transform.SetParent(go.transform);
		shopButton.transform.localPosition = new Vector3(190f, 360f, -200f);
		cage.furnitureShopButtonCollider = shopButton.AddComponent<BoxCollider>();
		cage.furnitureShopButtonCollider.size = new Vector3(80f, 60f, 1f);

		Fill(cage, new List<Component> { cage }, 0);
		WireWindows(cage);
		WireTraining(cage);
		go.SetActive(true);
	}

	/// <summary>The hamster that CreateCat copies 12 times: the sprite under the scale and the hurdle animator (which
	/// the jump moves), the heart and the "!" above, the collider the size of the sprite.</summary>
	static CatManager CatTemplate(CageManager cage)
	{
		var go = new GameObject("CatBase");
		go.transform.SetParent(cage.transform);
		go.SetActive(false);
		var cat = go.AddComponent<CatManager>();
		cat.cageManager = cage;
		var scale = new GameObject("Scale");
		scale.transform.SetParent(go.transform);
		Private(cat, "catScale", scale);
		var jump = new GameObject("Jump");
		jump.transform.SetParent(scale.transform);
		var animator = jump.AddComponent<Animator>();
		animator.enabled = false;
		Private(cat, "hurdleAnimator", animator);
		cat.catSprite = Sprite(jump.transform, "Sprite", 100, 100, 1f);
		cat.heartSprite = Sprite(go.transform, "Heart", 40, 40, 0f);
		cat.heartSprite.spriteName = "heart";
		cat.exclamationSprite = Sprite(go.transform, "Exclamation", 30, 40, 0f);
		cat.exclamationSprite.spriteName = "exclamation";
		cat.exclamationTweenPosition = cat.exclamationSprite.gameObject.AddComponent<TweenPosition>();
		cat.exclamationTweenPosition.from = new Vector3(0f, 60f, 0f);
		cat.exclamationTweenPosition.to = new Vector3(0f, 80f, 0f);
		cat.exclamationTweenPosition.duration = 0.3f;
		cat.exclamationTweenPosition.enabled = false;
		cat.exclamationSprite.transform.localPosition = cat.exclamationTweenPosition.from;
		cat.boxCollider = go.AddComponent<BoxCollider>();
		cat.boxCollider.size = new Vector3(100f, 100f, 1f);
		Fill(cat, new List<Component> { cage, cat }, 1);
		return cat;
	}

	/// <summary>A piece of furniture: its manager, sprite, collider and drag on one object (StationaryMove finds its
	/// FurnitureManager there). The floor's covers (ground, background, fence) don't move and take no touch.</summary>
	static T Furniture<T>(CageManager cage, string name, ORMAccess.CategoryType category, Vector3 position, int width, int height, bool movable = true) where T : FurnitureManager
	{
		var go = new GameObject(name);
		go.transform.SetParent(cage.transform);
		go.transform.localPosition = position;
		var furniture = go.AddComponent<T>();
		furniture.category = category;
		furniture.itemSprite = go.AddComponent<UISprite>();
		furniture.itemSprite.width = width;
		furniture.itemSprite.height = height;
		if (movable)
		{
			furniture.boxCollider = go.AddComponent<BoxCollider>();
			furniture.boxCollider.size = new Vector3(width, height, 1f);
			furniture.stationaryMove = go.AddComponent<StationaryMove>();
			furniture.stationaryMove.cageManager = cage;
		}
		return furniture;
	}

	static UISprite Sprite(Transform parent, string name, int width, int height, float alpha)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		var sprite = go.AddComponent<UISprite>();
		sprite.width = width;
		sprite.height = height;
		sprite.alpha = alpha;
		return sprite;
	}

	/// <summary>The cage's windows and flows (host/CageWindows.cs).</summary>
	static partial void WireWindows(CageManager cage);

	/// <summary>Training, collection, achievements and unlock windows (host/CageTraining.cs).</summary>
	static partial void WireTraining(CageManager cage);
}
