using System;
using System.Collections.Generic;
using System.Linq;
using Telbevel.Core.Preparation;
using Telbevel.Core.Util;

namespace Telbevel.Core.Model
{
    public class Document
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Abstract { get; set; }
        public HashSet<string> Tags { get; set; }
        public HashSet<Author> Authors { get; set; }

        internal HashSet<string> docWords;
        internal HashSet<string> titleTerms;
        internal HashSet<string> abstractTerms;

        public string Content { get; set; }
        /// <summary>
        /// Starts as an empty set so code that reads it before content processing gets no terms
        /// rather than null.
        /// </summary>
        internal HashSet<string> contentTerms = new HashSet<string>();

        /// <summary>
        /// Set by any of the Process steps; Cluster refuses documents where it is still false.
        /// </summary>
        internal bool isProcessed = false;

        /// <summary>
        /// Keys are Content words after HTML removal and lowercasing; each value is the word's stem
        /// and its count. Stop words are kept here, unlike in ProcessText. Example: "Run run, ran"
        /// becomes [run, run, ran], giving run with a count of 2 and ran with a count of 1. A null
        /// Content throws in the regex call.
        /// </summary>
        public Dictionary<string, Tuple<string, int>> GetTermStemmCount()
        {
            var termStemmCount = new Dictionary<string, Tuple<string, int>>();

            var data = this.Content;
            data = Util.Util.RemoveHtml(data);
            data = Util.Util.RemoveNonAlphanumericCharacters(data);

            var dataList = data.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            foreach (var term in dataList)
            {
                if (!termStemmCount.ContainsKey(term))
                {
                    termStemmCount.Add(term, 
                        new Tuple<string, int>(
                            Stemming.GenerateStemming(new HashSet<string> { term }).First(),
                            dataList.Count(o => o.ToLower().Equals(term.ToLower()))
                    ));
                }
            }

            return termStemmCount;
        }

        /// <summary>
        /// Returns the live set built by Process, not a copy.
        /// </summary>
        public HashSet<string> GetContentStemm()
        {
            return this.contentTerms;
        }
    }
}
