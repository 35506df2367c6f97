/*
 * A named tag. Taggables is the inverse side of the many-to-many link set up in Repository and is
 * stored in TaggableTags.
 */
namespace ConsoleApplication1
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using System.ComponentModel.DataAnnotations.Schema;
    public class Tag
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public List<Taggable> Taggables { get; set; }
    }
}
