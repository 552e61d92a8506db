using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/*
 * Downloading scene of the boot: when the startup config names a disk-asset file for this platform
 * that this run has not fetched yet, the loading screen comes here; the file is stored under
 * Application.persistentDataPath (where DiskAssetsManager reads it) and the loading screen goes on.
 */
public class DiskAssetsDownloadScreen : MonoBehaviour {

	private static int DownloadedVersion;

	public UILabel infoLabel;

	public static void Reset() {
		DownloadedVersion = 0;
	}

	public static bool IsDownloadNeeded() {
		BaseConfigStartup.DiskAssetsData assets = GetDiskAssets();
		return assets != null && assets.version > DownloadedVersion;
	}

	static BaseConfigStartup.DiskAssetsData GetDiskAssets() {
		Dictionary<string, BaseConfigStartup.DiskAssetsData> diskAssets = SystemConfig.GetInstance().configStartup.diskAssets;
		string platform = UtilTextFormat.GetPlatformString();
		return (diskAssets != null && diskAssets.ContainsKey(platform)) ? diskAssets[platform] : null;
	}

	IEnumerator Start() {
		UtilAnalytics.TrackFunnelActionIntro("DOWNLOADING");
		infoLabel.text = Localization.Get("0106 Loading - Info");

		BaseConfigStartup.DiskAssetsData assets = GetDiskAssets();
		using (WWW connection = new WWW(ConfigUrl.AssetURL + assets.file)) {
			yield return connection;

			if (!string.IsNullOrEmpty(connection.error)) {
				infoLabel.text = Localization.Get("0106 Downloading - File Not Found");
				yield break;
			}

			UtilGeneral.ClearExtractedAssets();
			string path = Path.Combine(Application.persistentDataPath, assets.file);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, connection.bytes);
		}

		DownloadedVersion = assets.version;

		GameObject transition = GeneralTransition.GetInstance().gameObject;
		while (transition.activeSelf) {
			yield return null;
		}
		SceneManager.GetInstance().gotoScene("0103 Loading Screen", false);
	}
}
