using Xunit;
using Lansano.Library.Component.Utils;

namespace Tests
{
    public class LansanoTests
    {
        [Fact]
        public void EncodedStationIdPacksEveryCharacter()
        {
            Assert.NotEqual(ByteConversion.EncodedStationId("ABCDEFGHIJKLMN"), ByteConversion.EncodedStationId("ABCDEFGHIJKLMO"));
        }
    }
}
