/*
 * Migration settings for Repository: schema changes come only from explicit migration classes, and
 * no seed data is added.
 */
namespace ConsoleApplication1.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<Repository>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(Repository context)
        {
        }
    }
}
