/*
 * Checks the shared helpers: MD5 output as lower-case hex, DES decryption that restores a token
 * only with the same key and IV, and doubling of quotes for SQL literals.
 */
using VelmeRia.Common;
using Xunit;

namespace VelmeRia.Tests
{
    public class CommonTests
    {
        [Fact]
        public void MD5IsLowerHexAsStoredPasswordsAre()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Input.MD5("abc", false));
        }

        [Fact]
        public void LoginTokenSurvivesDesRoundTripAndRejectsTampering()
        {
            string token = DES.Encrypt("12|900150983cd24fb0d6963f7d28e17f72|127.0.0.1", "k3y0fSns", "iv0fSns1");
            Assert.Equal("12|900150983cd24fb0d6963f7d28e17f72|127.0.0.1", DES.Decrypt(token, "k3y0fSns", "iv0fSns1"));
            Assert.NotEqual("12|900150983cd24fb0d6963f7d28e17f72|127.0.0.1", DES.Decrypt(token, "otherKey", "iv0fSns1"));
            // Changing the first two characters makes Decrypt return an empty string rather than
            // throw.
            Assert.Equal("", DES.Decrypt("zz" + token.Substring(2), "k3y0fSns", "iv0fSns1"));
        }

        [Fact]
        public void FilterDoublesQuotesForSqlLiterals()
        {
            Assert.Equal("O''Brien''s", Input.Filter("O'Brien's"));
            Assert.Equal("", Input.Filter(null));
        }
    }
}
