/*
 * Holds an author's name for a document's Authors set.
 */
namespace Telbevel.Core.Model
{
    public class Author
    {
        public string Name { get; set; }
    }
}
