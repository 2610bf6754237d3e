/*
 * Decodes strings by XORing every character with one mask built from a seed and a 16-byte key read
 * from an embedded assembly resource, whose name GetResourceName produces. The singleton created
 * in the static constructor reads the key when StringDecoder is first used.
 */
using System.IO;
using System.Reflection;

internal sealed class ResourceHelper
{
    private delegate string ResourceNameGetter();

    public static string GetResourceString(string text, int seed)
    {
        return StringDecoder.Instance.DecodeText(text, seed);
    }

    public static string GetResourceName()
    {
        char[] array = "2\u001049\u0001".ToCharArray();
        for (int index = array.Length - 1; index >= 0; index--)
        {
            array[index] ^= (char)113;
        }

        return new string(array);
    }

    private sealed class StringDecoder
    {
        private static readonly ResourceNameGetter nameGetter;

        public static readonly StringDecoder Instance;

        private byte[] keyBytes;

        static StringDecoder()
        {
            // The delegate must be assigned before Instance, because the instance constructor
            // calls nameGetter; reversing these two lines would invoke a null delegate.
            nameGetter = new ResourceNameGetter(ResourceHelper.GetResourceName);
            Instance = new StringDecoder();
        }

        private StringDecoder()
        {
            Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(nameGetter());
            if (manifestResourceStream != null)
            {
                keyBytes = new byte[16];
                manifestResourceStream.Read(keyBytes, 0, keyBytes.Length);
            }
        }

        public string DecodeText(string text, int seed)
        {
            char[] array = text.ToCharArray();
            for (int index = text.Length - 1; index >= 0; index--)
            {
                // The mask is the same for every character: seed & 15 picks one of the 16 key
                // bytes, which is ORed with the seed and cut to 16 bits; seed 58830 selects index
                // 14.
                array[index] = (char)(array[index] ^ (keyBytes[seed & 15] | seed));
            }

            return new string(array);
        }
    }
}
