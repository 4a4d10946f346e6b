/*
 * Checks that Cryptography is deterministic and reversible. The constructor sets the key through
 * Config before each test, since Cryptography keeps it as static state.
 */
using SyleLix.Support;
using Xunit;

namespace SyleLix.Tests
{
    public class CryptographyTests
    {
        public CryptographyTests()
        {
            new Config("00000000-0000-0000-0000-000000000000");
        }

        [Fact]
        public void SameTextGivesSameCipherAndDecryptsBack()
        {
            string cipher = Cryptography.Encrypt("senha123");

            Assert.Equal(cipher, Cryptography.Encrypt("senha123"));
            // Changing one character must give a different cipher.
            Assert.NotEqual(cipher, Cryptography.Encrypt("senha124"));
            Assert.Equal("senha123", Cryptography.Decrypt(cipher));
        }
    }
}
