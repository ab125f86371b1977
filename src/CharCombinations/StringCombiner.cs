using System.Collections.Generic;
using System.Linq;

namespace CharCombinations
{
    class StringCombiner
    {
        public ICollection<char> GetChars() { return chars; }
        public void SetChars(ICollection<char> value) { chars = value; }

        ICollection<string> BuildCombinations(int length)
        {
            if (length <= 1)
                return GetChars().Select(alpha => alpha.ToString()).ToList();

            ICollection<string> previousSuffixes = BuildCombinations(length - 1);
            return (from alpha in GetChars() from item in previousSuffixes select alpha + item).ToList();
        }
        public ICollection<string> GetCombinations(int length)
        {
            if (GetChars() != null)
                return BuildCombinations(length);
            return null;
        }

        private ICollection<char> chars;
    }
}
