/*
 * Text-cleaning helpers used during preprocessing, console logging that can add elapsed time from
 * a shared stopwatch, and XML serialization of an object to a file.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Net;

namespace Telbevel.Core.Util
{
    public class Util
    {
        static Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Matches anything that is not an ASCII letter, digit, space or hyphen.
        /// </summary>
        static Regex rgx = new Regex("[^a-zA-Z0-9 -]");

        public static string RemoveNonAlphanumericCharacters(string text)
        {
            // Example: "Hello, World!" becomes "hello  world "; the caller's split with
            // RemoveEmptyEntries drops the extra gaps.
            return rgx.Replace(text, " ").ToLower();
        }

        public static string RemoveHtml(string text)
        {
            // Tags and &nbsp; are stripped before entity decoding, so text such as &lt;b&gt;
            // becomes "<b>" afterward and stays in the result.
            var withoutHtml = Regex.Replace(text, @"<[^>]+>|&nbsp;", "").Trim();
            var singleSpaced = Regex.Replace(withoutHtml, @"\s{2,}", " ");

            return WebUtility.HtmlDecode(singleSpaced);
        }

        public static void WriteLine(string text)
        {
            if (stopWatch.IsRunning)
            {
                text = text + " | " + stopWatch.Elapsed;
            }
            Console.WriteLine(text);
        }

        /// <summary>
        /// Always restarts the clock from zero, even when it is already running.
        /// </summary>
        public static void StartClock()
        {
            if (stopWatch.IsRunning)
            {
                stopWatch.Stop();
                stopWatch.Reset();
            }
            stopWatch.Start();
        }

        public static void StopClock()
        {
            stopWatch.Stop();
            stopWatch.Reset();
        }

        public static void SerializeObject(Type tipo, object obj)
        {
            XmlSerializer serializer = new XmlSerializer(tipo);
            StringWriter textWriter = new StringWriter();
            XmlWriter writer = XmlWriter.Create(textWriter);

            serializer.Serialize(writer, obj);
            string xml = textWriter.ToString();

            // The file name is today's date followed by the number of files already in the target
            // folder.
            XDocument.Parse(xml).Save("C:/Projetos/Resultado Consulta/" + DateTime.Now.ToString("yyyyMMdd")
                + (Directory.GetFiles("C:/Projetos/Resultado Consulta/").Count())
                + ".xml");

        }

    }
}
