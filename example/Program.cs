/*
 * Reads a text file, turns each line into a Document numbered from 1, and prints one per line the
 * tags Recommendation gives for the document whose Id is the second argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbevel.Core.Model;
using Telbevel.TagRecommendation;

namespace Telbevel.Example
{
    public class Program
    {
        //Uso: dotnet run --project example -- ARQUIVO N (um documento por linha, Id = número da linha)
        public static void Main(string[] args)
        {
            // A missing argument or a non-numeric N throws before anything is printed.
            var lines = File.ReadAllLines(args[0]);
            var list = new List<Document>();
            for (int i = 0; i < lines.Length; i++)
            {
                list.Add(new Document { Id = i + 1, Content = lines[i] });
            }

            // These are the same flag values the tests use when content is processed.
            var recommendation = new Recommendation(list, false, false, true);
            foreach (var tag in recommendation.GetTags(int.Parse(args[1])))
            {
                Console.WriteLine(tag);
            }
        }
    }
}
