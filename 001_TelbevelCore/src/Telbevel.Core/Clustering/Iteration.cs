using System;
using System.Collections.Generic;
using System.Linq;
using Telbevel.Core.Model;

namespace Telbevel.Core.Clustering
{
    /// <summary>
    /// Tests one document against every cluster in turn, scores each cluster and moves the document
    /// to the best one. It changes the shared clusterDocuments dictionary in place.
    /// </summary>
    internal class Iteration
    {
        private Dictionary<int, float> clusterScores;
        
        private Dictionary<int, Document> documents;
        private HashSet<string> contentWords;
        private Dictionary<int, HashSet<int>> clusterDocuments;
        private Document documentToAllocate;

        public Iteration(Dictionary<int, Document> documents, HashSet<string> contentWords,
            Dictionary<int, HashSet<int>> clusterDocuments, Document documentToAllocate)
        {
            this.documents = documents;
            this.contentWords = contentWords;
            this.clusterDocuments = clusterDocuments;
            this.documentToAllocate = documentToAllocate;
        }

        //Executa uma iteração
        public void Execute()
        {
            //Identifica o cluster atual do documento sendo analizado
            int originalCluster = GetCluster(documentToAllocate);

            //Analisa, para cada cluster, se o documento que esta sendo agrupado pertence ao cluster ou não
            clusterScores = new Dictionary<int, float>();
            float highestScore = float.MinValue;
            int highestCluster = originalCluster;

            // Runs once per cluster. NextCluster moves the document forward one step each pass, so
            // after Count passes it is back where it started. Example: with 3 clusters and a start
            // in cluster 2, the document is tested in 2, then 3, then 1.
            for (int i = 0; i < clusterDocuments.Count; i++)
            {
                //Checa se o cluster é o correto para o documento ou perten o próximo cluster na lista (barinho de probalilidade de cruzamento)
                int currentCluster = this.GetCluster(documentToAllocate);

                //Score se o documento tem a maior frequência em relação aos outros clusters, se IN, se OUT, qual a frequência.
                //As razões a favor do cluster são maiores que 1, assim o sentinela -1 nunca vira a maior frequência
                float highestFrequency = 1f;
                Dictionary<string, float> termsFrequencies = new Dictionary<string, float>();
                Dictionary<string, float> notClusterTermFrequencies = new Dictionary<string, float>();

                //Navega em todas as palavras do documento em questão
                foreach (var word in this.documentToAllocate.contentTerms)
                {
                    //Para cada palavras no documento, calcula a frequência
                    float frequencyIn = (float)this.CountTermsInClusterByTerm(currentCluster, word) / this.CountTermsInCluster(currentCluster);
                    float frequencyOut = (float)this.CountTermsOutClusterByTerm(currentCluster, word) / this.CountTermsOutCluster(currentCluster);
                    
                    //Identifica a maior frequência dentro do cluster
                    float highestFrequencyInsideCluster = 0f;

                    //Se as palavra tem maior frequência dentro do que fora do cluster, armazena
                    if (frequencyIn > frequencyOut)
                    {
                        // A term found only inside the cluster has no finite ratio. It is marked
                        // -1 until the largest finite ratio is known.
                        if (frequencyOut == 0f)
                        {
                            highestFrequencyInsideCluster = -1;
                        }
                        else
                        {
                            highestFrequencyInsideCluster = frequencyIn / frequencyOut;
                        }

                        if (highestFrequencyInsideCluster > highestFrequency)
                        {
                            highestFrequency = highestFrequencyInsideCluster;
                        }

                        //Adiciona a frequência para o cluster
                        termsFrequencies.Add(word, highestFrequencyInsideCluster);

                    }
                    else
                    {
                        // This branch is also taken when both frequencies are equal, which gives a
                        // ratio of 1 when neither is zero.
                        highestFrequencyInsideCluster = frequencyOut / frequencyIn;

                        //Adiciona a frequência para os outros clusters
                        notClusterTermFrequencies.Add(word, highestFrequencyInsideCluster);
                    }
                }

                // Enumerates a copy, so the writes into termsFrequencies do not touch the
                // collection being enumerated.
                var temp = new Dictionary<string, float>(termsFrequencies);
                foreach (var item in temp)
                {
                    if (item.Value == -1f)
                    {
                        // Example: ratios 3 and -1 with highestFrequency 3 become 3 and 3.
                        termsFrequencies[item.Key] = highestFrequency;
                    }
                }

                //Recupera a maior frequência do cluster e do não cluster 
                float freCluster = 0f;
                float freNotCluster = 0f;
                foreach (var item in termsFrequencies.Values)
                {
                    freCluster += item;
                }

                foreach (var item in notClusterTermFrequencies.Values)
                {
                    freNotCluster += item;
                }

                //Calcula a frequncia máxima para o cluster e os outros clusters
                float score = (freCluster / termsFrequencies.Values.Count) 
                    - ((notClusterTermFrequencies.Values.Count == 0) ? 0 : (freNotCluster / notClusterTermFrequencies.Values.Count));


                //Adiciona o score para o cluster
                clusterScores.Add(currentCluster, score);

                //Recupera o maior score dos clusters atualmente analisados
                foreach (var item in clusterScores)
                {
                    if (item.Value > highestScore)
                    {
                        highestScore = item.Value;
                        highestCluster = item.Key;
                    }
                }

                //Calcula o próximo cluster que o documento será testato quanto a pertinência ao cluster
                NextCluster();
            }

            //Move o documento de um cluster ao(s) outro(s) cluster(s), caso ele vá para um cluster diferente, o analisa novamente
            clusterDocuments[this.GetCluster(documentToAllocate)].Remove(documentToAllocate.Id);
            clusterDocuments[highestCluster].Add(documentToAllocate.Id);
        }
        
