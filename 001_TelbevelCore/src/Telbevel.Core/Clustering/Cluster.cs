/*
 * Groups preprocessed documents into numbered clusters and then refines those clusters over
 * several rounds. The constructor checks every document and gathers the set of distinct content
 * terms. Create splits the documents, in dictionary enumeration order, into consecutive groups
 * keyed from 1. Run passes that same group dictionary to a new Round each time, and the round
 * moves document ids between the sets in place. Create must run before Run or either lookup,
 * because the group dictionary stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbevel.Core.Model;
using Telbevel.Core.Util;

namespace Telbevel.Core.Clustering
{
    public class Cluster
    {
        private int numberOfClusters;
        private int numberOfRounds;
        
        /// <summary>
        /// Documents keyed by Id; the same dictionary is handed to every Round, so Run does not
        /// copy it.
        /// </summary>
        private Dictionary<int, Document> documents;
        /// <summary>
        /// Union of every document's content terms, passed through to each Round.
        /// </summary>
        private HashSet<string> contentWords;
        /// <summary>
        /// Cluster number (1..N) to the set of document ids in it; Create builds it and the rounds
        /// change the sets in place.
        /// </summary>
        private Dictionary<int, HashSet<int>> clusterDocuments;

        public Cluster(Dictionary<int, Document> documents, int numberOfClusters, int numberOfRounds)
        {
            this.numberOfClusters = numberOfClusters;
            this.numberOfRounds = numberOfRounds;
            
            //Verifica se os documentos já foram preprocessados
            //Recupera as palavras do conteudo de todos os documentos
            this.contentWords = new HashSet<string>();
            foreach (var doc in documents)
            {
                // Processing only the title or abstract also sets this flag, so a document can
                // pass this check with an empty contentTerms set.
                if (!doc.Value.isProcessed)
                    throw new Exception($"Document {doc.Value.Id} was not pre-processed");

                foreach (var word in doc.Value.contentTerms)
                {
                    this.contentWords.Add(word);
                }                
            }

            this.documents = documents;
        }

        public int GetNumberOfUniqueWords()
        {
            return contentWords.Count;
        }
        public void Create()
        {
            // Each call replaces any earlier grouping. Example: 10 documents and 3 clusters give
            // ceil(10 / 3) = 4 per group, so groups 1 and 2 get four ids each and group 3 gets the
            // remaining two.
            clusterDocuments = new Dictionary<int, HashSet<int>>();
            
            //Verifica a distribuição de elementos por cluster
            var elementsByCluster = Math.Ceiling((float)documents.Count / numberOfClusters);

            HashSet<int> clusterDocs = new HashSet<int>();
            int elements = 0;

            //Para cada elemento da coleção sendo agrupamento
            foreach (var item in documents)
            {
                //Adiciona o documento ao grupo
                if (elements < elementsByCluster)
                {
                    clusterDocs.Add(item.Value.Id);
                    elements++;
                }

                //Se o grupo já estiver completo, adiciona ao grupo de cluster
                if (elements >= elementsByCluster)
                {
                    elements = 0;
                    // Keys come from the current count plus one, so groups are numbered 1, 2, 3 in
                    // creation order.
                    clusterDocuments.Add(clusterDocuments.Count + 1, clusterDocs);
                    clusterDocs = new HashSet<int>();
                }
            }

            //Adiciona os documentos restantes como último grupo
            if (clusterDocs.Count > 0)
            {
                // A final group that did not reach the full size is still kept.
                clusterDocuments.Add(clusterDocuments.Count + 1, clusterDocs);
            }
        }

        //Executa cada round
        public void Run()
        {
            // Each round starts from the grouping the previous round left behind.
            for (int i = 0; i < numberOfRounds; i++)
            {
                Util.Util.WriteLine("Round: " + i);

                //Inicia um novo round
                var round = new Round(documents, contentWords, clusterDocuments);
                round.Execute();
                round = null;
                GC.Collect();
            }
        }

        //Recupera os documentos de um grupo específico
        public List<Document> GetDocumentsFromCluster(int clusterId)
        {
            var documentsFromCluster = new List<Document>();
            // An id that Create did not produce throws KeyNotFoundException from the dictionary
            // indexer.
            foreach (var item in clusterDocuments[clusterId])
            {
                documentsFromCluster.Add(documents[item]);
            }
            return documentsFromCluster;
        }

        //Recupera os documentos pertencente a um cluster
        public List<Document> GetDocumentGroupByDocumentId(int documentId)
        {
            int clusterId = 0;
            // If the id sits in several groups, the last group enumerated wins; if it sits in
            // none, clusterId stays 0, which Create never uses as a key, so the lookup below
            // throws KeyNotFoundException.
            foreach (var item in clusterDocuments)
            {
                if (item.Value.Contains(documentId))
                {
                    clusterId = item.Key;
                }
            }

            List<Document> sameClusterDocuments = new List<Document>();
            foreach (var item in clusterDocuments[clusterId])
            {
                sameClusterDocuments.Add(documents[item]);
            }

            return sameClusterDocuments;
        }
    }
}
