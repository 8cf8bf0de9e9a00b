using System;
using System.Collections.Generic;
using Telbevel.Core.Model;

namespace Telbevel.Core.Clustering
{
    /// <summary>
    /// One pass over all documents. Each document is reallocated in turn against the current
    /// assignments.
    /// </summary>
    internal class Round
    {
        private float roundScore = 0;
        private Dictionary<int, Document> documents;
        private HashSet<string> contentWords;
        private Dictionary<int, HashSet<int>> clusterDocuments;

        public Round(Dictionary<int, Document> documents, HashSet<string> contentWords, Dictionary<int, HashSet<int>> clusterDocuments)
        {
            this.documents = documents;
            this.contentWords = contentWords;
            this.clusterDocuments = clusterDocuments;
        }

        //Executa um round (todas as iterações dos documentos)
        public void Execute()
        {
            // Later documents see the moves made for earlier ones in this same pass.
            foreach (var item in this.documents)
            {
                //Cada iteração labora com um documento e determina se ele pertence ao grupo inicial ou a um outro grupo
                var iteration = new Iteration(documents, contentWords, clusterDocuments, item.Value);
                iteration.Execute();

                //Armazena o resultado da iteração para ser trabalhada na iteração seguinte
                clusterDocuments = iteration.GetClusterDocuments();

                //Recupera o maior score do cluster da iteração
                roundScore += iteration.GetBiggestClusterScore();
                iteration = null;
                GC.Collect();

            }
        }

        public float GetRoundScore()
        {
            return this.roundScore;
        }
    }
}
