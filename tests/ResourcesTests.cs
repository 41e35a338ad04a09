/*
 * Checks that a form string loaded from the embedded resources is neither null nor empty.
 */
using Xunit;

namespace Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void FormTextComesFromEmbeddedStrings()
        {
            Assert.False(string.IsNullOrEmpty(FQ_ControlResources.Properties.Resources.Simulator_MenuFile));
        }
    }
}
