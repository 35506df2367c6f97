/*
 * Context for the Blog database. The many-to-many mapping between taggables and tags is what
 * produces the TaggableTags join table in the migration.
 */
namespace ConsoleApplication1
{
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;
    public class Repository : DbContext
    {
        public Repository()
            : base("Blog")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Taggable>().HasMany(t => t.Tags).WithMany(t => t.Taggables);
        }

        public System.Data.Entity.DbSet<Tag> Tags
        {
            get;
            set;
        }
        /// <summary>
        /// Articles and quests are reached through this set, since they derive from Taggable.
        /// </summary>
        public System.Data.Entity.DbSet<Taggable> Taggables
        {
            get;
            set;
        }
    }
}
