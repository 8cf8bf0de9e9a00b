/*
 * Checks the static helpers in Core.Util.Util: HTML and punctuation cleanup, console output with
 * an optional elapsed-time suffix, and XML serialization into files numbered by day. The output
 * and file tests change process-wide state, the console writer and the current directory, and
 * restore it in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Telbevel.Core.Model;
using Xunit;

namespace Telbevel.Tests
{
    public class UtilTests
    {
        [Fact]
        public void RemoveHtmlAndRemoveNonAlphanumericCharactersCleanText()
        {
            // Tags are dropped, both entities decode, runs of spaces collapse to one, and the ends
            // are trimmed.
            Assert.Equal("Tom & Jerry", Core.Util.Util.RemoveHtml("  <b>Tom</b>&nbsp;  &amp; <i>Jerry</i> "));
            // Letters are lowercased and each non-alphanumeric character other than the hyphen
            // becomes a space, so " & " turns into three spaces.
            Assert.Equal("tom   jerry-2 ", Core.Util.Util.RemoveNonAlphanumericCharacters("Tom & Jerry-2!"));
        }

        [Fact]
        public void WriteLineAddsTheElapsedTimeOnlyWhileTheClockRuns()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Core.Util.Util.StartClock();
                Core.Util.Util.WriteLine("timed");
                Core.Util.Util.StopClock();
                // After StopClock, WriteLine prints the text with no suffix.
                Core.Util.Util.WriteLine("plain");
            }
            finally
            {
                Console.SetOut(console);
            }

            var lines = output.ToString().Split(Environment.NewLine);
            Assert.StartsWith("timed | ", lines[0]);
            // The text after the separator must parse as a TimeSpan.
            Assert.True(TimeSpan.TryParse(lines[0].Substring("timed | ".Length), out _));
            Assert.Equal("plain", lines[1]);
        }

        [Fact]
        public void SerializeObjectSavesEachObjectUnderTheNextNumberOfTheDay()
        {
            var workingFolder = Directory.GetCurrentDirectory();
            var temporaryFolder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Directory.SetCurrentDirectory(temporaryFolder);
                var folder = Directory.CreateDirectory("C:/Projetos/Resultado Consulta/").FullName;

                Core.Util.Util.SerializeObject(typeof(Author), new Author { Name = "Ana" });
                // Two objects saved on the same day get suffixes 0 and 1 after the yyyyMMdd date.
                Core.Util.Util.SerializeObject(typeof(Author), new Author { Name = "Rui" });

                var day = DateTime.Now.ToString("yyyyMMdd");
                Assert.Equal(new[] { day + "0.xml", day + "1.xml" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(o => o));
                // The root element carries a Name child holding the value.
                Assert.Equal("Ana", XDocument.Load(Path.Combine(folder, day + "0.xml")).Root.Element("Name").Value);
                Assert.Equal("Rui", XDocument.Load(Path.Combine(folder, day + "1.xml")).Root.Element("Name").Value);
            }
            finally
            {
                // The working directory is restored before the temporary folder is deleted, since
                // that folder is still current until then.
                Directory.SetCurrentDirectory(workingFolder);
                Directory.Delete(temporaryFolder, true);
            }
        }
    }
}
