using System.Linq;
using CharCombinations;
using Xunit;

namespace SoltaRio.Tests
{
    public class StringCombinerTests
    {
        [Fact]
        public void GetCombinations_GivesEveryStringOfTheLengthOverTheChars()
        {
            var combiner = new StringCombiner();
            combiner.SetChars(new[] { 'a', 'b' });

            var result = combiner.GetCombinations(3);

            Assert.Equal(8, result.Count);
            Assert.Equal(8, result.Distinct().Count());
            Assert.Contains("aba", result);
            Assert.All(result, s => Assert.Equal(3, s.Length));
        }

        [Fact]
        public void GetCombinations_IsNullWhenNoCharsAreSet()
        {
            Assert.Null(new StringCombiner().GetCombinations(2));
        }
    }
}
