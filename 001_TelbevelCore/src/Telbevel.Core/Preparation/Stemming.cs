/*
 * Replaces words with their stems using a word-to-stem table read once from the embedded Stemming
 * XML resource; words with no entry are kept unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Telbevel.Core.Properties;

namespace Telbevel.Core.Preparation
{
    internal class Stemming
    {
        private static Dictionary<string, string> stemmingList;

        public static Dictionary<string, string> StemmingList
        {
            get
            {
                // Loaded on first access and then reused for every later call.
                if (stemmingList == null)
                {
                    stemmingList = new Dictionary<string, string>();
                    var xmlDocument = XDocument.Parse(Resources.Stemming);

                    foreach (var element in xmlDocument.Root.Elements())
                    {
                        // Each element gives a name and a stem; a repeated name throws
                        // ArgumentException from Dictionary.Add.
                        stemmingList.Add(element.Attribute("name").Value, element.Attribute("stem").Value);
                    }
                }

                return stemmingList;
            }
        }

        /// <summary>
        /// The output can be smaller than the input, because different words can share one stem.
        /// </summary>
        public static HashSet<string> GenerateStemming(HashSet<string> words)
        {
            var stem = new HashSet<string>();
            string aux;
            foreach (var word in words)
            {
                aux = (StemmingList.ContainsKey(word)) ? StemmingList[word] : word;
                stem.Add(aux);
            }

            return stem;
        }
    }
}
