/*
 * Indexes a document list by Id and, at construction, fills the title, abstract or content term
 * sets of every document as selected. Each field goes through ProcessText: HTML stripped,
 * non-alphanumerics replaced and text lowercased, split on spaces, stop words removed, then
 * stemmed into a set. GetDocumentsBasedOnId then ranks all documents by how many content terms
 * they share with one chosen document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbevel.Core.Model;

namespace Telbevel.Core.Preparation
{
    public class Process
    {
        private Dictionary<int, Document> documents;

        //Recebe uma coleção de documentos e processa o titulo, o conteúdo ou qualquer combinação destes.
        public Process(IList<Document> list, bool processTitle, bool processAbstract, bool processContent)
        {
            var dictionary = new Dictionary<int, Document>();
            for (int i = 0; i < list.Count(); i++)
            {
                // A repeated Id throws ArgumentException from Dictionary.Add.
                dictionary.Add(list[i].Id, list[i]);
            }

            this.documents = dictionary;

            if (processTitle) ProcessTitle();
            if (processAbstract) ProcessAbstract();
            if (processContent) ProcessContent();
        }

        public Dictionary<int, Document> GetDocuments()
        {
            return this.documents;
        }

        private void ProcessTitle()
        {
            Document doc;
            foreach (var item in this.documents)
            {
                doc = item.Value;
                doc.titleTerms = ProcessText(doc.Title);
                // The flag only records that some step ran, not which one.
                doc.isProcessed = true;
            }
        }

        private void ProcessAbstract()
        {
            Document doc;
            foreach (var item in this.documents)
            {
                doc = item.Value;
                doc.abstractTerms = ProcessText(doc.Abstract);
                doc.isProcessed = true;
            }
        }

        private void ProcessContent()
        {
            int i = 0;
            Document doc;
            foreach (var item in this.documents)
            {
                doc = item.Value;
                doc.contentTerms = ProcessText(doc.Content);
                doc.isProcessed = true;
                i++;
                // Progress output; the elapsed time is appended when the Util clock is running.
                Util.Util.WriteLine("Document Processed: " + i);
            }
        }

        /// <summary>
        /// Stop words are removed before stemming, so the stop list is matched against lowercased
        /// surface words. The result is a set, so repeated words collapse and their counts are
        /// lost.
        /// </summary>
        internal static HashSet<string> ProcessText(string text)
        {
            text = Util.Util.RemoveHtml(text);
            text = Util.Util.RemoveNonAlphanumericCharacters(text);
            var words = StopWords.RemoveStopWords(new HashSet<string>(text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
            var stemming = Stemming.GenerateStemming(words);

            return new HashSet<string>(stemming);
        }

        /// <summary>
        /// Scores each document by the number of content terms it shares with the chosen one.
        /// Example: chosen {x,y,z} scores 3 against itself and 2 against {x,y,w}. The sort is
        /// stable, so ties keep dictionary order, and a quantity of 0 or less returns an empty
        /// result.
        /// </summary>
        public Dictionary<int, Document> GetDocumentsBasedOnId(int id, int quantity)
        {
            var dictionary = new Dictionary<int, Document>();
            // An unknown id throws KeyNotFoundException.
            var document = this.documents[id];
            var documentsSimilarity = new Dictionary<int, int>();

            foreach (var item in this.documents)
            {
                var value = 0;
                foreach (var word in document.contentTerms)
                {
                    if (item.Value.contentTerms.Contains(word))
                    {
                        value++;
                    }
                }

                documentsSimilarity.Add(item.Key, value);
            }

            var documentList = documentsSimilarity.OrderByDescending(o => o.Value).ToList();
            for (int i = 0; i < quantity && i < documentList.Count; i++)
            {
                dictionary.Add(documentList[i].Key, this.documents[documentList[i].Key]);
            }

            return dictionary;
        }
    }
}
