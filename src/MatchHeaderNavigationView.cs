/*
 * Inspector references for the header's navigation panel: a tween, a collider, five buttons, their
 * icons, and a time label and texture.
 */
using UnityEngine;

public class MatchHeaderNavigationView : MonoBehaviour
{
	public GameObject openCollider;
	public UIPlayTween tweener;
	public UIButton buttonHome;
	public UIButton buttonPlayback;
	public UIButton buttonSpeed;
	public UIButton buttonAnimation;
	public UIButton buttonSkip;
	public UISprite iconPlayback;
	public UISprite iconSpeed;
	public UISprite iconAnimation;
	public UILabel labelTime;
	public UtilUITextureSwitcher textureTime;
}
