/*
 * Suggests tags for one document by clustering the documents fetched for it and scoring each of
 * its stemmed terms by how many documents in its group share that term. The constructor builds the
 * Process over the whole list, and each GetTags call overwrites the documents field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbevel.Core.Clustering;
using Telbevel.Core.Model;
using Telbevel.Core.Preparation;

namespace Telbevel.TagRecommendation
{
    public class Recommendation
    {
        Process process;
        Dictionary<int, Document> documents;

        public Recommendation(IList<Document> list, bool processTitle, bool processAbstract, bool processContent)
        {
            process = new Process(list, processTitle, processAbstract, processContent);
        }

        public IEnumerable<string> GetTags(int documentId)
        {
            // seleziona i primi x documenti simili ad quello che stiamo prendendo
            documents = process.GetDocumentsBasedOnId(documentId, 120);

            // The second argument is a tenth of the fetched count: 120 documents give 12, and
            // fewer than 10 give 0.
            var cluster = new Cluster(documents, documents.Count / 10, 15);
            cluster.Create();
            cluster.Run();

            var documentGroupped = cluster.GetDocumentGroupByDocumentId(documentId);

            Dictionary<string, int> mostCommonValue = new Dictionary<string, int>();

            // First throws if the target document is not in its own group.
            var mostimportantDocument = documentGroupped.Where(o => o.Id == documentId).First();

            foreach (var o in mostimportantDocument.GetTermStemmCount())
            {
                // Starting at 1 counts the target itself, so a term found in 3 other group members
                // scores 4.
                var value = 1;
                foreach (var doc in documentGroupped.Where(d => d.Id != documentId))
                {
                    if (doc.GetContentStemm().Contains(o.Value.Item1))
                        value++;
                }
                mostCommonValue.Add(o.Key, value);
            }

            var filteredValues = StopWords.RemoveStopWords(new HashSet<string>((from o in mostCommonValue
                                                                                orderby o.Value descending
                                                                                select o.Key)));

            // At most 15 tags come back, and fewer if stop-word removal leaves less.
            return filteredValues.Take(15);
        }
    }
}
