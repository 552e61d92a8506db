/*
 * Opens web pages in the system browser, either the url set in the Inspector or fixed pages for
 * social profiles, the website, the forum, the terms and the privacy policy. Each method takes no
 * arguments, so it can be bound to a UI button event.
 */
using UnityEngine;

public class UtilUrlOpener : MonoBehaviour {
	public string url;

	public void openUrl() {
		Application.OpenURL(url);
	}

	public void openFanpage() {
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}

	public void openTwitter() {
		Application.OpenURL("https://twitter.com/ExampleStudio");
	}

	public void openWebsite() {
		Application.OpenURL("http://studio.example/");
	}

	public void openForum() {
		Application.OpenURL("http://forum.studio.example/");
	}

	public void openToS() {
		Application.OpenURL(ConfigUrl.AboutURL + "terms_services.php");
	}

	public void openPrivacyPolicy() {
		Application.OpenURL(ConfigUrl.AboutURL + "privacy_policy.php");
	}
}
