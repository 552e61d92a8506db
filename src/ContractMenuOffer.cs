/*
 * Each OnEnable clears the pick, enables the footer action and requests the offers. onGetOffers
 * then fills the toggles by index and hides the toggles that have no offer. toggle maps the
 * changed toggle's index to the offer at that same index, and the screen reads the result through
 * getSelected.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

// The contract offers submenu: lists the clubs offering the player a contract (one toggle each)
// and keeps the one the player picks.
public class ContractMenuOffer : MonoBehaviour {

	public ContractScreen screen;
	public List<UIToggle> offerToggles;
	public List<UILabel> nameLabels;
	public List<UILabel> compLabels;
	public List<UtilUITextureSwitcher> logoTextures;

	private List<BaseClubContractOffer> offers = new List<BaseClubContractOffer>();
	private BaseClubContractOffer selected;

	void Awake() {
		foreach (UIToggle offerToggle in offerToggles) {
			// Every toggle shares one handler, which tells them apart through UIToggle.current.
			EventDelegate.Set(offerToggle.onChange, toggle);
		}
	}

	void OnEnable() {
		screen.footer.enableAction();
		clearSelected();
		ClubRequestHandler.GetContractOffers(onGetOffers);
	}

	private void onGetOffers(string type, JObject data) {
		// The whole list is replaced. nameLabels, compLabels and logoTextures are indexed
		// alongside offerToggles, so each must have at least as many entries as there are shown
		// toggles. Offers beyond the toggle count get no toggle.
		offers = data["offers"].ToObject<List<BaseClubContractOffer>>();

		for (int i = 0; i < offerToggles.Count; i++) {
			bool shown = i < offers.Count;
			offerToggles[i].gameObject.SetActive(shown);
			if (!shown) {
				continue;
			}

			BaseClubContractOffer offer = offers[i];
			if (offer.type == BaseClubContractOffer.TYPE_PRO_RANDOM) {
				nameLabels[i].text = Localization.Get("1401 Offer - Random Pro Club");
				compLabels[i].text = Localization.Get("1401 Offer - Label Random Pro Club Detail");
				logoTextures[i].loadTexture("logo_FreeAgent");
			} else {
				nameLabels[i].text = offer.name;
				compLabels[i].text = offer.compFullname;
				logoTextures[i].loadTexture("logo_" + offer.clubID);
			}
		}
	}

	public void toggle() {
		int index = offerToggles.IndexOf(UIToggle.current);
		// Toggles switching off and toggles with no offer behind them are ignored, so selected
		// keeps the offer of the last toggle switched on.
		if (index != -1 && index < offers.Count && UIToggle.current.value) {
			selected = offers[index];
		}
	}

	public void clearSelected() {
		selected = null;
		foreach (UIToggle offerToggle in offerToggles) {
			// optionCanBeNone is lifted only while the value is forced off, so that the toggle can
			// be turned off even when it is the one left on in its group. It is restored right
			// afterwards.
			offerToggle.optionCanBeNone = true;
			offerToggle.value = false;
			offerToggle.optionCanBeNone = false;
		}
	}

	public BaseClubContractOffer getSelected() {
		return selected;
	}
}
