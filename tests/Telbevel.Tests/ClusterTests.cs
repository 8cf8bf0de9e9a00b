/*
 * Tests Cluster on documents prepared by Process. Create deals documents into numbered groups, Run
 * regroups them by shared words, and the constructor counts unique stems and refuses documents
 * that skipped preparation. Every test that calls Run calls Create first, and most reuse the
 * twenty texts from RecommendationTests, where odd Ids are astronomy and even Ids are cooking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbevel.Core.Clustering;
using Telbevel.Core.Model;
using Telbevel.Core.Preparation;
using Xunit;

namespace Telbevel.Tests
{
    public class ClusterTests
    {
        /// <summary>
        /// Gives the shared twenty documents keyed by Id, prepared with the recommendation tests'
        /// flags.
        /// </summary>
        private static Dictionary<int, Document> Prepared()
        {
            return new Process(RecommendationTests.Collection(), false, false, true).GetDocuments();
        }

        /// <summary>
        /// Sorting lets groups compare as sequences whatever order Cluster returns them in.
        /// </summary>
        private static IEnumerable<int> Ids(IEnumerable<Document> documents)
        {
            return documents.Select(o => o.Id).OrderBy(o => o);
        }

        [Fact]
        public void RunMovesEachDocumentIntoTheGroupOfItsSubject()
        {
            var cluster = new Cluster(Prepared(), 2, 2);
            cluster.Create();
            cluster.Run();

            var odd = Enumerable.Range(1, 20).Where(o => o % 2 == 1);
            var even = Enumerable.Range(1, 20).Where(o => o % 2 == 0);
            // Group numbers after Run are not fixed, so the test only requires that one group be
            // exactly the odd Ids and the other exactly the even Ids.
            var groups = new[] { Ids(cluster.GetDocumentsFromCluster(1)), Ids(cluster.GetDocumentsFromCluster(2)) };
            Assert.Contains(odd, groups);
            Assert.Contains(even, groups);
            // Document 3 is odd, so its group must be the astronomy one.
            Assert.Equal(odd, Ids(cluster.GetDocumentGroupByDocumentId(3)));
        }

        [Fact]
        public void RunJoinsADocumentToTheGroupThatAloneHoldsItsWordsAndLeavesOneWithoutTerms()
        {
            var list = new List<Document>
            {
                new Document { Id = 1, Content = "orbit moon star" },
                new Document { Id = 2, Content = "flour oven yeast" },
                new Document { Id = 3, Content = "planet orbit" },
                new Document { Id = 4, Content = "planet star moon orbit" },
                new Document { Id = 5, Content = "All of it, and the same." },
            };
            // Document 5 is the one the test name calls without terms; the assertions expect it
            // beside astronomy documents 1, 3 and 4, with baking document 2 alone.
            var cluster = new Cluster(new Process(list, false, false, true).GetDocuments(), 2, 1);
            cluster.Create();
            cluster.Run();

            Assert.Equal(new[] { 1, 3, 4, 5 }, Ids(cluster.GetDocumentGroupByDocumentId(5)));
            Assert.Equal(new[] { 2 }, Ids(cluster.GetDocumentGroupByDocumentId(2)));
        }

        [Fact]
        public void CreateDealsTheDocumentsInOrderIntoGroupsNumberedFromOne()
        {
            // Twenty documents in three groups split 7, 7 and 6 in Id order, so the earlier groups
            // take the larger share.
            var cluster = new Cluster(Prepared(), 3, 1);
            cluster.Create();

            Assert.Equal(Enumerable.Range(1, 7), Ids(cluster.GetDocumentsFromCluster(1)));
            Assert.Equal(Enumerable.Range(8, 7), Ids(cluster.GetDocumentsFromCluster(2)));
            Assert.Equal(Enumerable.Range(15, 6), Ids(cluster.GetDocumentsFromCluster(3)));
            // Document 9 lies in the second block, Ids 8 to 14, so looking it up returns that
            // whole group.
            Assert.Equal(Ids(cluster.GetDocumentsFromCluster(2)), Ids(cluster.GetDocumentGroupByDocumentId(9)));
        }

        [Fact]
        public void ClusterCountsUniqueStemsAndRefusesADocumentNotPrepared()
        {
            var list = new List<Document>
            {
                new Document { Id = 1, Content = "Planets orbit the stars." },
                new Document { Id = 2, Content = "The planet and its moon." },
            };
            var documents = new Process(list, false, false, true).GetDocuments();

            // Stems are counted once across all documents, so a stem found in both texts, such as
            // planet, adds only one.
            Assert.Equal(4, new Cluster(documents, 1, 1).GetNumberOfUniqueWords());

            // A document added straight to the dictionary skips Process; the constructor throws a
            // plain Exception naming its Id.
            documents.Add(5, new Document { Id = 5, Content = "Not prepared." });
            var error = Assert.Throws<Exception>(() => new Cluster(documents, 1, 1));
            Assert.Contains("Document 5", error.Message);
        }
    }
}
