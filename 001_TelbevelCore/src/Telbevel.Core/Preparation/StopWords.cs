/*
 * Filters stop words out of a word set, using a list read once from the embedded StopWords XML
 * resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telbevel.Core.Properties;

namespace Telbevel.Core.Preparation
{
    public class StopWords
    {
        private static HashSet<string> stopWords;
        internal static HashSet<string> StopWordsList
        {
            get
            {
                if (stopWords == null)
                {
                    stopWords = new HashSet<string>();
                    var xmlDocument = XDocument.Parse(Resources.StopWords);

                    foreach (var element in xmlDocument.Root.Elements())
                    {
                        // A repeated name in the resource is ignored by HashSet.Add.
                        stopWords.Add(element.Attribute("name").Value);
                    }
                }

                return stopWords;
            }

        }

        /// <summary>
        /// Matching is case-sensitive with the default string comparer, so it relies on ProcessText
        /// having lowercased the words already.
        /// </summary>
        public static HashSet<string> RemoveStopWords(HashSet<string> words)
        {
            var list = new HashSet<string>();
            foreach (var word in words)
            {
                if (!StopWordsList.Contains(word))
                {
                    list.Add(word);
                }
            }
            return list;
        }
    }
}
