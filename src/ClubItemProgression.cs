/*
 * Shows one club competition entry. setProgression stores the competition. refresh, which also
 * runs on enable, fills in the name, the localized state and the logo, and tints the sprites for
 * an eliminated or an active entry. With nothing stored it shows the empty layout instead. refresh
 * does nothing until Awake has looked up the child objects.
 */
using UnityEngine;

public class ClubItemProgression : MonoBehaviour {
	private Transform availableContainer;
	private Transform noneContainer;

	private UISprite bgSprite;
	private UISprite footerSprite;
	private UILabel nameLabel;
	private UILabel positionLabel;
	private UtilUITextureSwitcher compTexture;

	private BaseClubData.ClubCompetition mComp;
	private bool isInit = false;

	private void Awake(){

		availableContainer = this.transform.Find ("Content Available");
		noneContainer = this.transform.Find ("Content None");

		bgSprite = this.transform.Find ("Block Background").Find ("Block Foreground").GetComponent<UISprite> ();
		footerSprite = this.availableContainer.Find ("Block Footer").GetComponent<UISprite> ();
		nameLabel = this.availableContainer.Find ("Label Competetition").GetComponent<UILabel> ();
		positionLabel = this.availableContainer.Find ("Label Position").GetComponent<UILabel> ();
		compTexture = this.availableContainer.Find ("Texture Competition").GetComponent<UtilUITextureSwitcher> ();

		isInit = true;
	}

	private void OnEnable(){
		refresh ();
	}

	/// <summary>
	/// Only stores the reference, so the display changes on the next refresh or re-enable.
	/// </summary>
	public void setProgression(BaseClubData.ClubCompetition comp){
		mComp = comp;
	}

	public void refresh(){
		if (!isInit)
			return;

		UtilColor col = UtilColor.GetInstance ();
		if (mComp != null) {
			availableContainer.gameObject.SetActive (true);
			noneContainer.gameObject.SetActive (false);

			string complete = Localization.Get (mComp.state);
			// The eliminated text is appended straight onto the localized state; no separator is
			// added here.
			if (mComp.eliminated)
				complete += Localization.Get ("1101 Season Stats - Eliminated");
			string tex = UtilMatch.GetCompLogo (mComp.compID);

			nameLabel.text = mComp.compFullname;
			positionLabel.text = complete;
			compTexture.loadTexture (tex);

			if (mComp.eliminated) {
				bgSprite.color = col.colorProgressionFgEliminated;
				footerSprite.color = col.colorProgressionFooterEliminated;
			} else {
				bgSprite.color = col.colorProgressionFgDefault;
				footerSprite.color = col.colorProgressionFooterDefault;
			}
		} else {
			availableContainer.gameObject.SetActive (false);
			noneContainer.gameObject.SetActive (true);
			// The empty layout reuses the eliminated foreground colour. The footer is not
			// recoloured because it sits inside the hidden available container.
			bgSprite.color = col.colorProgressionFgEliminated;
		}
	}
}
