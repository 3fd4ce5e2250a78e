/*
 * Checks that Encrypt turns a password holding a non-ASCII letter into bytes that neither equal
 * nor contain its UTF-8 text, and that Decrypt gives the same string back.
 */
using System.Text;
using Alachisoft.GardaRia.Common;
using Xunit;

namespace Tests
{
    public class EncryptionUtilTests
    {
        [Fact]
        public void DecryptGivesBackWhatEncryptHid()
        {
            string password = "s3cret-Pässword";

            byte[] sealedBytes = EncryptionUtil.Encrypt(password);

            Assert.NotEqual(Encoding.UTF8.GetBytes(password), sealedBytes);
            Assert.DoesNotContain(password, Encoding.UTF8.GetString(sealedBytes));
            Assert.Equal(password, EncryptionUtil.Decrypt(sealedBytes));
        }
    }
}
