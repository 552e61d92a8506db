/*
 * Fills the About page from localization and wires the terms and privacy buttons to open pages
 * under ConfigUrl.AboutURL.
 */
using UnityEngine;

public class PopupOptionsMenuAbout : MonoBehaviour {
	public UILabel labelGameTitle;
	public UILabel labelGameDesc;
	public UILabel labelContact;
	public UILabel labelVersion;
	public UIButton btnTermsService;
	public UIButton btnPrivacyPolicy;
	void Start () {
		labelGameTitle.text = Localization.Get("0000 Game - Title");
		labelGameDesc.text = Localization.Get("0000 Game - Description");

		labelVersion.text = string.Format(Localization.Get("0000 Version - Info"),"v1.1.5");

		UtilColor color = UtilColor.GetInstance();
		// The address sits between the email color and the default color; the whole line starts in
		// the contact color, and the localized text receives the colored address.
		string contactEmail = color.colorEmail+"support@studio.example"+color.colorDefault;
		labelContact.text = color.colorContact + string.Format(Localization.Get("0102 Options - Contact Us"),color.colorDefault+contactEmail);

		EventDelegate.Set(btnTermsService.onClick,new EventDelegate.Callback(() => {
			Application.OpenURL(ConfigUrl.AboutURL + "terms_services.php");
		}));
		EventDelegate.Set(btnPrivacyPolicy.onClick,new EventDelegate.Callback(() => {
			Application.OpenURL(ConfigUrl.AboutURL + "privacy_policy.php");
		}));
	}
}
