/*
 * Wraps BouncyCastle RSA with PKCS#1 v1.5 padding, turning PEM key text plus Base64 or UTF-8
 * strings into single-block encrypt and decrypt calls. Each method parses its PEM itself, so calls
 * share no state and can run in any order. Decrypting with the public key reverses encrypting with
 * the private key, and the other way round.
 */
using System;
using System.IO;
using System.Text;

using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;

public class UtilCryptoRsa {
	
	public static string RsaDecryptWithPublic (string base64Input, string publicKey) {
		var sr = new StringReader(publicKey);
		var pemReader = new PemReader(sr);
		// The PEM must hold a public key. Any other object read here makes this cast throw.
		var keyPair = (AsymmetricKeyParameter) pemReader.ReadObject();
		
		var bytesToDecrypt = Convert.FromBase64String(base64Input);
		var decryptEngine = new Pkcs1Encoding(new RsaEngine());
		// false puts the engine in decryption mode, and the result is read as UTF-8.
		decryptEngine.Init(false, keyPair);
		var decrypted = Encoding.UTF8.GetString(decryptEngine.ProcessBlock(bytesToDecrypt, 0, bytesToDecrypt.Length));
		
		sr.Close();
        return decrypted;
	}
	
	public static string RsaDecryptWithPrivate (string base64Input, string privateKey) { 
		var sr = new StringReader(privateKey);
		var pemReader = new PemReader(sr);
		// A private key PEM is read as a full key pair, so only its Private half is used below.
		var keyPair = (AsymmetricCipherKeyPair) pemReader.ReadObject();
		
		var bytesToDecrypt = Convert.FromBase64String(base64Input);
		var decryptEngine = new Pkcs1Encoding(new RsaEngine());
		decryptEngine.Init(false, keyPair.Private);
		var decrypted = Encoding.UTF8.GetString(decryptEngine.ProcessBlock(bytesToDecrypt, 0, bytesToDecrypt.Length));
		
		sr.Close();
		return decrypted;
	}
	
	public static string RsaEncryptWithPublic (string clearText, string publicKey) {
		var sr = new StringReader(publicKey);
		var pemReader = new PemReader(sr);
		var keyPair = (AsymmetricKeyParameter) pemReader.ReadObject();
		
		// ProcessBlock handles one block only. With PKCS#1 v1.5 padding the UTF-8 bytes can be at
		// most the key size in bytes minus 11, for example 245 bytes for a 2048-bit key.
		var bytesToEncrypt = Encoding.UTF8.GetBytes(clearText);
		var encryptEngine = new Pkcs1Encoding(new RsaEngine());
		encryptEngine.Init(true, keyPair);
		var encrypted = Convert.ToBase64String(encryptEngine.ProcessBlock(bytesToEncrypt, 0, bytesToEncrypt.Length));
	 
		sr.Close();
		return encrypted;
	}
	
	public static string RsaEncryptWithPrivate (string clearText, string privateKey) {
		var sr = new StringReader(privateKey);
		var pemReader = new PemReader(sr);
		var keyPair = (AsymmetricCipherKeyPair) pemReader.ReadObject();
		
		var bytesToEncrypt = Encoding.UTF8.GetBytes(clearText);
		var encryptEngine = new Pkcs1Encoding(new RsaEngine());
		encryptEngine.Init(true, keyPair.Private);
		var encrypted = Convert.ToBase64String(encryptEngine.ProcessBlock(bytesToEncrypt, 0, bytesToEncrypt.Length));
	 
		sr.Close();
		return encrypted;
	}

}
