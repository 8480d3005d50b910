/*
 * Pins each user state's enum value to the number stored for it; reordering the members would
 * change the values and fail here.
 */
using VelmeRia.Model;
using Xunit;

namespace VelmeRia.Tests
{
    public class ModelTests
    {
        [Fact]
        public void UserStateValuesMatchStoredNumbers()
        {
            Assert.Equal(0, (int)EnumUserState.Register);
            Assert.Equal(1, (int)EnumUserState.Lock);
            Assert.Equal(5, (int)EnumUserState.Normal);
        }
    }
}
