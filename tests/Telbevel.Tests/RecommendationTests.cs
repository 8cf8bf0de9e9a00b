/*
 * Tests Recommendation.GetTags on a fixed twenty-text collection, which ClusterTests also reuses
 * through Collection. One test runs on processed content and checks which words lead. The other
 * copies each text into Title, disables processing and expects the exact word set of the document.
 */
using System.Collections.Generic;
using System.Linq;
using Telbevel.Core.Model;
using Telbevel.TagRecommendation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telbevel.Tests
{
    public class RecommendationTests
    {
        //Documentos de Id ímpar: astronomia; de Id par: culinária
        internal static readonly string[] Texts =
        {
            "The planets orbit the star and astronomers observed the moons with a telescope.",
            "Bake the bread in a hot oven after you mix the flour and eggs.",
            "A new telescope observed distant galaxies and the light of many stars.",
            "This recipe mixes flour, butter and eggs before baking the bread.",
            "Astronomers study the orbit of planets around distant stars in the galaxy.",
            "Cooks bake bread and cakes in the oven every morning.",
            "The moon orbits the planet while telescopes observe the stars at night.",
            "The recipe says to cook the eggs and mix them with flour.",
            "Galaxies hold billions of stars and astronomers map them with telescopes.",
            "She baked bread with flour, water and salt in a clay oven.",
            "Astronomers found a planet with two moons orbiting a small star.",
            "Good bread needs flour, yeast and a long time in the oven.",
            "The telescope on the mountain observes galaxies and planets every night.",
            "Mixing the flour and butter is the first step of this recipe.",
            "Stars form in galaxies and planets form around young stars.",
            "The cook used fresh eggs and flour for the cake recipe.",
            "A planet and its moon orbit a star far from our galaxy.",
            "Warm the oven, then bake the bread until the crust is brown.",
            "Astronomers observe a star with a telescope to find planets.",
            "The bread recipe mixes flour, water, yeast and salt.",
        };

        internal static List<Document> Collection()
        {
            // Index i becomes Id i + 1, the same numbering the example program gives to file
            // lines.
            return Texts.Select((text, i) => new Document { Id = i + 1, Content = text }).ToList();
        }

        [Fact]
        public void GetTagsGivesSharedWordsOfTheDocumentWithoutStopWords()
        {
            var recommendation = new Recommendation(Collection(), false, false, true);

            // Document 2 is the first baking text.
            var tags = recommendation.GetTags(2).ToList();

            // Only a range is required, not an exact count.
            Assert.InRange(tags.Count, 1, 15);
            // Every tag must be a word of document 2 itself, so words such as the, in, a, after
            // and you must not appear.
            Assert.Subset(new HashSet<string> { "bake", "bread", "hot", "oven", "mix", "flour", "eggs" }, new HashSet<string>(tags));
            // Bread and flour must be the two leading tags; their order between themselves is not
            // fixed, hence the sort.
            Assert.Equal(new[] { "bread", "flour" }, tags.Take(2).OrderBy(o => o));
        }

        [Fact]
        public void GetTagsWithoutProcessingTheContentGivesTheWordsOfTheDocument()
        {
            var list = Collection();
            // Title is filled from Content for the run with the first flag set and processing off.
            list.ForEach(o => o.Title = o.Content);
            var recommendation = new Recommendation(list, true, false, false);

            var tags = recommendation.GetTags(2);

            // Without processing, the tags must be exactly these seven words of document 2, no
            // more and no fewer.
            Assert.Equal(new[] { "bake", "bread", "eggs", "flour", "hot", "mix", "oven" }, tags.OrderBy(o => o));
        }
    }
}
