using System;
using System.Linq;
using System.Xml.Linq;

namespace Telbevel.Core.Util
{
    /// <summary>
    /// Produces the XML lists read by Stemming and StopWords from plain text files.
    /// </summary>
    internal class ConvertFilesTxtXml
    {
        private void ConvertStemming()
        {
            string[] lines = System.IO.File.ReadAllLines(@"C:\Projetos\Labs\Telbevel.Core\Files\Stemming.txt");

            //Recupera o primeiro elemento para verificar se o arquivo pode ser utilizado para preenchimento do array
            Console.Write(lines[0].Split(new[] { ' ' }, 2)[1].Trim());
            var xmlDocument = new XDocument(
            
                new XElement("words",
                from o in lines.ToList()
                select new XElement("word",
                    new XAttribute("name", o.Split(new[] { ' ' }, 2)[0].Trim()),
                    new XAttribute("stem", o.Split(new[] { ' ' }, 2)[1].Trim()))
                    )
               );
            xmlDocument.Save(@"C:\Projetos\Labs\Telbevel.Core\Files\Stemming.xml");
        }

        private void ConvertStopWords()
        {
            string[] lines = System.IO.File.ReadAllLines(@"C:\Projetos\Labs\Telbevel.Core\Files\StopWords.txt");

            //Recupera o primeiro elemento para verificar se o arquivo pode ser utilizado para preenchimento do array
            Console.Write(lines[0].Trim());
            var xmlDocument = new XDocument(
            
                new XElement("words",
                from o in lines.ToList().Where(o => !string.IsNullOrEmpty(o))
                select new XElement("word",
                    new XAttribute("name", o.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim()))
                    )
               );
            xmlDocument.Save(@"C:\Projetos\Labs\Telbevel.Core\Files\StopWords.xml");
        }
    }
}
