// Stand-in for the NGUI plug-in's UITiledSprite: a sprite repeated over its area; nothing beyond UISprite is used.
public class UITiledSprite : UISprite
{
}
