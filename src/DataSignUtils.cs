using System;
using System.Text;
using System.Security.Cryptography;

public class DataSignUtils {

	public static string ToBase64(string data) {
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
	}

	// A signed request is "<base64 of the JSON>.<hex MD5 of the JSON>"; the server checks the digest.
	public static string getSignedRequest(string data) {
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(data));
		return ToBase64(data) + "." + Convert.ToHexString(hash).ToLower();
	}
}
