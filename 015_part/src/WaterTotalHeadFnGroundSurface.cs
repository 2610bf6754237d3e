/*
 * Computes the water total head as the ground-surface elevation minus a configured depth to the
 * phreatic surface. Ground surface comes from GetParam, and any failure there is rethrown as
 * InvalidOperationException with a message from StringResources. StringResources XORs each
 * character against one byte of a 16-byte key, read once from an embedded manifest resource whose
 * name is built by XORing a literal with 144.
 */
using System;

[Ixtador.Label("Water Total Head Function Of Ground Surface")]
public class WaterTotalHeadFnGroundSurface : Ixtador.ShallowContext {
    [Ixtador.Label("Depth to Phreatic Surface")]
    public double depthToPhreaticSurface;
    public double Calculate(double time)
    {
        double gs;
        try
        {
            gs = GetParam(Ixtador.DataParamType.eYGroundSurface);
        }
        catch (Exception e)
        {
            // The original exception is passed as the inner exception, so its cause is kept.
            throw new InvalidOperationException(StringResources.GetString("", 57558), e);
        }
        // For example, ground surface 10.0 and depth 2.5 give a total head of 7.5.
        return gs - depthToPhreaticSurface;
    }
}
internal sealed class StringResources
{
    public static string GetString(string data, int seed)
    {
        return StringResources.Decryptor.Instance.Decrypt(data, seed);
    }
    public static string DecodeLiteral()
    {
        char[] chars = "ÀÛñæ".ToCharArray();
        for (int i = 0; i < chars.Length; i = unchecked(i + 1))
        {
            // XOR with the same value is its own inverse, so applying it again restores the input.
            chars[i] = unchecked((char)(chars[i] ^ 144));
        }
        return new string(chars);
    }
    private delegate string ResourceNameResolver();
    private sealed class Decryptor
    {
        /// <summary>
        /// This field is declared before Instance because static initializers run in textual order
        /// and the constructor calls this resolver.
        /// </summary>
        private static readonly ResourceNameResolver resourceNameResolver = new ResourceNameResolver(DecodeLiteral);
        public static readonly Decryptor Instance = new Decryptor();
        private byte[] key;
        private Decryptor()
        {
            System.IO.Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceNameResolver());
            if (s != null)
            {
                key = new byte[16];
                s.Read(key, 0, key.Length);
            }
        }
        public string Decrypt(string data, int seed)
        {
            char[] dc = data.ToCharArray();
            for (int i = 0; i < dc.Length; i = unchecked(i + 1))
            {
                // Every character uses the same mask: seed 57558 & 15 selects key[6], which is
                // then OR-ed with the full seed.
                dc[i] = unchecked((char)(dc[i] ^ (key[seed & 15] | seed)));
            }
            return new String(dc);
        }
    }
}
