/*
 * Checks that XmlConversionHelper.AddKey numbers each distinct object from 1 in the order first
 * seen, and leaves an object already in the dictionary unchanged.
 */
using System.Collections.Generic;
using Xunit;

namespace Quarovan.MacroStability.XmlConversion.Tests
{
    public class XmlConversionHelperTests
    {
        [Fact]
        public void AddKeyNumbersNewObjectsFromOneAndKeepsTheFirstKey()
        {
            var keys = new Dictionary<object, int>();
            object first = new object(), second = new object(), third = new object();

            foreach (var obj in new[] { first, second, first, third, second })
            {
                XmlConversionHelper.AddKey(keys, obj);
            }

            // first gets 1, second gets 2 and third gets 3; the repeats of first and second add
            // nothing.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { keys[first], keys[second], keys[third] });
            Assert.Equal(3, keys.Count);
        }
    }
}
