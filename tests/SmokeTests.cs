using Xunit;
namespace obsaNex.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Anchor()
        {
            var m = new MAnchorBolt();
            m.PreviewsModel();
            Assert.NotEmpty(GViewOption.Entities);
        }
    }
}
