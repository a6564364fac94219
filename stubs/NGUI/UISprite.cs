// Stand-in for NGUI's UISprite: a sprite is its atlas and sprite name (no art: an atlas is a name).
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}
