using UnityEngine;

// The contract submenu: the club of the contract on offer (a new club, a random pro club, or the
// player's own club for a salary raise) and the terms the player signs with the footer action.
public class ContractMenuContract : MonoBehaviour {

	public ContractScreen screen;
	public UtilUITextureSwitcher logoTexture;
	public UILabel nameLabel;
	public UILabel compLabel;
	public UILabel titleLabel;
	public UILabel contentLabel;

	private BaseClubContractOffer offer;

	void OnEnable() {
		screen.footer.enableAction();
	}

	public void setOffer(BaseClubContractOffer contractOffer) {
		offer = contractOffer;
		titleLabel.text = Localization.Get("1401 Contract - Title Non Negotiation");
		switch (offer.type) {
		case BaseClubContractOffer.TYPE_PRO_RANDOM:
			setInfo("FreeAgent", Localization.Get("1401 Offer - Random Pro Club"), string.Empty, "1401 Contract - Content Random Pro");
			break;
		case BaseClubContractOffer.TYPE_AMT_CLUBID:
			setInfo(offer.clubID, offer.name, offer.compFullname, "1401 Contract - Content Amateur");
			break;
		default:
			setInfo(offer.clubID, offer.name, offer.compFullname, "1401 Contract - Content Pro");
			break;
		}
	}

	public void setClub(BaseClubData club) {
		offer = null;
		titleLabel.text = Localization.Get("1401 Contract - Title Negotiation");
		setInfo(club.clubID, club.name, club.compFullname, "1401 Contract - Content Renegotiation Open");
	}

	public BaseClubContractOffer getOffer() {
		return offer;
	}

	private void setInfo(string clubID, string clubName, string compName, string contentKey) {
		logoTexture.loadTexture("logo_" + clubID);
		nameLabel.text = clubName;
		compLabel.text = compName;
		contentLabel.text = string.Format(Localization.Get(contentKey), clubName);
	}
}
