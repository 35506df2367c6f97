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

        public System.Data.Entity.DbSet<Tag> Tags
        {
            get;
            set;
        }
        public System.Data.Entity.DbSet<Taggable> Taggables
        {
            get;
            set;
        }
    }
}
