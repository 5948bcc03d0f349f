using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// バナー画像のローダー.
/// Load downloads an image and makes a tk2dSprite of it (with a BoxCollider2D over the image, so a button can be
/// added to it); the sprite, or null when the download failed, is handed to the callback. The caller owns the
/// sprite's object; ClearLoadData releases the texture and the sprite collection made for it.
/// </summary>
public class BannerLoader : MonoBehaviour
{
	private Texture2D texture;
	private tk2dSpriteCollectionData collection;

	/// <summary>
	/// 画像をロードする. width and height are the image's size in pixels; anchorX and anchorY place the
	/// sprite's origin as a fraction of them (0.5, 0.5 is the centre).
	/// </summary>
	public IEnumerator Load(string url, int width, int height, Action<tk2dSprite> onLoaded, float anchorX, float anchorY)
	{
		this.ClearLoadData();

		WWW www = new WWW(url);
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			www.Dispose();
			onLoaded(null);
			yield break;
		}

		this.texture = new Texture2D(width, height);
		this.texture.LoadImage(www.bytes);
		www.Dispose();

		float pixelPerMeter = ApplicationManager.PixelPerMeter;
		this.collection = tk2dSpriteCollectionData.CreateFromTexture(
			this.texture,
			tk2dSpriteCollectionSize.PixelsPerMeter(pixelPerMeter),
			new string[] { url },
			new Rect[] { new Rect(0f, 0f, width, height) },
			new Vector2[] { new Vector2(width * anchorX, height * anchorY) });

		GameObject spriteObject = new GameObject("Banner");
		tk2dSprite sprite = tk2dSprite.AddComponent(spriteObject, this.collection, 0);

		BoxCollider2D box = spriteObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width / pixelPerMeter, height / pixelPerMeter);
		box.center = new Vector2((0.5f - anchorX) * width / pixelPerMeter, (0.5f - anchorY) * height / pixelPerMeter);

		onLoaded(sprite);
	}

	/// <summary>
	/// ロードしたデータを破棄する.
	/// </summary>
	public void ClearLoadData()
	{
		if (this.collection != null)
		{
			Destroy(this.collection.gameObject);
		}
		this.collection = null;

		if (this.texture != null)
		{
			Destroy(this.texture);
		}
		this.texture = null;
	}
}
