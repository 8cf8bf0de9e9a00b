/*
 * Checks text preparation. Process turns raw documents into a dictionary keyed by Id with cleaned,
 * stemmed content free of stop words. GetDocumentsBasedOnId ranks documents by likeness to one of
 * them, StopWords filters a word set, and GetTermStemmCount maps each cleaned word to its stem and
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbevel.Core.Model;
using Telbevel.Core.Preparation;
using Xunit;

namespace Telbevel.Tests
{
    public class PreparationTests
    {
        [Fact]
        public void ProcessCleansContentAndKeepsTheStemsOfWordsThatAreNotStopWords()
        {
            var list = new List<Document>
            {
                new Document { Id = 7, Content = "<p>The Planets ORBITED &nbsp;a star-like moon, and it ran!</p>" },
                new Document { Id = 3, Content = "Bread" },
            };

            // Tags and the entity are stripped, case is folded, and punctuation other than the
            // hyphen is dropped before stemming.
            var documents = new Process(list, false, false, true).GetDocuments();

            Assert.Equal(new[] { 3, 7 }, documents.Keys.OrderBy(o => o));
            // The, a, and and it are gone, ORBITED and ran reduce to orbit and run, and star-like
            // stays one token.
            Assert.Equal(new[] { "moon", "orbit", "planet", "run", "star-like" }, documents[7].GetContentStemm().OrderBy(o => o));
        }

        [Fact]
        public void GetDocumentsBasedOnIdGivesTheMostAlikeFirstUpToTheQuantity()
        {
            var list = new List<Document>
            {
                new Document { Id = 1, Content = "bread" },
                new Document { Id = 2, Content = "planet" },
                new Document { Id = 3, Content = "planet star moon" },
                new Document { Id = 4, Content = "orbit" },
                new Document { Id = 5, Content = "planet star orbit" },
            };
            var process = new Process(list, false, false, true);

            // Document 5 ranks itself first, then 3, which shares planet and star, ahead of 2,
            // which shares only planet; the quantity caps the result at two.
            Assert.Equal(new[] { 5, 3 }, process.GetDocumentsBasedOnId(5, 2).Keys);
            // A quantity above the collection size returns all five, and document 1, sharing
            // nothing, comes last.
            Assert.Equal(new[] { 5, 3, 2, 4, 1 }, process.GetDocumentsBasedOnId(5, 10).Keys);
        }

        [Fact]
        public void RemoveStopWordsKeepsOnlyTheOtherWords()
        {
            var words = new HashSet<string> { "the", "planet", "and", "we", "orbit", "of" };

            // The result order is not relied on, hence the sort.
            Assert.Equal(new[] { "orbit", "planet" }, StopWords.RemoveStopWords(words).OrderBy(o => o));
        }

        [Fact]
        public void GetTermStemmCountCountsEachCleanedWordWithItsStem()
        {
            var document = new Document { Content = "<b>Planets</b> and planets ran" };

            // This works on raw content, so tags are stripped and words lowercased, but the stop
            // word and is kept with its count.
            var counts = document.GetTermStemmCount();

            // Keys are the cleaned surface words, so planets appears once with count 2 and stem
            // planet.
            Assert.Equal(3, counts.Count);
            Assert.Equal(Tuple.Create("planet", 2), counts["planets"]);
            Assert.Equal(Tuple.Create("and", 1), counts["and"]);
            Assert.Equal(Tuple.Create("run", 1), counts["ran"]);
        }
    }
}
