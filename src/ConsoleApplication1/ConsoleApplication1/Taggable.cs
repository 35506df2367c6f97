/*
 * Base entity for anything that can carry tags. The Table attributes map each subclass to its own
 * table sharing the base row's Id, so Article and Quest columns live apart from Taggables.
 */
namespace ConsoleApplication1
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;
    using System.ComponentModel.DataAnnotations.Schema;
    public class Taggable
    {
        public int Id { get; set; }
        public List<Tag> Tags { get; set; }
    }

    [Table("Articles")]
    public class Article : Taggable
    {
        public string Name { get; set; }
        public string ArticleType { get; set; }
    }

    [Table("Quests")]
    public class Quest : Taggable
    {
        public string Name { get; set; }
        public string QuestType { get; set; }
    }
}
