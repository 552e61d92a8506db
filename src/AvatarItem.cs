/*
 * Shows an avatar's head and hair by picking sprite names from the stored avatar; refresh runs on
 * enable and after the four-int setAvatar.
 */
using UnityEngine;

public class AvatarItem : MonoBehaviour {

	public UISprite headSprite;
	public UISprite hairSprite;

	private BaseUser.UserAvatar mAvatar;

	void OnEnable(){
		refresh ();
	}

	/// <summary>
	/// Only stores the avatar; the sprites change on the next refresh or OnEnable.
	/// </summary>
	public void setAvatar(BaseUser.UserAvatar avatar){
		mAvatar = avatar;
	}

	public void setAvatar(int head, int hair, int skincolor, int haircolor){
		mAvatar = new BaseUser.UserAvatar ();
		mAvatar.head = head;
		mAvatar.hair = hair;
		mAvatar.skincolor = skincolor;
		mAvatar.haircolor = haircolor;
		refresh ();
	}

	public void refresh(){
		if (mAvatar == null)
			return;

		// A color of 0 falls back to 1, so head 3 with skin color 0 gives avatar_head03_color01.
		int skinColor = mAvatar.skincolor == 0 ? 1 : mAvatar.skincolor;
		int hairColor = mAvatar.haircolor == 0 ? 1 : mAvatar.haircolor;
		headSprite.spriteName = string.Format ("avatar_head{0:00}_color{1:00}", mAvatar.head, skinColor);
		hairSprite.spriteName = string.Format ("avatar_hair{0:00}_color{1:00}", mAvatar.hair, hairColor);
	}
}
