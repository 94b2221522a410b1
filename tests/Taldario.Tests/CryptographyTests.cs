/*
 * Checks that Cryptography returns a mixed Japanese and ASCII string unchanged when the same key
 * is used, for a short key and for one longer than 32 bytes. It also checks that a key differing
 * only in one letter's case does not give the text back.
 */
using System.Security.Cryptography;
using Taldario.Core.Security;
using Xunit;

namespace Taldario.Tests
{
    public class CryptographyTests
    {
        [Fact]
        public void EncryptedTextComesBackWithTheSameKey()
        {
            foreach (var key in new[] { "key", "a key longer than thirty-two bytes in all" })
            {
                var encrypted = Cryptography.EncryptString("秘密の text", key);

                Assert.NotEqual("秘密の text", encrypted);
                Assert.Equal("秘密の text", Cryptography.DecryptString(encrypted, key));
            }
        }

        [Fact]
        public void AnotherKeyDoesNotGiveTheTextBack()
        {
            var encrypted = Cryptography.EncryptString("秘密の text", "a key longer than thirty-two bytes in all");
            string decrypted;
            // A wrong key may either throw CryptographicException or produce other text; the test
            // accepts both outcomes.
            try
            {
                decrypted = Cryptography.DecryptString(encrypted, "a key longer than thirty-two bytes in alL");
            }
            catch (CryptographicException)
            {
                decrypted = null;
            }

            Assert.NotEqual("秘密の text", decrypted);
        }
    }
}
