/*
 * Requests a Facebook user's profile picture through the Graph API at the configured size. On
 * callback it shows the returned texture as a sprite in imgPic.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class ProfilePictureLoader : MonoBehaviour 
{
	[SerializeField]
	private Image imgPic;
    [SerializeField]
    private int width = 128;
    [SerializeField]
    private int height = 128;

    public void Load(string userId)
    {
        if (userId == null)
            return;

        // With id 123 and the default 128 by 128 size, the path is
        // "123/picture?type=square&height=128&width=128".
        FB.API( string.Format( "{0}/picture?type=square&height={1}&width={2}" , userId, height, width), HttpMethod.GET, OnGetPictureCallback);
    }

	private void OnGetPictureCallback(IGraphResult result) 
	{
		// Without a texture, the image keeps its current sprite.
		if (result.Texture != null) 
        {
			Texture2D t = result.Texture;
            // The sprite covers the whole texture and pivots at its center.
            Sprite sprite = Sprite.Create(t , new Rect(0,0 , t.width, t.height) , new Vector2(0.5f , 0.5f) );

            imgPic.sprite = sprite;
		}
	}

}
