/*
 * Numbers distinct objects 1, 2, 3 in order of first addition, using dictionary equality.
 */
using System.Collections.Generic;

namespace Quarovan.MacroStability.XmlConversion
{
    public static class XmlConversionHelper
    {
        public static void AddKey(Dictionary<object, int> keyDictionary, object obj)
        {
            // An object already present keeps the number it first got.
            if (!keyDictionary.ContainsKey(obj))
            {
                keyDictionary[obj] = keyDictionary.Count + 1;
            }
        }
    }
}
