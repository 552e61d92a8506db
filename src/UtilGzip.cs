using System.Text;
using Ionic.Zlib;

public class UtilGzip {
    public static bool IsGzip(byte[] gzipData) {
        return gzipData.Length >= 2 && gzipData[0] == 0x1f && gzipData[1] == 0x8b;
    }

    public static string GetPlainText(byte[] data) {
        if (IsGzip(data)) {
            byte[] decompressedBytes = DecompressData(data);
            return Encoding.UTF8.GetString(decompressedBytes, 0, decompressedBytes.Length);
        }

    #if UNITY_WEBPLAYER
        return Encoding.Unicode.GetString(data, 0, data.Length);
    #else
        return Encoding.UTF8.GetString(data, 0, data.Length);
    #endif
    }

    public static byte[] CompressData(byte[] uncompressed) {
        return GZipStream.CompressBuffer(uncompressed);
    }

    public static byte[] DecompressData(byte[] compressed) {
        return GZipStream.UncompressBuffer(compressed);
    }
}
