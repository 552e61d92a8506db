/*
 * Checks utility code that needs no server: FSRandom resuming from a seed and a draw count, RSA
 * round trips with a freshly generated BouncyCastle key pair passed as PEM text, gzip detection
 * and reading, time formatting, day-time boundaries, and the club's average rating. The randomizer
 * and day-time tests reset shared state before they use it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Xunit;

[Collection("Game")]
public class UtilRulesTests
{
	[Fact]
	public void Randomizer_FromSeedAndCount_ContinuesTheSequence()
	{
		// Three draws through three different overloads. A generator resumed at seed 1234 with
		// count 3 must continue with the same values.
		FSRandom straight = new FSRandom(1234);
		straight.next();
		straight.next(10);
		straight.next(0, 100);

		UtilRandomizer.Destroy();
		UtilRandomizer.GetInstance().initialize(1234, 3);
		FSRandom resumed = UtilRandomizer.GetInstance().mainRandomizer;

		Assert.Equal(3, resumed.randCount);
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(straight.next(0, 1000), resumed.next(0, 1000));
		}
		// 3 + 5 = 8, so each of the five draws raises randCount by one.
		Assert.Equal(8, resumed.randCount);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Rsa_RoundTripsWithAGeneratedKeyPair(bool encryptWithPrivate)
	{
		RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
		// A new 1024-bit pair from SecureRandom is made on each run, so no fixed key is involved.
		generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
		AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
		string privateKey = Pem(pair.Private);
		string publicKey = Pem(pair.Public);
		string text = "sesskey:3f2a";

		string cipher = encryptWithPrivate
			? UtilCryptoRsa.RsaEncryptWithPrivate(text, privateKey)
			: UtilCryptoRsa.RsaEncryptWithPublic(text, publicKey);
		string plain = encryptWithPrivate
			? UtilCryptoRsa.RsaDecryptWithPublic(cipher, publicKey)
			: UtilCryptoRsa.RsaDecryptWithPrivate(cipher, privateKey);

		// The cipher must differ from the text, and decrypting with the other key of the pair must
		// give the text back.
		Assert.NotEqual(text, cipher);
		Assert.Equal(text, plain);
	}

	static string Pem(object key)
	{
		StringWriter writer = new StringWriter();
		PemWriter pem = new PemWriter(writer);
		pem.WriteObject(key);
		// Flushes the writer so buffered PEM output reaches the StringWriter before ToString reads
		// it.
		pem.Writer.Flush();
		return writer.ToString();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Gzip_PlainTextReadsCompressedAndRawData(bool compressed)
	{
		// The é makes the UTF-8 decoding matter on both the compressed and the raw path.
		string text = "{\"name\":\"Jos\u00e9\",\"goals\":[1,2,3]}";
		byte[] raw = Encoding.UTF8.GetBytes(text);
		byte[] data = compressed ? UtilGzip.CompressData(raw) : raw;

		// IsGzip must tell compressed data from raw, and GetPlainText must read both.
		Assert.Equal(compressed, UtilGzip.IsGzip(data));
		Assert.Equal(text, UtilGzip.GetPlainText(data));
	}

	[Theory]
	[InlineData(3599, UtilTime.TimeFormat.HOURMINUTESECONDS, "59:59")]
	[InlineData(3661, UtilTime.TimeFormat.HOURMINUTESECONDS, "01:01:01")]
	[InlineData(90000, UtilTime.TimeFormat.TIMELEFT, "2d")]
	[InlineData(5400, UtilTime.TimeFormat.TIMELEFT, "2h")]
	[InlineData(150, UtilTime.TimeFormat.TIMELEFT, "3m")]
	public void Time_FormatsTimeLeft(int seconds, UtilTime.TimeFormat format, string expected)
	{
		Assert.Equal(expected, UtilTime.GetFormattedTimeLeft(seconds, format));
	}

	[Theory]
	[InlineData(5, UtilTime.DayTime.NIGHT)]
	[InlineData(6, UtilTime.DayTime.MORNING)]
	[InlineData(15, UtilTime.DayTime.EVENING)]
	[InlineData(19, UtilTime.DayTime.NIGHT)]
	public void Time_DayTimeChangesAtItsHours(int hour, UtilTime.DayTime expected)
	{
		UtilTime.Reset();
		// The hour becomes seconds from midnight. The cases put night up to 5, morning from 6,
		// evening by 15 and night again by 19.
		Assert.Equal(expected, UtilTime.GetDayTime(hour * 3600));
	}

	[Theory]
	[InlineData(10, 70, 5, 45, 115.0 / 15)]
	[InlineData(0, 0, 0, 0, 6.0)]
	public void Club_AverageRatingIsTotalRatingsOverApps(int apps1, int ratings1, int apps2, int ratings2, double expected)
	{
		List<BaseUser.UserHistory> history = new List<BaseUser.UserHistory> { Season(apps1, ratings1), Season(apps2, ratings2) };

		// The precision of 6 compares to six decimal places, so the repeating fraction can match.
		Assert.Equal(expected, UtilClub.GetTotalRecord(history, BaseUser.REC_TYPE.REC_AVGRATINGS), 6);
	}

	static BaseUser.UserHistory Season(int apps, int ratings)
	{
		double[] records = new double[(int)BaseUser.REC_TYPE.REC_NUMTYPES];
		records[(int)BaseUser.REC_TYPE.REC_APPS] = apps;
		records[(int)BaseUser.REC_TYPE.REC_SRATINGS] = ratings;
		// A stored average of 9 in each season makes the expected result differ from any answer
		// that read those stored averages.
		records[(int)BaseUser.REC_TYPE.REC_AVGRATINGS] = 9;
		return new BaseUser.UserHistory { records = new List<double>(records) };
	}
}
