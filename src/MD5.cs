using System.Security.Cryptography;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// The MD5 hash algorithm; the hashing itself is done by the framework's MD5.
    /// </summary>
    public class MD5 : HashAlgorithm
    {
        IncrementalHash hash = IncrementalHash.CreateHash(HashAlgorithmName.MD5);

        public MD5()
        {
            HashSizeValue = 128;
        }

        public override void Initialize()
        {
            hash.GetHashAndReset();
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            hash.AppendData(array, ibStart, cbSize);
        }

        protected override byte[] HashFinal()
        {
            return hash.GetHashAndReset();
        }
    }
}