        private int GetCluster(Document document)
        {
            //Recupera a partir de qual grupo o documento faz parete
            foreach (var item in clusterDocuments)
            {
                if (item.Value.Contains(document.Id))
                    return item.Key;
            }
            // 0 means not found. Cluster keys start at 1.
            return 0;
        }

        //Identifica o próximo cluster a ser analisado
        private void NextCluster()
        {
            int currentCluster = GetCluster(documentToAllocate);
            // Example: with 4 clusters, 4 % 4 + 1 = 1 and 2 % 4 + 1 = 3. Keys must run from 1 to
            // Count.
            int nextCluster = currentCluster % clusterDocuments.Count + 1;

            clusterDocuments[currentCluster].Remove(documentToAllocate.Id);
            clusterDocuments[nextCluster].Add(documentToAllocate.Id);
        }

        /// <summary>
        /// Counts documents that contain the term, not how many times it occurs.
        /// </summary>
        private int CountTermsInClusterByTerm(int clusterId, string term)
        {
            int quantity = 0;

            //Quando o id do documento contido no cluster possui o termo no conteúdo, incrementa
            foreach (var documentId in clusterDocuments[clusterId])
            {
                if (documents[documentId].contentTerms.Contains(term))
                {
                    quantity++;
                }
            }

            return quantity;
        }

        private int CountTermsOutClusterByTerm(int clusterId, string term)
        {
            int quantity = 0;

            //Quando o id do documento não contido no cluster possui o termo no conteúdo, incrementa
            foreach (var cluster in clusterDocuments)
            {
                if (cluster.Key != clusterId)
                {
                    foreach (var documentId in cluster.Value)
                    {
                        if (documents[documentId].contentTerms.Contains(term))
                        {
                            quantity++;
                        }
                    }
                }
            }

            return quantity;
        }
        /// <summary>
        /// Sums the distinct terms of each document. An empty cluster gives 0, and the float
        /// divisions in Execute then yield NaN or infinity.
        /// </summary>
        private int CountTermsInCluster(int clusterId)
        {
            int quantity = 0;
            //Soma a quantidade de itens do cluter
            foreach (var documentId in clusterDocuments[clusterId])
            {
                quantity += documents[documentId].contentTerms.Count;
            }

            return quantity;
        }

        private int CountTermsOutCluster(int clusterId)
        {
            int quantity = 0;
            //Soma a quantidade de itens dos demais cluteres
            foreach (var item in clusterDocuments)
            {
                if (item.Key != clusterId)
                {
                    foreach (var documentId in item.Value)
                    {
                        quantity += documents[documentId].contentTerms.Count;
                    }
                }
            }

            return quantity;
        }

        //Recupera o maior score do cluster 
        public float GetBiggestClusterScore()
        {
            float biggestClusterScore = float.MinValue;
            foreach (var item in clusterScores)
            {
                if (item.Value > biggestClusterScore)
                {
                    biggestClusterScore = item.Value;
                }
            }
            return biggestClusterScore;
        }

        //Recupera o cluester dos documentos
        public Dictionary<int, HashSet<int>> GetClusterDocuments()
        {
            // Returns the same instance that was passed in.
            return clusterDocuments;
        }
    }
}
